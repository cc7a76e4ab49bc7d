/*
 * Freezes the clip while the game is paused by setting its speed to zero, then restores the
 * remembered speed on unpause or on re-enable.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationPause : MonoBehaviour
{
    private AnimationState _state;
    private float _pauseSpeed;
    private float _initSpeed;

    private void Awake()
    {
        _state = animation[animation.clip.name];
        // Holds the speed to restore; it starts as the clip's authored speed.
        _pauseSpeed = _state.speed;
    }

    private void OnEnable()
    {
        GameDelta.OnPaused += OnGamePaused;
        _state.speed = _pauseSpeed;
    }

    private void OnDisable()
    {
        GameDelta.OnPaused -= OnGamePaused;
    }

    private void OnGamePaused(bool pause)
    {
        if(pause)
        {
            _pauseSpeed = _state.speed;
            _state.speed = 0f;
        }
        else
        {
            _state.speed = _pauseSpeed;
        }
    }
}
