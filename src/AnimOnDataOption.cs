/*
 * Replays the scale tween from its start each time the chosen user data option changes; the
 * listener is added in Awake and removed on destroy.
 */
using UnityEngine;

public class AnimOnDataOption : MonoBehaviour 
{
    public TweenScale _tween;
    public DataOptions _option;

    void Awake()
    {
        UserData.AddOptionListener(_option, OnAnim);
    }

    void OnDestroy()
    {
        UserData.RemoveOptionListener(_option, OnAnim);
    }

    void OnAnim()
    {
        _tween.ResetToBeginning();
        _tween.PlayForward();
    }
}
