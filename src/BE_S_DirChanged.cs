/*
 * Counts an exit step when the object's facing direction changes to the configured way. OnInit
 * decides once, from the serialized choice, whether to listen for X or Y direction changes.
 * Enabling subscribes the matching handler and disabling removes it.
 */
using UnityEngine;

public class BE_S_DirChanged : HitableBehaviour_Exit
{
    [SerializeField]
    private DirChanged _dir;

    private bool _xChange;

    protected override void OnInit()
    {
        base.OnInit();

        // Any value other than the three X choices, including all Y choices, selects the Y event.
        if (_dir == DirChanged.XLeft || _dir == DirChanged.XRight || _dir == DirChanged.XBoth)
            _xChange = true;
        else
            _xChange = false;
    }
    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {
            if (_xChange)
                Obj.OnObjectDirXChange += OnDirXChange;
            else
                Obj.OnObjectDirYChange += OnDirYChange;
        }
        else
        {
            if (_xChange)
                Obj.OnObjectDirXChange -= OnDirXChange;
            else
                Obj.OnObjectDirYChange -= OnDirYChange;
        }
    }

    private void OnDirXChange(int dir)
    {
        switch (_dir)
        {
            // Left counts on -1 and right counts on 1. XBoth reaches the default and counts every
            // X change.
            case DirChanged.XLeft:
                if (dir == -1)
                    IncreaseCount();
                break;
            case DirChanged.XRight:
                if (dir == 1)
                    IncreaseCount();
                break;
            default:
                IncreaseCount();
                break;
        }
    }
    private void OnDirYChange(int dir)
    {
        switch (_dir)
        {
            // Up counts on 1 and down counts on -1. YBoth reaches the default and counts every Y
            // change.
            case DirChanged.YUp:
                if (dir == 1)
                    IncreaseCount(); break;
            case DirChanged.YDown:
                if (dir == -1)
                    IncreaseCount(); break;
            default:
                IncreaseCount(); break;
        }
    }

    private enum DirChanged
    {
        YDown,
        YUp,
        XLeft,
        XRight,
        YBoth,
        XBoth,
    }
}
