/*
 * Shows pooled floating-text prefabs, one per PopTextType, at a world position. Awake registers
 * the singleton, prewarms each prefab's pool and fills a lookup array indexed by the type's
 * integer value. PopText takes an instance from GameObjectFactory, parents it under the manager
 * and moves it into this manager's camera space before showing the message.
 */
using System;
using UnityEngine;

public class PopTextMgr : MonoBehaviour
{
    public static readonly int POPTEXT_TYPE_AMOUNT = Enum.GetNames(typeof(PopTextType)).Length;
    public Camera _cam;
    public PopStats[] _popStats;
    private TextPopNewBS[] _textPopsOrdered;
    private static PopTextMgr _instance;

    public static PopTextMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = base.GetComponent<PopTextMgr>();
        // Sized to the enum's name count, so each type's integer value must be below it. A later
        // entry with the same type overwrites an earlier one, and a type must have a prefab before
        // PopText is called for it.
        this._textPopsOrdered = new TextPopNewBS[POPTEXT_TYPE_AMOUNT];
        for (int i = 0; i < this._popStats.Length; i++)
        {
            if (this._popStats[i].TextPop != null)
            {
                GameObjectFactory.InitPooledObjects(_popStats[i].TextPop.gameObject, this._popStats[i].InitCount);
            }
            this._textPopsOrdered[(int) this._popStats[i].PopType] = this._popStats[i].TextPop;
        }
    }

    public void PopText(string msg, Vector3 pos, PopTextType type)
    {
        TextPopNewBS popup = this._textPopsOrdered[(int) type];
        this.GetAvailablePopTxt(popup, pos).PopMessage(msg);
    }

    private TextPopNewBS GetAvailablePopTxt(TextPopNewBS popUp, Vector2 pos)
    {
        TextPopNewBS popTextPre = GameObjectFactory.GetObjectInstance(popUp.gameObject, true).GetComponent<TextPopNewBS>();
        // Reparenting and the scale reset happen only the first time an instance lands under the
        // manager; reused instances skip both.
        if (popTextPre.transform.parent != base.transform)
        {
            popTextPre.transform.parent = base.transform;
            popTextPre.transform.localScale = Vector3.one;
            NGUITools.MarkParentAsChanged(popTextPre.gameObject);
        }

        // Projects the position to the screen with the main camera, then back into world space
        // with _cam. The Vector2 conversions drop z, so the result lies at z = 0.
        popTextPre.transform.position = (Vector2) _cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint((Vector3) pos));
        return popTextPre;
    }

    [Serializable]
    public class PopStats
    {
        [SerializeField]
        private TextPopNewBS _textPop;
        [SerializeField]
        private PopTextType _type;
        [SerializeField]
        private int _initCount = 2;
        public PopTextType PopType
        {
            get
            {
                return this._type;
            }
        }
        public TextPopNewBS TextPop
        {
            get
            {
                return this._textPop;
            }
            set
            {
                this._textPop = value;
            }
        }
        public int InitCount
        {
            get
            {
                return this._initCount;
            }
        }
    }


}
