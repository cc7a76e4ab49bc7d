// Stand-in for NGUI (TweenScale): scales its transform from 'from' to 'to' over 'duration' while enabled.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;

	private float _factor;

	public void ResetToBeginning()
	{
		_factor = 0f;
		transform.localScale = from;
	}

	public void PlayForward()
	{
		enabled = true;
	}

	private void Update()
	{
		_factor = (duration > 0f) ? Mathf.Clamp01(_factor + Time.deltaTime / duration) : 1f;
		transform.localScale = Vector3.Lerp(from, to, _factor);
		if (_factor >= 1f) enabled = false;
	}
}
