/*
 * Spawns a pooled VFX at floor level under the object when it hits the floor. By default this
 * happens once per enable, or on every hit when _playOnlyOnce is off.
 */
using UnityEngine;

public class BE_HitableParticles : HitableBehaviour 
{
    public enum EventParticles
    {
        OnGroundHit
    }
    
    [SerializeField]
    private VFX _vfx;
    [SerializeField]
    private Vector3 _offset;
    [SerializeField]
    private EventParticles _event;

    [SerializeField]
    private int _initVfx = 5;
    [SerializeField]
    private bool _playOnlyOnce = true;

    private bool _canPlay;

    protected override void OnInit()
    {
        // Pre-creates _initVfx instances of the effect in the pool.
        GameObjectFactory.InitPooledObjects(_vfx.gameObject, _initVfx);  
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // Re-armed on each enable, so a single-play effect can fire again after the object is
            // reused.
            _canPlay = true;
            switch (_event)
            {
                case EventParticles.OnGroundHit:
                    Obj.OnObjectHitFloor += OnHitFloor;
                    break;
            }
        }
        else
        {
            switch (_event)
            {
                case EventParticles.OnGroundHit:
                    Obj.OnObjectHitFloor -= OnHitFloor;
                    break;
            }
        }
    }

    private void OnHitFloor()
    {
        // Y is forced to 0 so the effect sits at floor height beneath the object's centre; _offset
        // is added afterward.
        PlayParticle(new Vector3(Obj.ObjectCenter.x, 0f, Obj.ObjectCenter.z));
    }

    private void PlayParticle(Vector3 pos)
    {
        if(_canPlay || !_playOnlyOnce)
        {
            ParticleFactory.CreateParticle(_vfx, pos + _offset);
            _canPlay = false;
        }
    }
}
