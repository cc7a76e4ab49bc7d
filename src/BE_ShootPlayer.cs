/*
 * Fires repeatedly at the player at random intervals, choosing the bullet once per enable. Each
 * shot aims at the player's centre shifted by a random X offset. It sets the gun's custom velocity
 * so the bullet reaches that point in a random time, using the bullet's world Y velocity in the
 * calculation. The next shot is scheduled only while the behaviour is still enabled.
 */
using UnityEngine;
using BrataVex;

public class BE_ShootPlayer : HitableBehaviour
{
    [SerializeField]
    private MinMaxFloatValue _fireFrequency;
    [SerializeField]
    private MinMaxFloatValue _timeToHitPlayer;
    [SerializeField]
    private Bullet[] _customBullets;
    [SerializeField]
    private float _offset;

    private Gun_Abstract _gun;
    private TimeDelayPlayer _td;
    private Bullet _bullet;

    protected override void OnInit()
    {
        _gun = Obj.Gun;

        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Fire, gameObject);
    }


    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            if (_customBullets.Length > 0)
                _bullet = _customBullets[Random.Range(0, _customBullets.Length)];
            else
                _bullet = _gun.DefaultBullet;

            _td.StartDelay(_fireFrequency.RandomValue);
        }

    }

    private void Fire()
    {
        Vector3 targetPos = PlayerBehaviour.Instance.ObjectCenter;
        // With _offset 0.5 and the player at x 3, the aim point falls between x 2.5 and 3.5 at the
        // player's height.
        Vector3 newTargetPos = new Vector3(targetPos.x + Random.Range(-_offset, _offset),
            targetPos.y, targetPos.z);

        _gun.CustomVelocity = Physics2DExtensions.CalculateSpeed(_gun.SpawnPoint.position, newTargetPos, 
            _timeToHitPlayer.RandomValue, _bullet.VelocityWorld.y);
        _gun.FireBullet(_bullet);

        if(IsEnabled)
            _td.StartDelay(_fireFrequency.RandomValue);
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        // On unfreeze the timer resumes with a newly drawn interval rather than the one that was
        // running.
        if (frozen)
            _td.StopDelay();
        else
            _td.ResumeDelay(_fireFrequency.RandomValue);
    }
}
