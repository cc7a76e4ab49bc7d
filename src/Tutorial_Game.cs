/*
 * Tracks the current tutorial step. Step events from TutorialDrop, Tutorial_Shoot and
 * TutorialStepOnUnpause set the step, save it as the Tutorial option and start a 2.33 s timer.
 * When the timer ends, Tut_Pause_3 loads Tutorial_2, Complete loads the menu, and every step is
 * announced through TutorialStepChanged for the pop-ups. Start reports the serialized starting
 * step.
 */
using UnityEngine;
using System;

public class Tutorial_Game : MonoBehaviour 
{
    public const float STEP_DELAY = 2.33f;

    private TimeDelayPlayer _td;

    [SerializeField]
    private TutorialStep _step = TutorialStep.Start_1;

    public static event Action<TutorialStep> TutorialStepChanged;

    private void Awake()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnTutorialStep, gameObject);
        TutorialDrop.OnTutorialStep += OnTutorialStep;
        Tutorial_Shoot.OnTutorialStep += OnTutorialStep;
        TutorialStepOnUnpause.OnTutorialStep += OnTutorialStep;
    }

    private void OnDestroy()
    {
        TutorialDrop.OnTutorialStep -= OnTutorialStep;
        Tutorial_Shoot.OnTutorialStep -= OnTutorialStep;
        TutorialStepOnUnpause.OnTutorialStep -= OnTutorialStep;
    }

    private void Start()
    {
        OnTutorialStep(_step, 0);
    }

    private void OnTutorialStep(TutorialStep step, float extraDelay)
    {
        _step = step;
        _td.StartDelay(STEP_DELAY);
        // Saved as soon as the step arrives, before the delayed announcement.
        UserData.Instance.OptionSet(DataOptions.Tutorial, (int)_step, false);
    }

    /// <summary>
    /// Timer callback; runs STEP_DELAY seconds after a step is set.
    /// </summary>
    private void OnTutorialStep()
    {
        switch (_step)
        {
            case TutorialStep.Tut_Pause_3:
                Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, Levels.Tutorial_2);
                break;
            case TutorialStep.Complete:
                Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, Levels.Menu);
                break;
            default:
                break;
        }

        if (TutorialStepChanged != null)
        {
            TutorialStepChanged(_step);
        }
    }
}
