/*
 * Holds the rigidbody at the position it had when enabled, on X, Y or both, pulling it back toward
 * that point every physics step. The stored Y is raised to at least the minimum height, so an
 * object enabled at y 2 with the default minimum of 5 is pulled up to 5.
 */
using UnityEngine;

public class BE_StayInPosition : HitableBehaviour
{
    [SerializeField]
    private float _lerpSpeed = 1f;
    [SerializeField]
    private bool _stayX = true;
    [SerializeField]
    private bool _stayY = true;
    [SerializeField]
    private float _minHeight = 5f;

    private Vector2 _position;
    protected override void OnInit()
    {
    }
    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _position = Obj.RigidBody.position;
            if (_position.y < _minHeight)
                _position.y = _minHeight;
        }
    }

    private void FixedUpdate()
    {
        Vector2 target = new Vector2(_stayX ? _position.x : Obj.RigidBody.position.x,
            _stayY ? _position.y : Obj.RigidBody.position.y);

        // The lerp factor is a fixed fraction per step: 1 snaps straight to the target, and 0.5
        // closes half the remaining gap each step.
        Obj.RigidBody.position = Vector2.Lerp(Obj.RigidBody.position, target, _lerpSpeed);
    }
}
