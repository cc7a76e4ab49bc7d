/*
 * Pushes the object with a fixed force, either once or every physics step, and keeps its stored
 * direction signs matching its actual velocity.
 */
using UnityEngine;

public class BE_ApplyForce : HitableBehaviour
{
    [SerializeField]
    private Vector2 _force;
    [SerializeField]
    private ForceMode _forceMode = ForceMode.Force;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // Impulse and VelocityChange are one-off pushes, so the component disables itself to
            // stop FixedUpdate. Other modes stay enabled and push every physics step.
            switch (_forceMode)
            {
                case ForceMode.Impulse:
                    enabled = false;
                    break;
                case ForceMode.VelocityChange:
                    enabled = false;
                    break;
                default:
                    enabled = true;
                    break;
            }
            ApplyForce();
        }
    }

    private void FixedUpdate()
    {
        ApplyForce();
    }

    private void ApplyForce()
    {
        Obj.AddForce(_force, _forceMode);

        Vector2 rbVel = Obj.RigidBody.velocity;
        // If the velocity now opposes DirX, the stored direction is flipped; e.g. DirX 1 with a
        // velocity x of -2 becomes -1.
        if (Obj.DirX > 0 && rbVel.x < 0f || Obj.DirX < 0 && rbVel.x > 0)
        {
            Obj.DirX *= -1;
        }
        if (Obj.DirY > 0 && rbVel.y < 0f || Obj.DirY < 0 && rbVel.y > 0)
        {
            Obj.DirY *= -1;
        }
    }
}
