/*
 * On each reset of _obj, takes a BubbleShield instance from the object factory and spawns it
 * around _obj with no stat bonus, so it has base health and no reflect.
 */
using UnityEngine;

public class BubbleShieldOnReset : MonoBehaviour
{
  public Hitable_Obj _obj;
  public BubbleShield _shield;

  private void Awake()
  {
    _obj.OnObjectReset += OnObjReset;
  }

  private void OnDestroy()
  {
    _obj.OnObjectReset -= OnObjReset;
  }

  private void OnObjReset()
  {
    GameObjectFactory.GetObjectInstance(_shield.gameObject, true).GetComponent<BubbleShield>().SpawnBubble(_obj, null);
  }
}
