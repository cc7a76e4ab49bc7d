/*
 * Animates an aim line when the player's gun fires: it eases from its current local position out
 * to an offset, then shrinks back to where it started. The cursor's player-set event moves the
 * shot listener to the new player's gun and resets the line. One timer drives both phases. Its
 * completion callback switches the phase, and LateUpdate runs only while a phase is active.
 */
using UnityEngine;

public class Cursor_AimLine : MonoBehaviour 
{
    private enum AimlineStatus
    {
        Growing,
        Shrinking,
    }

	public float _growTime = 0.05f;
    public float _shrinkTime = 0.1f;

    public Cursor _cursor;
    public Vector3 _offset;

    private PlayerBehaviour _player;
    private TimeDelayPlayer _td;

    private AimlineStatus _status;
    private Vector3 _startPos;
    private Vector3 _targetPos;
    private Vector3 _initPos;

    private Transform transform;

    void Awake()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
        transform = base.transform;
        _initPos = transform.localPosition;
        _cursor.OnPlayerSet += OnPlayerSet;
        enabled = false;
    }

    void OnDestroy()
    {
        _cursor.OnPlayerSet -= OnPlayerSet;
        if (_player != null)
            _player.Familiar.Gun.OnShotFired -= OnShotFired;
    }

    void LateUpdate()
    {
        // Eased blend over the running phase's timer, from _startPos to _targetPos.
        transform.localPosition = Vector3.Lerp(_startPos, _targetPos, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
    }

    private void OnPlayerSet(PlayerBehaviour p)
    {
        enabled = false;
        _td.StopDelay();
        _status = AimlineStatus.Growing;
        // Resetting here drops any grow or shrink left over from the previous player.
        transform.localPosition = _initPos;
        if (_player != null)
            _player.Familiar.Gun.OnShotFired -= OnShotFired;
        _player = p;
        _player.Familiar.Gun.OnShotFired += OnShotFired;
    }

    private void OnShotFired()
    {
        _status = AimlineStatus.Growing;
        // Growing starts from the current position, so a shot during the shrink grows again
        // without a jump.
        _startPos = transform.localPosition;
        _targetPos = _offset;
        enabled = true;
        _td.StartDelay(_growTime);
    }

    private void TDComplete()
    {
        // Snaps to the exact target, since the last eased frame may stop short of it.
        transform.localPosition = _targetPos;
        switch (_status)
        {
            case AimlineStatus.Growing:
                {
                    _status = AimlineStatus.Shrinking;
                    _targetPos = _initPos;
                    _startPos = transform.localPosition;
                    _td.StartDelay(_shrinkTime);
                }
                break;
            case AimlineStatus.Shrinking:
                {
                    enabled = false;
                }
                break;
        }
    }
}
