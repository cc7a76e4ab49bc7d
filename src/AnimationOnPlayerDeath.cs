/*
 * Plays one animation clip backwards to reveal an element after a level fades in, and forwards to
 * hide it again on player death. During the tutorial it instead plays the reverse once, when a
 * chosen tutorial step is reached. Start poses the element at the clip's last frame. Two timers do
 * that posing and stop playback after one clip length. Culling is set to always animate while a
 * clip runs and goes back to renderer-based culling when it stops.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationOnPlayerDeath : MonoBehaviour 
{
	public TutorialStep _playOnTutorialStep;

    public bool _playReverseOnStart = true;
    public bool _playOnDeath = true;

	private Animation _anim;
	private bool _isTutorial;
	private bool _animationPlayed;

	private TimeDelay _td;
	private TimeDelay _tdStopAnimDelay;

	void Awake()
	{
		_anim = GetComponent<Animation>();
		// The tutorial counts as active until the stored step equals Complete. OnDestroy
		// relies on this same flag to remove exactly the listeners added here.
		_isTutorial = UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial) != (int)TutorialStep.Complete;

        // Start triggers this timer with a zero delay to pose the element at the clip's end.
        _td = TimerManager.AddTimerCallBack<TimeDelay>(OnDelayReverseAnim, gameObject);
        _tdStopAnimDelay = TimerManager.AddTimerCallBack<TimeDelay>(StopAnimationCulling, gameObject);

		if (!_isTutorial)
		{
			if (_playOnDeath)
			{
				Messenger.AddListener(Messages.PLAYER_DEATH, HideDisplay);
			}
			if (_playReverseOnStart)
			{
            	Messenger.AddListener(Messages.LEVEL_FADE_COMPLETE, PlayAnimation);
			}
		}
		else 
		{
			// With Start_1 as the step, no tutorial listener is added, so in the tutorial the
			// animation never plays.
			if (_playOnTutorialStep != TutorialStep.Start_1)
			{
				Tutorial_Game.TutorialStepChanged += OnTutorialStep;
			}
		}
	}

	void OnDestroy()
	{
		if (!_isTutorial)
		{
			if (_playOnDeath)
			{
				Messenger.RemoveListener(Messages.PLAYER_DEATH, HideDisplay);
			}
			if (_playReverseOnStart)
			{
				Messenger.RemoveListener(Messages.LEVEL_FADE_COMPLETE, PlayAnimation);
			}
		}
		else 
		{
			if (_playOnTutorialStep != TutorialStep.Start_1)
			{
				Tutorial_Game.TutorialStepChanged -= OnTutorialStep;
			}
		}
	}

	void Start()
	{
        if (_playReverseOnStart)
        {
		    _td.StartDelay(0f);
        }
	}

	private void OnTutorialStep(TutorialStep step)
	{
		// Steps compare by enum order, so any step at or after the target triggers it; the flag
		// limits it to one play.
		if (step >= _playOnTutorialStep && !_animationPlayed)
		{
			PlayAnimation();
			_animationPlayed = true;
		}
	}

	private void OnDelayReverseAnim()
	{
		// Poses the object at the clip's final frame, then stops playback so nothing advances from
		// there.
		gameObject.SampleAnimation(_anim.clip, _anim[_anim.clip.name].length);
		_anim.Stop();
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
	}

	private void PlayAnimation()
	{
		_anim.cullingType = AnimationCullingType.AlwaysAnimate;
		// The clip starts at its end with speed -1, so it runs back to the start; the stop timer
		// waits the same length, then stops it.
		float time = _anim[_anim.clip.name].length;
		_anim[_anim.clip.name].time = time;
		_anim[_anim.clip.name].speed = -1;
		_anim.Play();
        _tdStopAnimDelay.StartDelay(time);
	}

	private void HideDisplay()
	{
        // Only elements revealed on start are hidden on death, by playing forward from time 0.
        if (_playReverseOnStart)
        {
            _anim.cullingType = AnimationCullingType.AlwaysAnimate;
            _anim[_anim.clip.name].time = 0f;
            _anim[_anim.clip.name].speed = 1;
            _anim.Play();
            _tdStopAnimDelay.StartDelay(_anim[_anim.clip.name].length);
        }
	}

	private void StopAnimationCulling()
	{
		// With renderer-based culling, the clip stops animating while its renderers are
		// off-screen.
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
		_anim.Stop();
	}
}
