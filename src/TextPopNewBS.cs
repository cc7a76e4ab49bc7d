/*
 * Shows a message on a label, holds it for _showTime and then fades it over _fadeTime before
 * turning the object off, using one timer whose callback steps from the appearing phase to the
 * fading phase.
 */
using UnityEngine;

public class TextPopNewBS : MonoBehaviour 
{
	private enum ShowStatus
	{
		Appearing,
		Fading
	}

	public UILabel _label;
	public Animation _anim;
	public float _showTime = 1f;
	public float _fadeTime = .33f;
	public float _initAlpha = 1f;

	private ShowStatus _status;
	private TimeDelayPlayer _td;

	private void Awake()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => TDComplete(), gameObject);
		enabled = false;
	}

	private void Update()
	{
		// This runs only in the fading phase, and alpha goes from 1 toward 0 as the fade timer
		// advances, whatever _initAlpha was.
		_label.alpha = 1f - _td.g_percentComplete;
	}

	public void PopMessage(string msg)
	{
		_anim.Play();
		_label.text = msg;
		_label.alpha = _initAlpha;
		_status = ShowStatus.Appearing;	
		// A message still fading from the last pop stops fading: the alpha holds for _showTime.
		enabled = false;
		_td.StartDelay(_showTime);
	}

	private void TDComplete()
	{
		switch(_status)
		{
			case ShowStatus.Appearing:
				_status = ShowStatus.Fading;
				_td.StartDelay(_fadeTime);
                enabled = true;
				break;
			case ShowStatus.Fading:
				enabled = false;
                gameObject.SetActive(false);
				break;
		}
	}
}
