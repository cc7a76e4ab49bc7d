/*
 * Spawns particle effects when the Hitable_Obj on the same object is hit, disposed or destroyed,
 * each only if its effect is assigned. Every effect is placed at the object's center plus
 * _centerOffset and scaled by its current size. On disposal it also places instances of the listed
 * objects at that same point.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class FX_Hitable : MonoBehaviour
{
    [SerializeField] VFX _vfxDisposed;
    [SerializeField] VFX _vfxDestroy;
    [SerializeField] VFX _vfxHit;
    [SerializeField] Vector3 _centerOffset;
    [SerializeField] GameObject[] _objSpawnOnDispose;
    Hitable_Obj _obj;

    void Awake()
    {
        _obj = GetComponent<Hitable_Obj>();
        // The dispose handler also spawns _objSpawnOnDispose, so nothing is spawned when
        // _vfxDisposed is unassigned.
        if (_vfxDisposed != null)
        {
            _obj.OnObjectDisposed += OnObjDisposed;
        }
        if (_vfxDestroy != null)
        {
            _obj.OnObjectDestroyed += OnObjDestroyed;
        }
        if (_vfxHit != null)
        {
            _obj.OnObjectDamaged += OnObjHit;
        }
    }

    void OnDestroy()
    {
        if (_vfxDisposed != null)
        {
            _obj.OnObjectDisposed -= OnObjDisposed;
        }
        if (_vfxDestroy != null)
        {
            _obj.OnObjectDestroyed -= OnObjDestroyed;
        }
        if (_vfxHit != null)
        {
            _obj.OnObjectDamaged -= OnObjHit;
        }
    }

    /// <summary>
    /// The damage, position and pop type are ignored; the effect always appears at the object's
    /// center.
    /// </summary>
    void OnObjHit(int dmg, Vector3 pos, PopTextType pop)
    {
        ParticleFactory.CreateParticle(_vfxHit, _obj.ObjectCenter + _centerOffset, _obj.CurrentSize);
    }

    void OnObjDisposed()
    {
        ParticleFactory.CreateParticle(_vfxDisposed, _obj.ObjectCenter + _centerOffset, _obj.CurrentSize);

        for (int i = 0; i < _objSpawnOnDispose.Length; i++)
        {
            // Each listed object gets its own instance from the factory, moved to the effect
            // position.
            GameObject go = GameObjectFactory.GetObjectInstance(_objSpawnOnDispose[i].gameObject, false);
            go.transform.position = _obj.ObjectCenter + _centerOffset;
        }
    }

    void OnObjDestroyed()
    {
        ParticleFactory.CreateParticle(_vfxDestroy, _obj.ObjectCenter + _centerOffset, _obj.CurrentSize);
    }
}
