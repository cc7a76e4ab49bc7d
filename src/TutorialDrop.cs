/*
 * When the serialized drop is picked up, reports its tutorial step with zero extra delay through
 * the static OnTutorialStep event, which Tutorial_Game listens to.
 */
using UnityEngine;
using System;

public class TutorialDrop : MonoBehaviour
{
    [SerializeField]
    private Drop _drop;
    [SerializeField]
    private TutorialStep _step;

    public static event Action<TutorialStep, float> OnTutorialStep;

    private void Awake()
    {
        _drop.OnItemPickedUp += OnPickedUp;
    }

    private void OnDestroy()
    {
        _drop.OnItemPickedUp -= OnPickedUp;
    }

    private void OnPickedUp(PlayerBehaviour obj)
    {
        if (OnTutorialStep != null)
        {
            OnTutorialStep(_step, 0);
        }
    }
}
