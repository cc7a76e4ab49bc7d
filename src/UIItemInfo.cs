/*
 * Broadcasts the description message for the Spell component on this object, with an empty string,
 * whenever that spell spawns or refreshes. It subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class UIItemInfo : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	Spell _spell;
	#endregion

	#region Protected
	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private

	//=======================================================
	void Awake ()
	//=======================================================
	{
		// Requires a Spell on the same object. The spawn handler ignores its arguments and reuses
		// the refresh path.
		_spell = this.GetComponent<Spell>();
		_spell.OnSpellSpawned += OnSpellSpawned;
		_spell.OnSpellRefresh += OnSpellRefreshed;
	}

	void OnDestroy ()
	{
		_spell.OnSpellSpawned -= OnSpellSpawned;
		_spell.OnSpellRefresh -= OnSpellRefreshed;
	}

	void OnSpellSpawned (Hitable_Obj user, Vector3 startPos, Vector3 target, StatBonus attributes)
	{
		OnSpellRefreshed();
	}

	void OnSpellRefreshed ()
	{
		Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION, _spell, string.Empty);
	}

	#endregion
	#region Protected
	#endregion
	#region Public
	#endregion
	#endregion
}
