/*
 * On each spawn, takes an AttachableSpell instance from the pool warmed at initialization and
 * attaches it to the caster with this spell and its stats, keeping only the latest instance.
 */
using UnityEngine;

public class SpellAttach : SpellAbstract
{
  public AttachableSpell _obj;

  private AttachableSpell _spell;

  protected override void OnSpellInitialized()
  {
    GameObjectFactory.InitPooledObjects(_obj.gameObject, 1);
  }

  protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
  {
    _spell = GameObjectFactory.GetObjectInstance(_obj.gameObject, true).GetComponent<AttachableSpell>();
    _spell.Attach(user, GetComponent<Spell>(), attributes);
  }
}
