/*
 * Shows text messages one at a time on a panel: each fades in, stays, then fades out. Three timers
 * are chained, and each completion starts the next. Messages that arrive while any timer runs wait
 * in a queue. The fade-out completion shows the next one or leaves the panel transparent. Update
 * sets the alpha from whichever fade timer is running, and player death clears everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMessage : MonoBehaviour 
{
	public UIPanel _panel;
	public UILabel _label;

	public float _appearTime = 1f;
	public float _showTime = 3f;
	public float _disappearTime = 1f;

	private TimeDelayPlayer _delayAppear;
	private TimeDelayPlayer _delayShow;
	private TimeDelayPlayer _delayDisappear;

	private List<string> _lQueudMessages;

	void Awake()
	{
		_delayAppear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {_delayShow.StartDelay(_showTime);}, gameObject);
		_delayShow = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {_delayDisappear.StartDelay(_disappearTime);}, gameObject);
        // The front of the list shows first, keeping arrival order.
        _delayDisappear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { if (_lQueudMessages.Count > 0)
                                                                                {
																					ShowMessage(_lQueudMessages[0]);
																					_lQueudMessages.RemoveAt(0); 
                                                                                }
																				else
																				{
																					SetAlpha(0f);
																				}
                                                                            }, gameObject);
		_lQueudMessages = new List<string>();
		SetAlpha(0f);
		Messenger<string>.AddListener(Messages.GAME_MESSAGE, ShowMessage);
		Messenger.AddListener(Messages.PLAYER_DEATH, StopMessages);
	}

	void OnDestroy()
	{
		Messenger<string>.RemoveListener(Messages.GAME_MESSAGE, ShowMessage);
		Messenger.RemoveListener(Messages.PLAYER_DEATH, StopMessages);
	}

	void Update()
	{
		if (_delayAppear.g_isRunning)
		{	
			SetAlpha(_delayAppear.g_percentComplete);
		}
		else if (_delayDisappear.g_isRunning)
		{
			// Alpha falls from 1 to 0 over the disappear time. During the show phase neither
			// branch runs, so alpha stays where fade-in left it.
			SetAlpha(1 - _delayDisappear.g_percentComplete);
		}
	}

	public void ShowMessage(string text)
	{
		// A message starts only when all three phases are idle; otherwise it waits in the queue.
		if (!g_isRunning)
		{
			NGUITools.SetActive(gameObject, true);
			// Updates may have been stopped by a death.
			enabled = true;
			SetAlpha(0f);
			_label.text = text;
			_delayAppear.StartDelay(_appearTime);
		}
		else
		{
			_lQueudMessages.Add(text);
		}
	}

    private void StopMessages()
    {
        SetAlpha(0f);
        // On player death the queue is dropped, the timers and updates stop and the object is
        // deactivated, so the next message shows from the start.
        _lQueudMessages.Clear();
        _delayAppear.StopDelay();
        _delayShow.StopDelay();
        _delayDisappear.StopDelay();
        enabled = false;
		NGUITools.SetActive(gameObject, false);
    }

	private void SetAlpha(float value)
	{
		_panel.alpha = value;
	}

	private bool g_isRunning
	{
		// True during any phase, so the whole appear, show, disappear cycle counts as busy.
		get {return _delayAppear.g_isRunning || _delayShow.g_isRunning || _delayDisappear.g_isRunning;}
	}
}
