/*
 * Places an instance of _object at the spell's start position on spawn and, by default, ends the
 * spell right away.
 */
using UnityEngine;

public class SpellObjectSpawn : SpellAbstract
{
  public GameObject _object;
  public bool _killAfterSpawn = true;

  protected override void OnSpellInitialized()
  {
    GameObjectFactory.InitPooledObjects(_object, 1);
  }

  protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
  {
    GameObject go = GameObjectFactory.GetObjectInstance(_object, true);
    go.transform.position = startPos;
    if(_killAfterSpawn)
    {
      Kill();
    }
  }
}
