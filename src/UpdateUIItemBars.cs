/*
 * Each time the Spell on this object reports a spawn, broadcasts UPDATE_ITEMBARS with the
 * configured stat type and ignores the spawn's arguments.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public class UpdateUIItemBars : MonoBehaviour {

	public StatType _stat;

	void Awake() {
		GetComponent<Spell>().OnSpellSpawned += OnSpellSpawned;
	}

	void OnDestroy() {
		GetComponent<Spell>().OnSpellSpawned -= OnSpellSpawned;
	}

	void OnSpellSpawned(Hitable_Obj user, Vector3 startPos, Vector3 target, StatBonus attributes) {
		Messenger<StatType>.Broadcast(Messages.UPDATE_ITEMBARS, _stat);
	}
}
