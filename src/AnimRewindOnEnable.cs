/*
 * Resets the object's default clip to its first-frame pose on enable and stops playback on
 * disable.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimRewindOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        gameObject.SampleAnimation(animation.clip, 0);
    } 

    void OnDisable()
    {
        animation.Stop();
    }
}
