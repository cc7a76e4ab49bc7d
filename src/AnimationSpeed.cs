/*
 * Sets the default clip's playback speed once, on Awake, from the inspector value.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationSpeed : MonoBehaviour 
{
    public float _speed = 1f;

    void Awake()
    {
        if (animation)
        {
            animation[animation.clip.name].speed = _speed;
        }
    }
}
