/*
 * Drives an enemy's particle effects and sounds from the events of the Abstract_Enemy on the same
 * object. Awake subscribes each handler only when its effect or sound is configured, and OnDestroy
 * unsubscribes under the same conditions. Explosion and spawn effects are placed at the enemy's
 * center plus an offset and scaled by its current size. Landing plays a landing sound for a live
 * enemy and a speed-scaled thud for a dead one. The death clip's audio source is kept so that it
 * can be cut off if the object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Abstract_Enemy))]
public class FX_Enemy : MonoBehaviour
{
    public VFX_Scaled _VfxExplode;
    public VFX_Scaled _vfxSpawn;
    public VFX_Scaled _vfxLand;
    public float _vol = 1f;
    public float _initPitch = 1f;
    public SoundCommon _audioLand = SoundCommon.EnemyLandLight;
    public SoundCommon _audioPop = SoundCommon.EnemyPopLight;
    public AudioClip[] _auDeath;
    public float _offsetPitch;
    public float MAX_VELOCITY_LAND = 8f;
    public float MIN_VELOCITY_LAND_DEAD = 1f;
    AudioSourceMidevik _auDeathSource;
    Abstract_Enemy _enemy;

    void Awake()
    {
        _enemy = GetComponent<Abstract_Enemy>();
        // An enemy with no pop sound and no explode effect never hooks the explode event.
        if (_audioPop != SoundCommon.None || _VfxExplode != null)
        {
            _enemy.OnEnemyExploded += OnEnemyExplode;
        }
        if (_audioLand != SoundCommon.None || _vfxLand != null)
        {
            _enemy.OnObjectLand += OnHitGround;
        }
        // Death sounds start on disposal, and the stored source is stopped on destruction, so a
        // clip playing at that point is cut short.
        if (_auDeath.Length > 0)
        {
            _enemy.OnObjectDisposed += OnEDeath;
            _enemy.OnObjectDestroyed += OnEDestroyed;
        }
        if (_vfxSpawn != null)
        {
            _enemy.OnObjectReset += OnEnemySpawn;
        }
    }

    void OnDestroy()
    {
        if (_audioPop != SoundCommon.None || _VfxExplode != null)
        {
            _enemy.OnEnemyExploded -= OnEnemyExplode;
        }
        if (_audioLand != SoundCommon.None || _vfxLand != null)
        {
            _enemy.OnObjectLand -= OnHitGround;
        }
        if (_auDeath.Length > 0)
        {
            _enemy.OnObjectDisposed -= OnEDeath;
            _enemy.OnObjectDestroyed -= OnEDestroyed;
        }
        if (_vfxSpawn != null)
        {
            _enemy.OnObjectReset -= OnEnemySpawn;
        }
    }

    void OnEDeath()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked.
        PlaySound(_auDeath[Random.Range(0, _auDeath.Length)]);
    }

    void OnEnemySpawn()
    {
 		ParticleFactory.CreateParticle(_vfxSpawn._vfx, _vfxSpawn._centerOffset + _enemy.ObjectCenter, _vfxSpawn._scaleAdjust * _enemy.CurrentSize);
    }

    void OnEDestroyed()
    {
        if (_auDeathSource != null)
        {
            _auDeathSource.Stop();
        }
    }

    void OnEnemyExplode()
    {     
        ParticleFactory.CreateParticle(_VfxExplode._vfx, _VfxExplode._centerOffset + _enemy.ObjectCenter, _VfxExplode._scaleAdjust * _enemy.CurrentSize);
        SoundFactory.Instance.PlayCommonSound(_audioPop);
    }

    void OnHitGround(HitFloorStatus status)
    {
        // Landings before the enemy has first appeared make no sound or effect.
        if (_enemy.HasAppearedOnce)
        {
            if (_enemy.g_isAlive)
            {
                if (status == HitFloorStatus.Landed)
                {
                    SoundFactory.Instance.PlayCommonSound(_audioLand);
                    // The landing sound plays even without a landing effect, because only the
                    // effect is null-checked here.
                    if (_vfxLand != null)
                        ParticleFactory.CreateParticle(_vfxLand._vfx, _vfxLand._centerOffset + _enemy.ObjectCenter, _vfxLand._scaleAdjust * _enemy.CurrentSize);
                }
            }
            else
            {                
                // For a dead body, volume comes from vertical speed over MAX_VELOCITY_LAND; for
                // example, 4 over 8 gives 0.5, and speeds of 1 or less play nothing.
                float vel = _enemy.RigidBody.velocity.y;
                if (vel > MIN_VELOCITY_LAND_DEAD)
                {
                    SoundFactory.Instance.PlayEnemyLandDead(vel / MAX_VELOCITY_LAND);
                }
            }
        }
    }

    void PlaySound(AudioClip clip)
    {
        if (_enemy.HasAppearedOnce)
        {            
            // Pitch shrinks as the size offset grows; for example, an initial pitch of 1 with an
            // offset of 0.2 gives 0.8.
            _auDeathSource = SoundManager.Instance.PlaySound(clip, _offsetPitch, _initPitch - _enemy.CurrentSizeOffset, _vol);
        }
    }
}
