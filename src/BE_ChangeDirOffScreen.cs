/*
 * Reverses the object's horizontal direction when it passes a screen edge. This is checked every
 * LateUpdate against exit bounds built from the camera edges and the object's width. With
 * _waitForDir set, a crossing only arms a pending flip, which is applied when the object's
 * vertical direction next changes to the chosen value. ScreenExit is raised for each crossing
 * found by the per-frame check.
 */
using UnityEngine;

public class BE_ChangeDirOffScreen : HitableBehaviour
{
    public DirChangeWait _waitForDir;
    public bool _updateWithSizeChange;
    public bool _offsetWidth = true;

    private bool _changeDirBounce;
    
    private float _exitMax;
    private float _exitMin;

    public event System.Action ScreenExit;

    private void LateUpdate()
    {
        CheckOffScreen();
    }

    protected override void OnInit()
    {
        _changeDirBounce = false;
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            if (_updateWithSizeChange)
            {
                Obj.OnSizeChange += OnObjSizeChange;
            }
            if(_waitForDir != DirChangeWait.None)
            {
                Obj.OnObjectDirYChange += OnObjectDirYChange;
                _changeDirBounce = false;
            }

            // Bounds are computed immediately on enable, not only on size changes.
            OnObjSizeChange();
        }
        else
        {
            if (_updateWithSizeChange)
            {
                Obj.OnSizeChange -= OnObjSizeChange;
            }
            // Unsubscribed whether or not _waitForDir caused a subscription.
            Obj.OnObjectDirYChange -= OnObjectDirYChange;
        }
    }

    /// <summary>
    /// Recomputes the exit bounds. Golden objects must travel half a width beyond each edge, others
    /// turn half a width before it; e.g. MaxX 10 and width 2 gives 11 or 9. With _offsetWidth off,
    /// the bounds are the camera edges themselves.
    /// </summary>
    private void OnObjSizeChange()
    {
        float objPos = Obj.TransformContainer.position.x;
        int objDir = Obj.DirX;
        float objWidth = Obj.ObjWidth / 2f;

        _exitMax = GameCamera.Instance.MaxX;
        _exitMin = GameCamera.Instance.MinX;

        if (_offsetWidth)
        {
            if (Obj.IsGolden)
            {
                _exitMax += objWidth;
                _exitMin -= objWidth;
            }
            else
            {
                _exitMax -= objWidth;
                _exitMin += objWidth;
            }
        }

        // An object already half a width past the edge it is heading toward is turned at once.
        if (objDir > 0 && objPos > GameCamera.Instance.MaxX + objWidth ||
            objDir < 0 && objPos < GameCamera.Instance.MinX - objWidth)
        {
            ChangeDir(-objDir);
        }
    }

    private void CheckOffScreen()
    {
        // While a flip is pending, no further crossings are counted or reported.
        if (!_changeDirBounce)
        {
            float objPos = Obj.TransformContainer.position.x;
            int objDir = Obj.DirX;
            if(objDir > 0 && objPos > _exitMax || 
                objDir < 0 && objPos < _exitMin)
            {
                ChangeDir(-objDir);
                if(ScreenExit != null)
                {
                    ScreenExit.Invoke();
                }
            }
        }
    }

    private void OnObjectDirYChange(int dirY)
    {
        // The enum values 1 and -1 match DirY, so Up waits for an upward change and Down for a
        // downward one.
        if(_changeDirBounce && dirY == (int)_waitForDir)
        {
            Obj.DirX = -Obj.DirX;
            _changeDirBounce = false;
        }
    }

    private void ChangeDir(int dir)
    {
        if(_waitForDir == DirChangeWait.None)
        {
            Obj.DirX = dir;
        }
        else
        {
            _changeDirBounce = true;
        }
    }

    public enum DirChangeWait
    {
        None,
        Up = 1,
        Down = -1
    }
}
