/*
 * Shows a tutorial message when Tutorial_Game announces its step, and hides it by playing its
 * animation backwards on any other step, or on pause if _hideOnPause is set. Two timers drive it:
 * one shows the pop-up _showDelay seconds after the matching step, and the other deactivates the
 * object after the reverse animation. Start fires the hide timer with zero delay, so the pop-up
 * begins hidden. Only Mobile or Both pop-ups listen for steps.
 */
using UnityEngine;

public class TutorialMessagePopup : MonoBehaviour
{
    [SerializeField]
    private ShowOnDevice _showOnDevice;
    [SerializeField]
    private TutorialStep _step;
    [SerializeField]
    private float _showDelay = 1.5f;

    [SerializeField]
    private bool _hideOnPause;
    [SerializeField]
    private Animation _anim;
    [SerializeField]
    private SoundCommon _soundPopup = SoundCommon.HeavyBoop;

    private float _animLength;
    private string _animName;

    private bool _hiding;

    private TimeDelay _tdHide;
    private TimeDelay _tdTutStep;

    private void Awake()
    {
        // The timers go on a separate new object rather than on this one, which the hide timer
        // deactivates.
        GameObject obj = new GameObject("Tut TimerMGR");
        _tdHide = TimerManager.AddTimerCallBack<TimeDelay>(() => 
        {
            NGUITools.SetActive(gameObject, false);
        }, obj);
        _tdTutStep = TimerManager.AddTimerCallBack<TimeDelay>(Show, obj);

        _animLength = _anim.clip.length;
        _animName = _anim.clip.name;

        if (_showOnDevice == ShowOnDevice.Mobile || _showOnDevice == ShowOnDevice.Both)
        {
            // Subscribed in Awake rather than OnEnable, so steps still arrive while the pop-up is
            // inactive.
            Tutorial_Game.TutorialStepChanged += OnTutorialStep;        
        }
    }

    private void OnDestroy()
    {
        if (_showOnDevice == ShowOnDevice.Mobile || _showOnDevice == ShowOnDevice.Both)
        {
            Tutorial_Game.TutorialStepChanged -= OnTutorialStep;
        }
    }

    private void OnEnable()
    {
        if (_hideOnPause)
        {
            GameDelta.OnPaused += OnPauseGame;
        }
    }

    private void OnDisable()
    {
        if (_hideOnPause)
        {
            GameDelta.OnPaused -= OnPauseGame;
        }
    }

    private void Start()
    {
        _tdHide.StartDelay(0);
    }

    private void OnPauseGame(bool pause)
    {
        if (pause)
        {
            Hide();
        }
    }

    private void OnBtnPress(bool obj)
    {
        if (obj)
        {
            Hide();
        }
    }


    private void OnTutorialStep(TutorialStep obj)
    {
        if (obj == _step)
        {
            _tdTutStep.StartDelay(_showDelay);
        }
        else if (gameObject.activeSelf)
        {
            Hide();
        }
    }

    private void Show()
    {
        // A pop-up hidden before plays forward again and can be hidden again.
        _hiding = false;
        _anim[_animName].speed = 1;
        NGUITools.SetActive(gameObject, true);
        SoundFactory.Instance.PlayCommonSound(_soundPopup);
    }

    private void Hide()
    {
        // Guards against a second hide restarting the reverse animation.
        if (!_hiding)
        {
            _hiding = true;

            // Plays from the end of the clip back to its start; the hide timer then deactivates
            // the object after the clip's length.
            _anim[_animName].speed = -1;
            _anim[_animName].time = _animLength;
            _anim.Play();

            _tdHide.StartDelay(_animLength);
        }
    }

    public enum ShowOnDevice
    {
        Mobile,
        Standalone,
        Both
    }
}
