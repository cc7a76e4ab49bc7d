/*
 * Turns UI input messages received by name (click, press, hover, drag out, drag over) into C#
 * callbacks that other components subscribe to, and tracks whether the button is held. Drag
 * options can release or press it as the pointer leaves or enters. An optional pause listener
 * reports the button released while paused and reports the stored state again on resume.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public bool _releaseOnDragOut = true;
    public bool _pressOnDragIn = false;
    public bool _listenOnPause = false;

    private bool _pressed;

    public System.Action<bool> OnButtonHover;
    public System.Action OnButtonClick;
    public System.Action<bool> OnButtonPress;

    private void Awake()
    {
        // _listenOnPause is read here and in OnDestroy, so it must keep the same value between the
        // two calls or the pause handler is not removed.
        if (_listenOnPause)
        {
            GameDelta.OnPaused += OnGamePaused;
        }
    }
    private void OnDestroy()
    {
        if (_listenOnPause)
        {
            GameDelta.OnPaused -= OnGamePaused;
        }
    }
    private void OnGamePaused(bool pause)
    {
        if(OnButtonPress != null)
        {
            if (pause) OnButtonPress(false);
            else OnButtonPress(_pressed);
        }
    }

    private void OnClick()
    {
        if (OnButtonClick != null)
        {
            OnButtonClick();
        }
    }
    private void OnPress(bool press)
    {
        // _pressed is recorded only when a press listener exists, so IsPressed stays unchanged on
        // a button nobody listens to.
        if (OnButtonPress != null)
        {
            _pressed = press;
            OnButtonPress(press);
        }
    }
    private void OnHover(bool hover)
    {
        if (OnButtonHover != null)
        {
            OnButtonHover(hover);
        }
    }
    private void OnDragOut()
    {
        if (_releaseOnDragOut && _pressed && OnButtonPress != null)
        {
            _pressed = false;
            OnButtonPress(false);
        }
    }
    private void OnDragOver()
    {
        if (_pressOnDragIn && !_pressed && OnButtonPress != null)
        {
            _pressed = true;
            OnButtonPress(true);
        }
    }

    public bool IsPressed { get { return _pressed; } }
}
