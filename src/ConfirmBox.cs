/*
 * Runs one shared yes/no box, created on the first Open call from the "ConfirmBox" resource and
 * kept across scene loads. All Open overloads pass through the five-argument one, which positions
 * the box, sets its text, re-anchors its widgets, stores both callbacks and shows it. Pressing
 * confirm or any cancel button hides the box, clears the open flag and runs the stored callback.
 * Open reads _initPos and _widgets, which Awake fills when the prefab is instantiated.
 */
using System;
using UnityEngine;

public class ConfirmBox : MonoBehaviour
{
    public Action OnClickConfirm;
    public Action OnClickCancel;
	[SerializeField]
	Button _confirm;
	[SerializeField]
	Button[] _btnsCancel;
	[SerializeField]
	UILabel _title;
	[SerializeField]
	Transform _positioner;
	[SerializeField]
	Camera _cam;
	[SerializeField]
	UISprite _shadeSprite;

	UIWidget[] _widgets;
	static ConfirmBox _instance;
	Vector3 _initPos;
	static bool _isOpen = false;
	/// <summary>
	/// Read from the first instance's shade sprite, so useShade brings back the prefab's own alpha;
	/// without it the shade is set to 0.
	/// </summary>
	static float _startAlphaShade = 0;

	void Awake()
	{
		_initPos = _positioner.localPosition;

		SetCancelButtons(OnCancel);

		_confirm.OnButtonPress += OnConfirm;
		_widgets = GetComponentsInChildren<UIWidget>();
	}
	void OnDestroy()
	{
		_confirm.OnButtonPress -= OnConfirm;
		SetCancelButtons(null);
	}

	public static void Open(Action aConfirm, string text)
	{
		Open(aConfirm, text, Vector3.zero, null);
	}
	public static void Open(Action aConfirm, string text, Vector3 localPos)
	{
		Open(aConfirm, text, localPos, null);
	}
	public static void Open(Action aConfirm, string text, Action aCancel)
	{
		Open(aConfirm, text, Vector3.zero, aCancel);
	}
	public static void Open(Action aConfirm, string text, Vector3 localPos, Action aCancel, bool useShade = false)
	{
		if (_instance == null)
		{
			_instance = ((GameObject)Instantiate(Resources.Load("ConfirmBox"))).GetComponent<ConfirmBox>();
            _startAlphaShade = _instance._shadeSprite.alpha;
			DontDestroyOnLoad(_instance.gameObject);
		}
        _instance._shadeSprite.alpha = useShade ? _startAlphaShade : 0;
		// localPos is an offset from the position saved in Awake, so each call replaces the last
		// one. Vector3.zero puts the box back where the prefab placed it.
		_instance._positioner.localPosition = _instance._initPos + localPos;
		_instance._title.text = text;
		// Anchors are rebuilt after the position and text change so the widgets follow the new
		// layout.
		for (int i = 0; i < _instance._widgets.Length; i++)
		{
			_instance._widgets[i].ResetAnchors();
			_instance._widgets[i].UpdateAnchors();
		}
		_instance.OnClickConfirm = aConfirm;
		_instance.OnClickCancel = aCancel;
		NGUITools.SetActive(_instance.gameObject, true);
		_isOpen = true;
	}

	/// <summary>
	/// Assigns rather than adds, so any other handler on these buttons is replaced; OnDestroy
	/// passes null to clear them.
	/// </summary>
	void SetCancelButtons(Action<bool> action)
	{
		for (int i = 0; i < _btnsCancel.Length; i++)
		{
			_btnsCancel[i].OnButtonPress = action;
		}
	}
	void OnConfirm(bool press)
	{
		if (press)
		{
			// Cleared and closed before firing, so a stale callback can never run on a later close
			// and a callback that opens the box again keeps its new question.
			Action confirm = OnClickConfirm;
			OnClickConfirm = null;
			NGUITools.SetActive(gameObject, false);
			_isOpen = false;
			if (confirm != null)
			{
				confirm();
			}
		}
	}
	/// <summary>
	/// Here the cancel callback runs before the box hides and before its reference is cleared.
	/// </summary>
	void OnCancel(bool press)
	{
		if (press)
		{
			if (OnClickCancel != null)
			{
				OnClickCancel();
				OnClickCancel = null;
			}
			NGUITools.SetActive(gameObject, false);
			_isOpen = false;
		}
	}

	public static bool IsOpen { get { return _isOpen; } }
}
