/*
 * Turns a slider value into an aim position for the player. The slider sweeps a tent-shaped path
 * from the far left, through its highest point at the center, to the far right, scaled by the
 * camera borders. Init binds a player controller, raises PlayerInit, hooks the slider drag and
 * shoot button events and sets the slider to 1. While the slider is held, Update recomputes the
 * position each frame. The ControlShootRelative option decides whether the offset follows the
 * player or is clamped to the camera borders.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Button))]
public class ShootSlider : MonoBehaviour 
{
    public UISlider _slider;
    public Button _shootButton;
    public float _heightAdjust;

    public event Action<PlayerController> PlayerInit;
    public event Action<bool> SliderEnabled;

    private PlayerController _playerController;
    private Vector2 _initPos;

    private bool _useRelative;

    void Awake()
    {
        UserData.AddOptionListener(DataOptions.ControlShootRelative, OnShootControlUpdate);
        enabled = false;
    }

    void OnDestroy()
    {
        UserData.RemoveOptionListener(DataOptions.ControlShootRelative, OnShootControlUpdate);
        // The handlers are added only in Init, which also sets the controller, so this check
        // matches them.
        if (_playerController != null)
        {
            _slider.OnDragStart -= OnButtonPress;
            _shootButton.OnButtonPress -= OnShootBtnPress;
        }
    }

    void Update()
    {
        UpdatePos();
    }

    public void Init(PlayerController pc)
    {
        _playerController = pc;

        if (PlayerInit != null)
        {
            PlayerInit(_playerController);
        }

        // The base position is fixed at Init; later player movement counts only in relative mode.
        _initPos = _playerController.Position + Vector3.up * _heightAdjust;
        OnShootControlUpdate();
        _slider.OnDragStart += OnButtonPress;
        _shootButton.OnButtonPress += OnShootBtnPress;
        UpdateSlider(1f);
    }

    void OnShootControlUpdate()
    {
        _useRelative = (UserData.Instance.GetOptionValue(DataOptions.ControlShootRelative) == 1);
    }

    private void OnButtonPress(bool press)
    {
        if (press)
        {
            UpdatePos();
        }
        // Per-frame updates run only while the slider is held.
        enabled = press;

        if (SliderEnabled != null)
        {
            SliderEnabled(press);
        }
    }

    private void OnShootBtnPress(bool press)
    {
        if (press)
        {
            _playerController.ShootPress(true);
        }
        else
        {
            _playerController.ShootPress(false);
        }
    }

    private void UpdatePos()
    {
        // Example: value 0.75 gives xNorm 0.25, so x equals borderMax.x and y equals borderMax.y.
        // Value 0.5 gives x 0 and y twice borderMax.y; values 0 and 1 give y 0.
        float xNorm = _slider.value - 0.5f;

        Vector2 borderMax = GameCamera.Instance.BorderMax;
        Vector2 pos = new Vector2(xNorm * 2f * borderMax.x, (1f - Mathf.Abs(xNorm / 0.5f)) * borderMax.y) * 2f;

        // Relative mode adds the player's position and skips clamping. Otherwise the offset is
        // clamped to the camera borders before the fixed base is added.
        if (_useRelative)
        {
            pos += (Vector2)_playerController.Position;
        }
        else
        {
            Vector2 borderMin = GameCamera.Instance.BorderMin;
            if (pos.x > borderMax.x)
            {
                pos.x = borderMax.x;
            }
            else if (pos.x < borderMin.x)
            {
                pos.x = borderMin.x;
            }

            if (pos.y > borderMax.y)
            {
                pos.y = borderMax.y;
            }
            else if (pos.y < borderMin.y)
            {
                pos.y = borderMin.y;
            }
        }

        _playerController.CursorPos = _initPos + pos;
    }

    public void UpdateSlider(float pos)
    {
        _slider.value = pos;
        UpdatePos();
    }


    public float SliderValue{get{return _slider.value;}}
}
