/*
 * Runs the fade between levels as a state machine held in static fields, so one loading sequence
 * is shared. LoadLevel fades out from the current background alpha. Timer completions then step
 * through loading the scene, starting and running the fade in, and finishing. Each state is passed
 * to OnLoad listeners, and the level start and fade complete messages are broadcast. Update sets
 * both widgets' alpha from the timer during the two fade phases. A new load is ignored from
 * LoadLevel until the fade in starts.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour 
{
	public static System.Action<LoadStatus> OnLoad;
	/// <summary>
	/// Static, so FadePercent can report it without an instance.
	/// </summary>
	private static LoadStatus _fade = LoadStatus.FadeIn;

	public float _fadeOutTime = 0.5f;
	public float _fadeInTime = 1f;
	public UIWidget _background;
	public UIWidget _foreground;
	public Collider _blocker;

	private static TimeDelay _tdFade;
	private static Levels _levelToLoad;
	private static float _startAlpha;
	private static bool _levelLoad;
	private static bool _isLoadingLevel;
	public static bool IsLoadingLevel{get{return _isLoadingLevel;}}

	void Awake()
	{
		_tdFade = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, gameObject);
		_foreground.alpha = 0f;
	}

	void Start()
	{
		// Each scene opens with a fade in. Before any level load, _levelLoad is false, so only the
		// background fades and the foreground stays at zero from Awake.
		_fade = LoadStatus.StartFadeIn;
		_tdFade.StartDelay(0f);
		if (OnLoad != null)
		{
			OnLoad(_fade);
		}
	}

	public void LoadLevel(Levels level)
	{
		if (!_isLoadingLevel)
        {
			_isLoadingLevel = true;
            _blocker.enabled = true;
			_levelToLoad = level;          
            gameObject.SetActive(true);
            _startAlpha = _background.alpha;
            _fade = LoadStatus.FadeOut;
            // A partly faded background shortens the fade out in proportion. Example: 0.5 s with a
            // start alpha of 0.4 lasts 0.3 s, and Update lerps from 0.4 to 1.
            _tdFade.StartDelay(_fadeOutTime - _startAlpha * _fadeOutTime);
            
            if (OnLoad != null)
            {
                OnLoad(_fade);
            }
        }
	}

	private void TDComplete()
	{
        switch (_fade)
        {
            case LoadStatus.FadeOut:
                {
                    _background.alpha = 1f;
                    _foreground.alpha = 1f;

                    _fade = LoadStatus.StartLevelLoad;
                    // Zero-delay starts move to the next state through the timer's completion
                    // callback.
                    _tdFade.StartDelay(0f);
                }
                break;
            case LoadStatus.StartLevelLoad:
                {
                    // The scene is loaded by the enum value's name, so each Levels name must match
                    // a scene name.
                    Application.LoadLevel(_levelToLoad.ToString());
	                Messenger<Levels>.Broadcast(Messages.LEVEL_LOAD_START, _levelToLoad);
                    _blocker.enabled = false;
                    
                    _fade = LoadStatus.LevelLoad;
                    _tdFade.StartDelay(0f);
                }
                break;
            case LoadStatus.LevelLoad:
                {
                    // After a load, the fade in also clears the foreground, which the fade out
                    // raised to 1.
                    _levelLoad = true;
                    _fade = LoadStatus.StartFadeIn;
                    _tdFade.StartDelay(0f);
                }
                break;
            case LoadStatus.StartFadeIn:
                {
					_isLoadingLevel = false;
                    _fade = LoadStatus.FadeIn;
                    _tdFade.StartDelay(_fadeInTime);
                }
                break;
            case LoadStatus.FadeIn:
                {
                    _background.alpha = 0f;
                    _foreground.alpha = 0f;
                    _fade = LoadStatus.Complete;
                    gameObject.SetActive(false);
					Messenger.Broadcast(Messages.LEVEL_FADE_COMPLETE);
                }
                break;
        }
        if (OnLoad != null)
        {
            OnLoad(_fade);
        }
	}

	void Update()
	{
		switch (_fade)
		{
		case LoadStatus.FadeIn:
			{
				_background.alpha = 1f - _tdFade.g_percentComplete;
				if (_levelLoad)
				{
					// The foreground fades twice as fast and is gone halfway through. Example:
					// progress 0.25 gives alpha 0.5, and 0.6 clamps to 0.
					float a = 1f - (_tdFade.g_percentComplete * 2f);
					if (a < 0f)
					{
						a = 0f;
					}
					_foreground.alpha = a;
				}
			}
			break;
        case LoadStatus.FadeOut:
            {
				float a = Mathf.Lerp(_startAlpha, 1f, _tdFade.g_percentComplete);
                _background.alpha = a;
                _foreground.alpha = a;
            }
            break;
		}
	}

    public static float FadePercent
    {
        get
        {
            switch (_fade)
            {
                case LoadStatus.FadeIn: return _tdFade.g_percentComplete;
                // Outside the two fade states this reports 0.
                case LoadStatus.FadeOut: return (1f - _tdFade.g_percentComplete);
                default: return 0f;
            }
        }
    }
}
