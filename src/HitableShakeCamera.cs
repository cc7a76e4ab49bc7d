/*
 * Shakes the screen by broadcasting a shake message each time the object is damaged. Poison damage
 * uses the poison settings and all other types use the damage settings. Because the damage handler
 * is replaced without calling the base, the shake happens without the appearance check, and
 * OnEvent does nothing.
 */
using UnityEngine;

public class HitableShakeCamera : HitableObjectEvent
{
    public float _psnDuration = 0.3f;
    public float _psnSpeed = 5f;
    public float _psnMagnitude = 0.1f;
    public float _dmgDuration = 0.3f;
    public float _dmgSpeed = 5f;
    public float _dmgMagnitude = 0.1f;

    protected override void OnDamaged(int dmg, Vector3 pos, PopTextType ptype)
    {
        switch(ptype)
        {
            case PopTextType.Poison:
                Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _psnDuration, _psnSpeed, _psnMagnitude); break;
            default:
                Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _dmgDuration, _dmgSpeed, _dmgMagnitude); break;

        }
    }

    protected override void OnEvent(Vector3 pos)
    {
    }
}
