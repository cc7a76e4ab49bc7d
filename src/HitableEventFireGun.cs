/*
 * Fires one bullet from the assigned gun whenever the configured object event happens.
 */
using UnityEngine;

public class HitableEventFireGun : HitableObjectEvent
{
    [SerializeField]
    private Gun_Abstract _gun;

    protected override void OnEvent(Vector3 pos)
    {
        _gun.FireBullet();
    }
}
