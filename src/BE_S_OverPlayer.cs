/*
 * Counts an exit step each time the object moves into a horizontal band around the player's X
 * position. Enabling clears _over and, if configured, requires the object to first leave the band
 * before it can count. This means starting on top of the player does not count at once. After each
 * count the object must leave the band again before the next one.
 */
using UnityEngine;

public class BE_S_OverPlayer : HitableBehaviour_Exit
{
    [SerializeField]
    private bool _mustExitDistance;
    [SerializeField]
    private float _minDistance = 1f;

    private Transform _targetTransform;

    private bool _over = true;
    private bool _mustExit = true;

    protected override void OnInit()
    {
        base.OnInit();
    }
    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {
            _mustExit = _mustExitDistance;
            _over = false;
            _targetTransform = PlayerBehaviour.Instance.transform;
        }
    }
    private void Update()
    {
        float x = Obj.RigidBody.position.x;
        float target = _targetTransform.position.x;

        if (_over || _mustExit)
        {
            if (x > target + _minDistance ||
                x < target - _minDistance)
            {
                _mustExit = false;
                _over = false;
            }
        }
        else
        {
            // With _minDistance 1 and the player at x 4, a count happens when 3 < x < 5. The
            // object is released once x goes above 5 or below 3.
            if (x > target - _minDistance &&
                x < target + _minDistance)
            {
                _over = true;
                IncreaseCount();
            }
        }
    }
}
