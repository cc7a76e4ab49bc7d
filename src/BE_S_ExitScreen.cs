/*
 * Counts an exit step each time the required off-screen movement component raises its screen-exit
 * event. The subscription is made once at init rather than per enable, and it is removed on
 * destroy.
 */
using UnityEngine;

[RequireComponent(typeof(BE_ChangeDirOffScreen))]
public class BE_S_ExitScreen : HitableBehaviour_Exit
{

    private BE_ChangeDirOffScreen _movement;

    protected override void OnBehaviourDestroy()
    {
        base.OnBehaviourDestroy();
        // The null check covers destruction before OnInit has fetched the component.
        if (_movement != null)
            _movement.ScreenExit -= OnScreenExit;
    }
    protected override void OnInit()
    {
        base.OnInit();

        _movement = GetComponent<BE_ChangeDirOffScreen>();
        _movement.ScreenExit += OnScreenExit;
    }
    private void OnScreenExit()
    {
        IncreaseCount();
    }

}
