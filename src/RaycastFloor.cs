/*
 * Finds the floor or a blocker under a falling enemy by checking, each LateUpdate, for a floor or
 * blocker collider within a circle around it. The check runs while the enemy moves down and
 * _canEnable allows it. On the first hit it damages a blocker or calls HitFloor, turns itself off,
 * records the fall speed relative to _maxVelDown, and raises OnRayEnter. Reset allows it again and
 * rescales the radius with enemy size.
 */
using System;
using UnityEngine;

public class RaycastFloor : MonoBehaviour
{
    public event Action OnRayEnter;

    [SerializeField]
    private Abstract_Enemy _enemy;
    [SerializeField]
    private float _rayLength = 1;
    [SerializeField]
    private float _maxVelDown = -15;

    private bool _canEnable;

    private float _adjustedRayLength = 1;
    private float _velScale = 1;

    private void Awake()
    {
        _enemy.OnObjectDirYChange += OnDirChange;
        _enemy.OnObjectReset += OnObjReset;
        _enemy.OnObjectDisposed += OnObjDisposed;
    }

    private void OnDestroy()
    {
        _enemy.OnObjectDirYChange -= OnDirChange;
        _enemy.OnObjectReset -= OnObjReset;
        _enemy.OnObjectDisposed -= OnObjDisposed;
    }

    public void ResizeRayLength()
    {
        // Radius example: 1 × size 1.35 = 1.35.
        _adjustedRayLength = _rayLength * _enemy.CurrentSize;
    }

    private void OnObjReset()
    {
        _canEnable = true;
        ResizeRayLength();

        // With _maxVelDown at 0, Reset does not start the check.
        if (_maxVelDown != 0) enabled = true;
    }

    private void OnDirChange(int dir)
    {
        if (_canEnable && _enemy.g_isAlive)
        {
            // Moving down turns the check on, and moving up turns it off.
            enabled = dir < 0;
        }
    }

    private void OnObjDisposed()
    {
        enabled = false;
    }

    private void LateUpdate()
    {
        Collider2D col = Physics2D.OverlapCircle(transform.position, _adjustedRayLength, LayerSelector._LMFloorBlocker);

        if (col != null)
        {
            if (col.gameObject.layer == LayerSelector._lBlocker && _enemy.g_isAlive)
            {
                Hitable_Obj blocker = col.gameObject.GetComponent<Hitable_Obj>();
                if (blocker != null)
                {
                    blocker.Hit(_enemy.NewDamage, _enemy.ObjectCenter, PopTextType.Damage, _enemy);
                }
            }
            else _enemy.HitFloor();

            enabled = false;

            // Falling at -7.5 with _maxVelDown -15 gives a scale of 0.5.
            _velScale = _enemy.RigidBody.velocity.y / _maxVelDown;
            _canEnable = false;

            if (OnRayEnter != null) OnRayEnter();
        }
    }

    public bool CanEnable
    {
        set
        {
            // Setting true starts the check at once only if the enemy is already falling.
            // Otherwise the next downward direction change starts it.
            if (value && _enemy.DirY < 0)
            {
                enabled = true;
            }

            _canEnable = value;
        }
    }

    public float VelocityScale
    {
        get
        {
            return _velScale;
        }
    }

    public Abstract_Enemy Enemy
    {
        get
        {
            return _enemy;
        }
    }
}
