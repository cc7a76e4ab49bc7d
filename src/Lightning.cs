/*
 * Draws a lightning bolt between two points using pooled Vectrosity lines. ShowLightning builds
 * the bolt by repeated midpoint displacement with random side branches, then draws every segment
 * at a width tied to the screen width. A timer steps the bolt through appearing, showing and
 * fading, while Update sets each segment's opacity. After fading, the object deactivates itself,
 * and OnDisable returns its lines to a static pool that all Lightning instances share.
 */
using UnityEngine;

using Vectrosity;

public class Lightning : MonoBehaviour
{
    public static readonly Color32 COL_WHITE = new Color(1, 1, 1, 1);
    public static readonly Color32 COL_CLEAR = new Color(1, 1, 1, 0);

    enum LightningState { Appearing, Showing, Fading }
    private const int INIT_LIGHTNINGLINES = 100;
    public const string LINE_NAME = "Light_L";
    private const int NUM_GENERATIONS = 4;
    [SerializeField] float _width = .005f;
    [SerializeField] float _alphaPercent = .75f;
    [SerializeField] float _branchOffset = 10;
    [SerializeField] float _maximumOffset = 1.5f;
    [SerializeField] float _appearTime = .1f;
    [SerializeField] float _showTime = .4f;
    [SerializeField] float _fadeTime = .4f;
    [SerializeField] Material _mat;

    BetterList<Vector3> _linePositions;
    BetterList<LightningLine> _lines;
    BetterList<LightningLine> _tempLines;

    /// <summary>
    /// The pool is static, so every Lightning instance shares it; a pooled line keeps the material
    /// of the instance that created it.
    /// </summary>
    static BetterList<LightningLine> _inactiveLines = new BetterList<LightningLine>();

    TimeDelayPlayer _td;
    LightningState _state;

    void Awake()
    {
        // The first Awake that finds the pool empty fills it with INIT_LIGHTNINGLINES lines.
        if (_inactiveLines.size == 0)
        {
            for (int i = 0; i < INIT_LIGHTNINGLINES; i++)
            {
                _inactiveLines.Add(NewLightningLine());
            }
        }

        _lines = new BetterList<LightningLine>();
        _tempLines = new BetterList<LightningLine>();
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
    }

    void OnDisable()
    {
        // Lines are not returned to the pool while the application is quitting.
        if (!UserData.IsQuitting)
        {
            Clear();
        }
    }

    void Update()
    {
        float percent;
        switch (_state)
        {
            case LightningState.Appearing:
                // Appearing eases opacity from 0 up to 1, Showing holds it at 1, and Fading eases
                // it from 1 back down to 0.
                percent = EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut);
                break;
            case LightningState.Showing:
                percent = 1f;
                break;
            case LightningState.Fading:
                percent = 1f - EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseIn);
                break;
            default:
                percent = 0f;
                break;
        }

        // Each line scales this shared percent by its own alpha, so branches stay fainter than the
        // main bolt.
        for (int i = 0; i < _lines.size; i++)
        {
            _lines[i].Fade(percent);
        }
    }

    public void ShowLightning(Vector3 startpt, Vector3 endpt)
    {
        _state = LightningState.Appearing;

        Clear();

        float randomOffset = _maximumOffset;
        AddLine(startpt, endpt, 1);

        // Each generation replaces every segment with two halves and, sometimes, a branch, so the
        // segment count grows from 1 to between 16 and 81 after four generations.
        for (int i = 0; i < NUM_GENERATIONS; i++)
        {
            for (int j = 0; j < _lines.size; j++)
            {
                // The snapshot is needed because _lines changes inside the next loop.
                _tempLines.Add(_lines[j]);
            }

            for (int j = 0; j < _tempLines.size; j++)
            {
                startpt = _tempLines[j].StartPoint;
                endpt = _tempLines[j].EndPoint;
                // New segments are appended at the end, so the head of _lines is always the old
                // segment at position j; it goes back to the pool.
                _inactiveLines.Add(_lines[0]);
                _lines.RemoveAt(0);

                Vector3 offsetPoint = (startpt + endpt) / 2;
                Vector3 vectorDir = endpt - startpt;
                // The midpoint is pushed sideways along the XY perpendicular; for example, a
                // direction of (3,4) gives the unit offset (-0.8,0.6), and z is ignored.
                offsetPoint += new Vector3(-vectorDir.y, vectorDir.x) / Mathf.Sqrt(vectorDir.x * vectorDir.x + vectorDir.y * vectorDir.y)
                    * Random.Range(-randomOffset, randomOffset);

                float curAlpha = _tempLines[j].Alpha;

                AddLine(startpt, offsetPoint, curAlpha);
                AddLine(offsetPoint, endpt, curAlpha);

                // About two segments in three get a branch.
                if (Random.value > .33f)
                {
                    Vector3 randomOffsetV3 = new Vector3(Random.Range(-_branchOffset, _branchOffset), 0, 0);
                    // The branch is 0.7 times the first half, turned about the X axis by up to
                    // ±_branchOffset degrees, and its alpha is reduced by _alphaPercent, so a
                    // branch of a branch is fainter again.
                    Vector3 offsetBranchPt = Quaternion.Euler(randomOffsetV3) * (offsetPoint - startpt) * .7f;
                    Vector3 endBranchPt = offsetBranchPt + offsetPoint;
                    AddLine(offsetPoint, endBranchPt, curAlpha * _alphaPercent);
                }
            }
            _tempLines.Clear();
            // The sideways range halves each generation: 1.5, then 0.75, 0.375 and 0.1875.
            randomOffset /= 2f;
        }
        // For example, a width of 0.005 on a screen 1920 pixels wide gives 9.6.
        float width = _width * Screen.width;

        for (int j = 0; j < _lines.size; j++)
        {
            _lines[j].Draw(width);
        }

        _td.StartDelay(_appearTime);
    }

    void AddLine(Vector3 startPos, Vector3 endPos, float alpha)
    {
        LightningLine l = GetLightningLine();
        l.Alpha = alpha;
        l.SetPos(startPos, endPos);
        _lines.Add(l);
    }

    /// <summary>
    /// The state goes from Appearing (_appearTime) to Showing (_showTime) to Fading (_fadeTime),
    /// and after that the object deactivates.
    /// </summary>
    void TDComplete()
    {
        switch (_state)
        {
            case LightningState.Appearing:
                _state = LightningState.Showing;
                _td.StartDelay(_showTime);
                break;
            case LightningState.Showing:
                _state = LightningState.Fading;
                _td.StartDelay(_fadeTime);
                break;
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    void Clear()
    {
        for (int i = 0; i < _lines.size; i++)
        {
            _inactiveLines.Add(_lines[i]);
            _lines[i].DeactivateLine();
        }
        _lines.Clear();
    }

    /// <summary>
    /// Takes a line from the end of the shared pool, or makes a new one when the pool is empty.
    /// </summary>
    LightningLine GetLightningLine()
    {
        if (_inactiveLines.size > 0)
        {
            return _inactiveLines.Pop();
        }
        else
        {
            return NewLightningLine();
        }
    }

    LightningLine NewLightningLine()
    {
        LightningLine lightng = new LightningLine(_mat);
        return lightng;
    }
}
