/*
 * On each target hit, rescales the target's velocity: x by _slowPercentX (0 stops horizontal
 * motion by default) and y by _slowPercentY only while falling. Example with the defaults: (4, -6)
 * becomes (0, -3) and (4, 6) becomes (0, 6).
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class Status_Electric : MonoBehaviour
{
    public float _slowPercentX = 0f;
    public float _slowPercentY = 0.5f;

    private void Awake()
    {
        StatusAffector stat = GetComponent<StatusAffector>();
        stat.OnTargetAffect += OnTargetAffect;
    }

    private void OnDestroy()
    {
        StatusAffector stat = GetComponent<StatusAffector>();
        stat.OnTargetAffect -= OnTargetAffect;
    }

    private void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        float slowPercentY = obj.RigidBody.velocity.y;
        obj.SetForce(obj.RigidBody.velocity.x * _slowPercentX, slowPercentY < 0 ? slowPercentY * _slowPercentY : slowPercentY);
    }
}
