/*
 * One shield set that follows a target and animates its PlayerShieldEffect pieces. PlayAnims
 * attaches the set to a target, cancels any pending deactivation, starts the looping animations at
 * a shared random time and opens each piece. CloseShields plays the pieces backward and
 * deactivates the object after the clip length. BreakShields raises OnShieldBreak, sends out
 * debris for each piece and deactivates at once.
 */
using UnityEngine;

public class PlayerShields : MonoBehaviour
{
    public event System.Action OnShieldBreak;

    public event System.Action OnShieldActivate;
    public event System.Action OnShieldClose;

    [SerializeField]
    PlayerShieldEffect[] _shields;
    [SerializeField]
    Vector3 _offset;
    [SerializeField]
    Animation[] _randomStartAnims;

    Transform _target;
    new Transform transform;    //We do this so the method is casted once instead of multiple cast every frame

    TimeDelay _tDelayClose;

    void Awake()
    {
        transform = base.transform;

        _tDelayClose = TimerManager.AddTimerCallBack<TimeDelay>(
        delegate()
        {
            gameObject.SetActive(false);
        }, gameObject);
    }

    public void PlayAnims(Transform target)
    {
        _target = target;
        // Cancels a close still pending from earlier use, so a reused instance is not hidden while
        // opening.
        _tDelayClose.StopDelay();
        // Every random-start animation gets the same offset, taken from the first clip's length,
        // so they stay in step.
        float time = Random.Range(0, _randomStartAnims[0].clip.length);
        for (int i = 0, count = _randomStartAnims.Length; i < count; i++)
            _randomStartAnims[i][_randomStartAnims[i].clip.name].time = time;
        PlayStartAnims(true);

        if (OnShieldActivate != null)
            OnShieldActivate();
    }

    public void CloseShields()
    {
        // Waits the first piece's clip length, the time the backward play takes to reach the
        // start.
        _tDelayClose.StartDelay(_shields[0].ClipLength);
        PlayStartAnims(false);

        if (OnShieldClose != null)
            OnShieldClose();
    }

    public void BreakShields()
    {
        // Raised first, while the object is still active and in place.
        if (OnShieldBreak != null)
            OnShieldBreak();

        for (int i = 0, count = _shields.Length; i < count; i++)
        {
            _shields[i].Break();
        }

        _tDelayClose.StopDelay();
        gameObject.SetActive(false);
    }

    void PlayStartAnims(bool forward)
    {
        for (int i = 0, count = _shields.Length; i < count; i++)
            _shields[i].Open(forward);
    }

    void Update()
    {
        if (_target != null)
            transform.position = _target.position + _offset;
    }
}
