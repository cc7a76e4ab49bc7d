/*
 * Starts the default clip at a random point in its cycle each time the object is enabled; e.g. a
 * value of 0.5 begins halfway through.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationRandomStart : MonoBehaviour 
{
    AnimationState _animState;

    void Awake()
    {
        if (animation)
        {
            _animState = animation[animation.clip.name];
        }
    }

    void OnEnable()
    {
        if (_animState != null)
        {
            _animState.normalizedTime = Random.value;
        }
    }
}
