/*
 * On unpause, if saved tutorial progress has reached _reqStep, raises the static OnTutorialStep
 * with _nextStep; Tutorial_Game listens.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Button))]
public class TutorialStepOnUnpause : MonoBehaviour 
{
    public TutorialStep _reqStep;
    public TutorialStep _nextStep;

    public static event Action<TutorialStep, float> OnTutorialStep;

    /// <summary>
    /// Pause events that arrive before Start are ignored.
    /// </summary>
    private bool _isStarted;

    private void Awake()
    {
        GameDelta.OnPaused += OnPausedGame;
    }

    private void OnDestroy()
    {
        GameDelta.OnPaused -= OnPausedGame;
    }

    private void Start()
    {
        _isStarted = true;
    }

    private void OnPausedGame(bool press)
    {
        if (_isStarted && !press)
        {
            // Compares the stored int to the enum's int value, so step order follows the enum
            // values.
            if (UserData.Instance.GetOptionValue(DataOptions.Tutorial) >= (int)_reqStep)
            {
                if (OnTutorialStep != null)
                {
                    OnTutorialStep(_nextStep, 0);
                }
            }
        }
    }

}
