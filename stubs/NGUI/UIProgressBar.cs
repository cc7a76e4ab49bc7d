// Stand-in for NGUI (UIProgressBar, UISlider, UIScrollBar): bars that keep a value in 0..1 and report its changes.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;

	[SerializeField]
	private float _value = 1f;
	private float _alpha = 1f;

	// Raised after the value changes (OptionSlider listens on a UIScrollBar).
	public event System.Action OnValueChanged;

	public float value
	{
		get { return _value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == _value) return;
			_value = v;
			if (OnValueChanged != null) OnValueChanged();
		}
	}

	public float alpha
	{
		get { return (foregroundWidget != null) ? foregroundWidget.alpha : _alpha; }
		set
		{
			_alpha = value;
			if (foregroundWidget != null) foregroundWidget.alpha = value;
		}
	}
}

public class UISlider : UIProgressBar
{
	// Raised with true when the slider is pressed and false when it is released.
	public event System.Action<bool> OnDragStart;

	// NGUI's camera sends OnPress to the pressed object; the host does it here.
	private void OnPress(bool isPressed)
	{
		if (OnDragStart != null) OnDragStart(isPressed);
	}
}

public class UIScrollBar : UISlider
{
}
