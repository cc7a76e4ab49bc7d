/*
 * Takes an instance from the object pool and places it at the target's position and rotation each
 * time the watched object is disposed. Awake subscribes and optionally prewarms the pool with the
 * initial amount, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class CreateOnHitableDispose : MonoBehaviour
{
    public GameObject _objCreate;
    public Hitable_Obj _hitableObj;
    public Transform _target;
    public int _initAmount;
    public bool _resetLocalScale = true;

    private void Awake()
    {
        _hitableObj.OnObjectDisposed += OnObjDisposed;

        if (_initAmount > 0)
            GameObjectFactory.InitPooledObjects(_objCreate.gameObject, _initAmount, false);
    }
    private void OnDestroy()
    {
        _hitableObj.OnObjectDisposed -= OnObjDisposed;
    }

    private void OnObjDisposed()
    {
        GameObject go = GameObjectFactory.GetObjectInstance(_objCreate.gameObject, false);
        go.transform.rotation = _target.rotation;
        go.transform.position = _target.position;

        // Copies the target's world scale into the new instance's local scale.
        if (_resetLocalScale)
            go.transform.localScale = _target.lossyScale;

    }
}
