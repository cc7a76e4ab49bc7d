/*
 * Pushes the object horizontally along DirX every physics step, but only while its vertical
 * direction matches _dashWhile. The component's enabled flag acts as the switch: it is recomputed
 * on each DirY change and on unfreeze, and forced off while frozen.
 */
using UnityEngine;

public class BE_MoveDasher : HitableBehaviour
{
    [SerializeField]
    private DashWhile _dashWhile;
    [SerializeField]
    private Vector2 _pushForce;

    public enum DashWhile
    {
        GoingDown,
        GoingUp,
        Always
    }

    private void FixedUpdate()
    {
        // No push is applied until the object has appeared once.
        if (Obj.HasAppearedOnce)
        {
            // DirX multiplies the whole vector, so DirX -1 flips both the x and y of _pushForce.
            Obj.AddForce(Obj.DirX * _pushForce, ForceMode.Acceleration);
        }
    }

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            // Starts disabled, then lets the current DirY decide, so the dash state is correct
            // from the first physics step.
            enabled = false;
            Obj.OnObjectDirYChange += OnDirYChanged;
            OnDirYChanged(Obj.DirY);
        }
        else
        {
            Obj.OnObjectDirYChange -= OnDirYChanged;
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        // Stays false while frozen, so the push stops until the object is unfrozen.
        bool dash = false;

        if (!frozen)
        {
            switch (_dashWhile)
            {
                case DashWhile.GoingDown:
                    if(Obj.DirY < 0)
                    {
                        dash = true;
                    }
                    break;
                case DashWhile.GoingUp:
                    if(Obj.DirY > 0)
                    {
                        dash = true;
                    }
                    break;
                // Always dashes regardless of direction.
                default:
                    dash = true;
                    break;
            }
        }
        enabled = dash;
    }

    private void OnDirYChanged(int dir)
    {
        bool dash = false;
        switch (_dashWhile)
        {
            case DashWhile.GoingDown:
                if(dir < 0)
                {
                    dash = true;
                }
                break;
            case DashWhile.GoingUp:
                if(dir > 0)
                {
                    dash = true;
                }
                break;
            default:
                dash = true;
                break;
        }

        enabled = dash;
    }
}
