/*
 * Runs one enemy on top of Hitable_Obj: it deals touch damage to the player, scales its stats with
 * wave difficulty, keeps a shared depth order with other enemies, and decides whether a death ends
 * in an explosion. When enabled, each enemy adds its width to a static total and takes its z depth
 * from that total. When disabled, it removes its width and raises DepthChanged so enemies enabled
 * after it move forward. Attack and AttackComplete raise events for listeners such as an animator,
 * and Attack closes the previous state first. Reset sets health from difficulty, size and a player
 * stat, and OnObjScale grows size, mass, damage and experience.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(RigidBodyPause))]
public class Abstract_Enemy : Hitable_Obj
{
    /// <summary>
    /// Mass added per unit of size above 1. For example, size 1.5 gives the initial mass plus 0.25.
    /// </summary>
    private const float MASS_OFFSET = .5f;
    /// <summary>
    /// Seconds the touch-damage timer blocks further touch hits after one lands.
    /// </summary>
    private const float TOUCH_DAMAGE_DELAY = .2f;
    private const float MAX_SIZE_INCREASE = 1.5f;
    /// <summary>
    /// Growth factor per call is 1 + (difficulty - 1) × this. A difficulty of 3 gives a factor of
    /// 1.35, and the result is capped at MAX_SIZE_INCREASE.
    /// </summary>
    private const float SIZE_INCREASE_INCREMENT = 0.175f;
    public const int INIT_DEPTH = 10;

    /// <summary>
    /// These are shared by every enemy: the count of enabled enemies and the sum of their initial
    /// widths. Together they set each enemy's depth slot.
    /// </summary>
    private static int sTotalEnemies;
    private static float sTotalDepth = 0;

    /// <summary>
    /// Raised on disable with the leaving enemy's slot number and width, so enemies in later slots
    /// can close the gap.
    /// </summary>
    private static event Action<int, float> DepthChanged;

    public event Action<Vector2> OnForceDrop;
    public event Action OnEnemyExploded;
    public event Action<EnemyAttackState> OnEnemyAttacking;
    public event Action<EnemyAttackState> OnEnemyAttackComplete;

    public float _startHeight = 12.5f;

    public float _warpDistance = 15;
    public float _warpOffset = 10;
    public float _heightOffset;

    [SerializeField]
    private int _damage = 1;
    [SerializeField]
    private int _expAmount = 100;
    [SerializeField]
    private bool _instantExplode;
    [SerializeField]
    private Gun_Abstract _gun;

    public bool _playHitAnimation = true;

    private EnemyAttackState _attackState;

    private TimeDelayPlayer _tdTouchDamage;
    
    private float _depth;
    private int _depthCount;

    private int _newExperience;
    private int _newDamage;

    private float _initMass;

    private bool _isExploded;
    private bool _lastDmgBullet;
    private bool _wasWarped;
    private bool _hitFloorDead;
    private float _lastSpawnHeight;
    private bool _isGolden;

    protected override void Awake()
    {
        base.Awake();

        _tdTouchDamage = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);

        RigidBody.isKinematic = true;
        _initMass = RigidBody.mass;
    }

    private void Start()
    {
        UpdateNewStats();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        sTotalEnemies++;
        sTotalDepth += ObjWidthInit;

        // Depth is the centre of this enemy's slot. The first enemy with width 2 makes the total 2
        // and gets depth 10 + 2 - 1 = 11. A second with width 4 makes the total 6 and gets 10 + 6
        // - 2 = 14.
        _depth = INIT_DEPTH + sTotalDepth - ObjWidthInit / 2;
        _depthCount = sTotalEnemies;

        DepthChanged += OnDepthChanged;

        // Re-applies the current x and y so that z takes the newly computed depth.
        SetPos(GetPos());

        Messenger<int>.AddListener(Messages.DAMAGE_ENEMIES, ReceiveDamage);
        Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
        Messenger<int>.RemoveListener(Messages.DAMAGE_ENEMIES, ReceiveDamage);

        sTotalEnemies--;
        sTotalDepth -= ObjWidthInit;

        DepthChanged -= OnDepthChanged;

        // This enemy unsubscribed itself just above, so only the remaining enemies are told to
        // shift.
        if (DepthChanged != null) DepthChanged(_depthCount, ObjWidthInit);

        // Disabled enemies stay kinematic. Only Reset turns physics back on.
        RigidBody.isKinematic = true;
    }

    private void OnTriggerEnter2D(Collider2D o)
    {
        // Touch damage needs a live enemy, an idle touch timer, the player layer, and an enemy
        // that is neither frozen nor charmed.
        if (g_isAlive && !_tdTouchDamage.g_isRunning)
        {
            if (o.gameObject.layer == LayerSelector._lPlayer && !IsFrozen && !IsCharmed)
            {
                Hitable_Obj player = o.GetComponent<Hitable_Obj>();

                if (player != null)
                {
                    // Passing isTrigger true fires OnEnemyAttacking but leaves _attackState Idle.
                    // A later AttackComplete therefore raises no completion for this touch attack.
                    if (_playHitAnimation) Attack(EnemyAttackState.OnTouchAttack, true);

                    player.Damage(_newDamage, player.ObjectCenter, PopTextType.Damage);
                    _tdTouchDamage.StartDelay(TOUCH_DAMAGE_DELAY);
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Only the first collision after Reset counts as a landing, because Reset clears this
        // flag.
        if (!_hitFloorDead)
        {
            Land(HitFloorStatus.Landed);
            _hitFloorDead = true;
        }
    }

    public void Attack(EnemyAttackState attack, bool isTrigger)
    {
        // Closes any stored attack first, so listeners get its completion before the new attack
        // starts.
        AttackComplete();

        if (g_isAlive)
        {
            if (OnEnemyAttacking != null) OnEnemyAttacking(attack);
            if (!isTrigger) _attackState = attack;
        }
    }

    public void AttackComplete()
    {
        if (_attackState != EnemyAttackState.Idle)
        {
            if (OnEnemyAttackComplete != null) OnEnemyAttackComplete(_attackState);
            _attackState = EnemyAttackState.Idle;
        }
    }

    public void Warp()
    {
        // (int)(Random.value * 2) is 0 or 1, or 2 only at exactly 1. After subtracting 1, that is
        // -1, 0 or 1, and OR-ing with 1 maps it to -1 or 1. The direction is never 0.
        DirX = ((int)(Random.value * 2) - 1) | 1;
        _lastSpawnHeight = _startHeight + Random.Range(-_heightOffset, _heightOffset);

        // A rightward enemy is placed left of the camera's MinX by the warp distance ± offset. A
        // leftward enemy is placed the same way beyond MaxX.
        if (DirX > 0)
        {
            SetPos(new Vector2(GameCamera.Instance.MinX - (_warpDistance + Random.Range(-_warpOffset, _warpOffset)), _lastSpawnHeight));
        }
        else
        {
            SetPos(new Vector2(GameCamera.Instance.MaxX + (_warpDistance + Random.Range(-_warpOffset, _warpOffset)), _lastSpawnHeight));
        }

        _wasWarped = true;
    }

    public void SetPos(Vector2 pos, bool offsetWidth = false)
    {
        // Z is always the slot depth. offsetWidth lowers y by half the current width.
        transform.position = new Vector3(pos.x, offsetWidth ? pos.y - ObjWidth / 2 : pos.y, _depth);
    }

    public Vector2 GetPos()
    {
        return transform.position;
    }

    public override void Freeze(bool freeze)
    {
        base.Freeze(freeze);
        // Velocity is cleared before the body turns kinematic, so the enemy does not keep moving
        // while frozen. Unfreezing turns physics back on.
        if (freeze) RigidBody.velocity = Vector3.zero;
        RigidBody.isKinematic = freeze;
    }

    public override void Charm(bool charmed)
    {
        base.Charm(charmed);

        // When charmed while the player is alive, listeners get the current velocity through
        // OnForceDrop.
        if (charmed && PlayerBehaviour.Instance.g_isAlive)
        {
            if (OnForceDrop != null) OnForceDrop(RigidBody.velocity);
        }
    }

    public override void Reset()
    {
        ChangeToColliders(false);

        _hitFloorDead = false;
        _isExploded = false;

        AttackComplete();

        RigidBody.isKinematic = false;
        // A warped enemy keeps the direction Warp gave it, toward the screen; others pick one at random.
        if (!_wasWarped) DirX = ((int)(Random.value * 2) - 1) | 1;
        _wasWarped = false;

        // Health is initial max health × wave multiplier × current size × the EnemyHealthLower
        // stat's ValuePercent. For example, 10 × 2 × 1.35 × 1 = 27.
        base.Reset(g_maxHealthInit * EnemyManager.WaveDifficultyMultiplier * CurrentSize * UserData.Instance.TotalAttributes.GetStat(StatType.EnemyHealthLower).ValuePercent);
    }

    protected override void ApplyDmg(int dmg, Vector3 pos, PopTextType pType)
    {
        base.ApplyDmg(dmg, pos, pType);

        // Deaths from anything other than a normal bullet try to explode here without a bullet.
        // For normal bullets, Hit does it with the bullet. The flag is cleared after every hit.
        if (!g_isAlive && !_lastDmgBullet) Explode(null);
        _lastDmgBullet = false;
    }

    public override void Hit(Bullet bullet, Vector2 pos)
    {
        // Set before base.Hit so that ApplyDmg can read it if that hit reaches it.
        _lastDmgBullet = bullet.g_bulletType == BulletType.Normal;

        base.Hit(bullet, pos);

        // Explode checks _isExploded, so calling it from both ApplyDmg and here explodes at most
        // once.
        if (!g_isAlive) Explode(bullet);
    }

    protected override void OnObjScale()
    {
        base.OnObjScale();

        // This compounds on each call. Two calls at factor 1.35 give 1.82, which is capped to 1.5.
        CurrentSize *= 1f + (EnemyManager.WaveDifficultyMultiplier - 1f) * SIZE_INCREASE_INCREMENT;
        if (CurrentSize > MAX_SIZE_INCREASE) CurrentSize = MAX_SIZE_INCREASE;

        RigidBody.mass = _initMass + ((CurrentSize - 1) * MASS_OFFSET);
        UpdateNewStats();
    }

    protected override void Dispose()
    {
        // Only a live enemy disposes, so ENEMY_KILLED is broadcast at most once per life.
        if (g_isAlive)
        {
            base.Dispose();
            ChangeToColliders(true);
            AttackComplete();

            Messenger<Abstract_Enemy>.Broadcast(Messages.ENEMY_KILLED, this);
        }
    }

    private void OnPlayerDeath()
    {
        Charm(true);
    }

    private void UpdateNewStats()
    {
        // The casts truncate. At size 1.35, 100 experience becomes 135, and 1 damage stays 1.
        _newExperience = (int)(_expAmount * CurrentSize);
        _newDamage = (int)(_damage * CurrentSize);
    }

    private void OnDepthChanged(int depthCount, float width)
    {
        // Only enemies enabled after the leaving one move. With widths 2, 4 and 3 in slots 1 to 3,
        // disabling slot 2 moves the third enemy from depth 17.5 to 13.5 and into slot 2.
        if (depthCount < _depthCount)
        {
            _depthCount--;
            _depth -= width;
            SetPos(GetPos());
        }
    }

    private void ReceiveDamage(int dmg)
    {
        Damage(dmg, ObjectCenter, PopTextType.Damage);
    }

    private void Explode(Bullet b)
    {
        // The enemy explodes when health is at or below minus StatEnemyPop percent of max health,
        // or when _instantExplode is set. With max health 50 and a stat of 20, health must reach
        // -10.
        if (!_isExploded && (g_currentHealth <= -(g_maxHealth * (UserData.Instance.TotalAttributes.GetStat(StatType.StatEnemyPop).Value / 100f)) || _instantExplode))
        {
            if (b != null) BulletFactory.Instance.EnemyExplode(ObjectCenter, ObjWidth, b);
            if (OnEnemyExploded != null) OnEnemyExploded();

            _isExploded = true;

            // A zero-length delay ends the death timer at once.
            _delayDeath.StartDelay(0);
        }
    }

    public bool IsGolden
    {
        get
        {
            return _isGolden;
        }

        set
        {
            _isGolden = value;
        }
    }

    public int NewDamage
    {
        get
        {
            return _newDamage;
        }
    }

    public int ExperiencePts
    {
        get
        {
            return _newExperience;
        }
    }

    public EnemyAttackState AttackState
    {
        get
        {
            return _attackState;
        }
    }

    public float SpawnHeight
    {
        get
        {
            return _lastSpawnHeight;
        }
    }

    public Gun_Abstract Gun
    {
        get
        {
            return _gun;
        }
    }
}
