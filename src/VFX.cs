/*
 * Wraps every ParticleSystem under this object as one effect: Play starts them all, StopEmission
 * stops them, and a timer decides when the effect is over, raising OnVFXComplete and turning the
 * object off. Non-looping effects are checked after their longest start lifetime and rechecked
 * until no system is alive. Effects with a looping system finish one lifetime after StopEmission.
 * Start sizes, speeds and lifetimes are read once in Awake, so Scale always works from those
 * values, and pause and level-load events apply to the whole group.
 */
using UnityEngine;

public class VFX : MonoBehaviour 
{
    public event System.Action OnVFXComplete;

	[SerializeField]
	private bool _prewarm;
	[SerializeField]
	private bool _canPause = true;
	[SerializeField]
	private bool _scaleTransform;

	private ParticleSystem[] _pController;
	private float[] _initScales;
	private float[] _initSpeeds;
	private float[] _playTimes;
    private Vector3 _initScaleTransform;
	private TimeDelayPlayer _tdCheckActive;
	private bool _hasLoopParticles;
	private bool _isActive;
	private float _longestLifetime;
    public float LongestLifetime
    {
        get { return _longestLifetime; }
    }

	/// <summary>
	/// A multicast delegate: particle scaling is always added, and transform scaling only when
	/// _scaleTransform is set.
	/// </summary>
	private System.Action<float> OnScale;

	private void Awake()
	{
		OnScale += ScaleParticles;
		if (_scaleTransform)
        {
			_initScaleTransform = transform.localScale;
            OnScale += ScaleTransform;
        }
		_tdCheckActive = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => CheckComplete(),
		                                                                gameObject);
		_pController = GetComponentsInChildren<ParticleSystem>();
		_initScales = new float[_pController.Length];
		for (int i=0; i<_initScales.Length; i++)
		{
			_initScales[i] = _pController[i].startSize;
		}
		_initSpeeds = new float[_pController.Length];
		for (int i=0; i<_pController.Length; i++)
		{
			_initSpeeds[i] = _pController[i].startSpeed;
			// This holds the longest start lifetime across all systems, and it stays 0 when there
			// are none.
			if (_longestLifetime < _pController[i].startLifetime)
			{
				_longestLifetime = _pController[i].startLifetime;
			}
		}
		for (int i=0; i<_pController.Length; i++)
		{
			if (_pController[i].loop)
			{
				_hasLoopParticles = true;
				break;
			}
		}
		if (_prewarm)
		{
			_playTimes = new float[_pController.Length];
			for (int i=0; i<_playTimes.Length; i++)
			{
				// With prewarm, each system is simulated for its own duration before playing, so
				// it starts as if it had already run a full cycle.
				_playTimes[i] = _pController[i].duration;
			}
		}
		if (_canPause)
		{
		    GameDelta.OnPaused += OnGamePaused;
		}
        Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLevelLoad);	
	}

	private void OnDestroy()
	{
		OnScale -= ScaleParticles;
		if (_scaleTransform)
        {
            OnScale -= ScaleTransform;
        }
		if (_canPause)
		{
            GameDelta.OnPaused -= OnGamePaused;
		}
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLevelLoad);	
	}

    private void OnLevelLoad(Levels level)
	{
        if (_isActive)
		{
			if (OnVFXComplete != null)
			{
				OnVFXComplete();
			}
            gameObject.SetActive(false);
		}
        // _isActive is cleared even when the effect was already inactive, so later pause events
        // and StopEmission ignore it.
        _isActive = false;
	}

	private void OnGamePaused(bool pause)
	{
		if (_isActive)
		{
			// A looping effect whose stop timer is already running is left alone; otherwise every
			// system is paused or resumed.
			if (!_tdCheckActive.g_isRunning || !_hasLoopParticles)
			{
				if (pause)
				{
					for (int i=0; i<_pController.Length; i++)
					{
						_pController[i].Pause();
					}
				}
				else
				{
					for (int i=0; i<_pController.Length; i++)
					{
						_pController[i].Play();
					}
				}
			}
		}
	}

	public void Play()
	{
		_isActive = true;
		for (int i=0; i<_pController.Length; i++)
		{
			_pController[i].Clear();
			if (_prewarm)
			{
				_pController[i].Simulate(_playTimes[i]);
			}
			_pController[i].Play();
		}
		// Non-looping effects start their completion checks now; looping ones only after
		// StopEmission, so a stop timer left from a previous use is cancelled.
		if (!_hasLoopParticles)
		{
			_tdCheckActive.StartDelay(_longestLifetime);
		}
		else
		{
			_tdCheckActive.StopDelay();
		}
	}

	public void StopEmission()
	{
		if (_isActive)
		{
			for (int i=0; i<_pController.Length; i++)
			{
				_pController[i].Stop();
			}
			if (_hasLoopParticles)
			{
				_tdCheckActive.StartDelay(_longestLifetime);
			}
    	}
    }

	public void Scale(float scale)
	{
		OnScale(scale);
	}

	private void ScaleParticles(float scale)
	{
		for (int i=0; i<_pController.Length; i++)
		{
			// Always multiplies the Awake values, so scaling twice does not compound: a start size
			// of 0.2 at scale 1.5 gives 0.3.
			_pController[i].startSize = _initScales[i] * scale;
			_pController[i].startSpeed = _initSpeeds[i] * scale;
		}
	}

	private void ScaleTransform(float scale)
	{
		transform.localScale = _initScaleTransform * scale;
	}

	private void CheckComplete()
	{
		if (!_hasLoopParticles)
		{
			if (!ParticlesFinished())
			{
				// If the particles are still alive after one longest lifetime, check again after
				// another.
				_tdCheckActive.StartDelay(_longestLifetime);
				return;
			}
		}
		if (OnVFXComplete != null)
		{
			OnVFXComplete();
		}
        _isActive = false;
		gameObject.SetActive(false);
	}

	private bool ParticlesFinished()
	{
		for (int i=0; i<_pController.Length; i++)
		{
			if (_pController[i].IsAlive())
			{
				return false;
			}
		}
		return true;
	}
	
}
