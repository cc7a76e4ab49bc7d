/*
 * Fades the object's material from its starting color to the same color at zero alpha over the
 * length of its animation clip. A timer then deactivates the object, and every OnEnable restarts
 * the fade.
 */
using UnityEngine;

public class BubbleBreakSphere : MonoBehaviour
{
	private float _length;
	private Material _mat;
	private Color _initColor, _targetColor;
	private TimeDelayPlayer _tDelay;
		
	private void Awake()
	{
		_mat = renderer.material;
		_initColor = _mat.color;
		_targetColor = new Color(_mat.color .r, _mat.color.g, _mat.color.b, 0);
		_length = animation.clip.length;
		// The timer is created once here and restarted on each enable.
		_tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate{
				gameObject.SetActive(false);
			},
			gameObject);
	}
	
	private void OnEnable()
	{
		_mat.color = _initColor;
		_tDelay.StartDelay(_length);
	}
	
	private void Update()
	{
		_mat.color = Color.Lerp(_initColor, _targetColor, _tDelay.g_percentComplete);
	}
}
