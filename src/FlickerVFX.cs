/*
 * Blinks the child renderers on and off every FLICKER_SPEED seconds until it is stopped. Awake
 * collects only the renderers that are enabled at that moment, so renderers hidden beforehand are
 * never switched on. StartFlicker hides them at once and starts a repeating timer that toggles
 * them. StopFlicker and OnDisable show them again and halt the timer.
 */
using UnityEngine;

public class FlickerVFX : MonoBehaviour
{
	private const float FLICKER_SPEED = 0.09f;

	private TimeDelayPlayer _tdFlicker;
	private Renderer[] _renderers;
	private bool _isFlickering = false;
	private bool _flickered = false;

	void Awake()
	{
        Renderer[] allRenderers = GetComponentsInChildren<Renderer>();

		_tdFlicker = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Flicker, gameObject);
        // The first pass counts the enabled renderers so the array can be sized exactly before the
        // second pass fills it.
        int rendCount = 0;
        for (int i = 0; i < allRenderers.Length; i++ )
        {
            if(allRenderers[i].enabled)
            {
                rendCount++;
            }
        }
        _renderers = new Renderer[rendCount];
        int index = 0;
        for (int i = 0; i < allRenderers.Length; i++)
        {
            if (allRenderers[i].enabled)
            {
                _renderers[index] = allRenderers[i];
                index++;
            }
        }
	}

	void OnDisable()
	{
		StopFlicker();
	}

	public void StartFlicker()
	{
		// The guard makes repeated calls harmless and stops them from restarting the timer.
		if (!_isFlickering)
		{
			_isFlickering = true;
			EnableRenderers(false);
			_tdFlicker.StartDelay(FLICKER_SPEED);
		}
	}

	public void StopFlicker()
	{
		if (_isFlickering)
		{
			EnableRenderers(true);
			_tdFlicker.StopDelay();
			_isFlickering = false;
		}
	}

	void Flicker()
	{
		if (_isFlickering)
		{
			// _flickered is true while hidden, so this call reverses the current state, and then
			// the timer is rearmed for the next toggle.
			EnableRenderers(_flickered);
			_tdFlicker.StartDelay(FLICKER_SPEED);
		}
	}

	void EnableRenderers(bool enable)
	{
		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].enabled = enable;
		}
		// Records whether the renderers are hidden, so Flicker knows which state to switch to
		// next.
		_flickered = !enable;
	}
}
