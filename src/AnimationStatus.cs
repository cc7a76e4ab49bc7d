/*
 * Stops the object's animation while a Frozen status is active and restarts it when that status
 * completes or the object is disposed. It subscribes to the Hitable_Obj status and dispose events
 * in Awake and removes them in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class AnimationStatus : MonoBehaviour
{
    private void Awake()
    {
        Hitable_Obj hitable = GetComponent<Hitable_Obj>();
        hitable.Status.OnStatusActivated += OnStatusActivated;
        hitable.Status.OnStatusComplete += OnStatusComplete;
        hitable.OnObjectDisposed += OnObjectDisposed;
    }

    private void OnDestroy()
    {
        Hitable_Obj hitable = GetComponent<Hitable_Obj>();
        hitable.Status.OnStatusActivated -= OnStatusActivated;
        hitable.Status.OnStatusComplete -= OnStatusComplete;
        hitable.OnObjectDisposed -= OnObjectDisposed;
    }

    private void OnStatusActivated(StatusAffector status)
    {
        if(status.StatusEffect == StatusEffect.Frozen)
        {
            PlayAnimation(false);
        }
    }

    private void OnStatusComplete(StatusAffector status, bool complete)
    {
        // Only a Frozen status that reports completion resumes play; other statuses, and Frozen
        // endings without completion, leave the animation stopped.
        if(status.StatusEffect == StatusEffect.Frozen && complete)
        {
            PlayAnimation(true);
        }
    }

    private void OnObjectDisposed()
    {
        PlayAnimation(true);
    }

    private void PlayAnimation(bool status)
    {
        // Objects without an Animation component are ignored.
        if(animation)
        {
            if(status)
            {
                animation.Play();
            }
            else
            {
                animation.Stop();
            }
        }
    }
}
