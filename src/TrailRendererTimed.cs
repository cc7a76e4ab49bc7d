/*
 * Drives a Unity TrailRenderer through launch, shrinking and switch-off with one timer whose
 * callback branches on the current state. While the game is paused, the trail time is held at
 * infinity.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailRendererTimed : MonoBehaviour 
{
    private const float DELAY_BUFFER = 0.05f;

	private enum TrailState
	{
		Starting,
		Shrinking,
		Disabling
	}

	private TimeDelayPlayer _td;
	private TrailRenderer _trail;
	private float _savedTrailTime;
	private float _savedWidth;
	private TrailState _state;

	private void Awake()
	{
		_trail = GetComponent<TrailRenderer>();
		_savedTrailTime = _trail.time;

		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => 
		{
			switch (_state)
			{
				case TrailState.Starting:
					_trail.startWidth = _savedWidth;
					// Width and time are restored DELAY_BUFFER after Launch; until then the trail
					// keeps whatever time it had, such as the -1 written in OnDisable.
					_trail.time = _savedTrailTime;
					break;
				case TrailState.Shrinking:
					_state = TrailState.Disabling;
					_trail.time = -1f;
					// A trail time of -1 matches OnDisable, and the object is turned off after one
					// more DELAY_BUFFER.
					_td.StartDelay(DELAY_BUFFER);
					enabled = false;
					break;
				case TrailState.Disabling:
					gameObject.SetActive(false);
					break;
			}
		}, gameObject);

		GameDelta.OnPaused += OnGamePaused;

		Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLevelLoad);
	}

	private void OnDestroy()
	{
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLevelLoad);
        GameDelta.OnPaused -= OnGamePaused;
	}

	private void OnLevelLoad(Levels level)
	{
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		_trail.time = -1f;
	}

	private void OnGamePaused(bool pause)
	{
		//bugfix - trails still disappearing while paused
		if (gameObject.activeSelf)
        {
		    if (pause)
		    {
		    	_trail.time = Mathf.Infinity;
		    }
		    else
		    {
		    	_trail.time = _savedTrailTime;
		    }
        }
	}

	private void Update()
	{
		// This runs only while shrinking: with a trail time of 0.5 the timer lasts 0.55 s, and
		// halfway through the width is half of _savedWidth.
		_trail.startWidth = _savedWidth * (1f - _td.g_percentComplete);
	}

	public void Launch(float width)
	{
		_state = TrailState.Starting;
		_savedWidth = width;
		_td.StartDelay(DELAY_BUFFER);
		enabled = false;
	}

	public void StartDecay()
	{
		_state = TrailState.Shrinking;
		_td.StartDelay(_savedTrailTime + DELAY_BUFFER);
		enabled = true;
	}
}
