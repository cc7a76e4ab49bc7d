/*
 * Keeps the object heading toward the player. Each frame it reverses once it is more than
 * _minDistanceForTurn past the player. With _turnAtBounce set, it instead faces the player only
 * when it lands.
 */
using UnityEngine;

public class BE_ChangeDirTowardsPlayer : HitableBehaviour
{
    [SerializeField]
    private bool _turnAtBounce;
    [SerializeField]
    private float _minDistanceForTurn = 5f;

    private Transform _target;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _target = PlayerBehaviour.Instance.transform;
        }

        if (_turnAtBounce)
        {
            // In bounce mode the per-frame Update check is turned off, and only landings turn the
            // object.
            enabled = false;
            if (en)
            {
                Obj.OnObjectLand += HitFloor;
            }
            else
            {
                Obj.OnObjectLand -= HitFloor;
            }
        }
    }

    private void Update()
    {
        float dir = Obj.RigidBody.position.x;
        float target = _target.position.x;

        // E.g. with the player at x 0 and a distance of 5, an object moving right turns left once
        // past x 5.
        if(Obj.DirX > 0 && dir > target + _minDistanceForTurn ||
            Obj.DirX < 0 && dir < target - _minDistanceForTurn)
        {
            Obj.DirX *= -1;
        }
    }

    private void HitFloor(HitFloorStatus status)
    {
        if(status == HitFloorStatus.Landed)
        {
            Obj.DirX = Obj.RigidBody.position.x > _target.position.x ? -1 : 1;
        }
    }
}
