/*
 * Base for spell behaviors on the same object as a Spell. Awake wires Spawned and Complete to the
 * Spell's events and then calls OnSpellInitialized, where subclasses warm their pools; Kill ends
 * the spell early through KillSpell.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public abstract class SpellAbstract : MonoBehaviour
{
  private void Awake()
  {
    Spell spell = GetComponent<Spell>();
    spell.OnSpellSpawned += Spawned;
    spell.OnSpellComplete += Complete;
    OnSpellInitialized();
  }

  private void OnDestroy()
  {
    Spell spell = GetComponent<Spell>();
    if(spell != null)
    {
      spell.OnSpellComplete -= Complete;
      spell.OnSpellSpawned -= Spawned;
    }
  }

  protected abstract void OnSpellInitialized();

  protected abstract void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes);

  protected void Kill()
  {
    GetComponent<Spell>().KillSpell();
  }

  protected virtual void Complete(){}
}
