/*
 * Draws a tapered Vectrosity line behind a target transform in phases driven by one timer. After
 * Launch the head follows the target while the tail stays at the launch point. When the timer
 * fires, the length covered is fixed and the tail trails that far behind the head. StartDecay
 * freezes the head and draws the tail onto it over the same time, then hides the line and turns
 * the object off.
 */
using UnityEngine;
using Vectrosity;

public class TrailRendererMidevik : MonoBehaviour 
{
	private enum TrailState
	{
		Start,
		Fly,
		Decay,
	}

    private const float HEAD_WIDTH = .045f;

    [SerializeField]
    private int _numSegments = 3;
    [SerializeField]
    private float _time = .2f;
	[SerializeField]
	private Material _mat;
	[SerializeField]
	private Color32 _startCol;
	[SerializeField]
	private Color32 _finishCol;
	[SerializeField]
	private bool _clearStart;

	private TimeDelayPlayer _td;
	private Transform _target;
    private VectorLine _vLine;
	private TrailState _state;
	private Vector3 _tailPos;
	private Vector3 _headPos;
    private Vector3 _savedTailPos;
	private float _length;
	private float[] _widths;
    private float _trailTime;

    private void Awake()
    {
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TimerComplete, TimerManager.TimerManagerGO);
		_state = TrailState.Start;
		_widths = new float[_numSegments - 1];
        _vLine = new VectorLine(transform.name, new Vector3[_numSegments], _mat, 2f, LineType.Continuous);
        _vLine.smoothWidth = true;
        _vLine.smoothColor = true;
		Color32[] cols = new Color32[_numSegments - 1];
        for (int i = 0; i < _numSegments - 1; i++)
        {
			// Colors run from _finishCol on the tail segment to _startCol on the head segment, so
			// 3 points give two segments with exactly those two colors.
			cols[i] = Color32.Lerp(_finishCol, _startCol, (float)i / (_numSegments - 2));
        }

		if (_clearStart)
		{
			cols[_numSegments - 2] = new Color32(_startCol.r, _startCol.g, _startCol.b, 0);
            // The head segment becomes fully clear and the segment behind it gets alpha 255 /
            // _numSegments, which is 85 for 3 points.
            cols[_numSegments - 3] = new Color32(_startCol.r, _startCol.g, _startCol.b, (byte)(255f / _numSegments));
		}

        _vLine.SetColors(cols);
		enabled = false;		
    }

	private void OnDestroy()
	{
        VectorLine.Destroy(ref _vLine);
    }

    private void LateUpdate()
    {
		switch (_state)
        {
            case TrailState.Start:
				_headPos = _target.position;
                //tail lags behind
                break;
		    case TrailState.Fly:
				_headPos = _target.position;
				// Re-places the tail _length behind the new head, along the line from the old tail
				// to the new head.
				_tailPos = _headPos - (_headPos - _tailPos).normalized * _length;
                break;
		    case TrailState.Decay:
                // The head is no longer updated here, so the tail closes onto where the head stood
                // when decay began.
                _tailPos = Vector3.Lerp(_savedTailPos, _headPos, _td.g_percentComplete);
                break;
        }
		for (int i = 0; i < _numSegments; i++)
        {
            // With 3 points they sit at 0, 0.5 and 1 of the way from tail to head.
            _vLine.points3[i] = Vector3.Lerp(_tailPos, _headPos, (float)i / (_numSegments - 1));
        }

        _vLine.Draw3D();
    }

	private void TimerComplete()
    {
		switch (_state)
        {
		    case TrailState.Start:
				_state = TrailState.Fly;
				// The fixed length is the distance the target moved during the start phase.
				_length = (_headPos - _tailPos).magnitude;
                break;
			case TrailState.Decay:
				_vLine.active = false;
                gameObject.SetActive(false);
                break;
        }
    }

    public void Launch(Transform target, float radius)
    {
        Launch(target, radius, _time);
    }

    public void Launch(Transform target, float radius, float trailTime)
    {
        _trailTime = trailTime;
        _state = TrailState.Start;
        _td.StartDelay(_trailTime);
        _tailPos = target.position;
        _headPos = _tailPos;
        _target = target;

        float width = HEAD_WIDTH * radius * Screen.width;
        for (int i = 0; i < _numSegments - 1; i++)
        {
            // Widths taper from 0 at the tail to full width at the head: radius 1 on a 1000 pixel
            // wide screen gives 45, so 3 points give widths 0 and 45.
            _widths[i] = width * i / (_numSegments - 2);
        }
        for (int i = 0; i < _numSegments; i++)
        {
            _vLine.points3[i] = _tailPos;
        }

        _vLine.SetWidths(_widths);
        _vLine.active = true;
        _vLine.Draw3D();
        enabled = true;
    }

    public void StartDecay()
    {
        _savedTailPos = _tailPos;
        _state = TrailState.Decay;
        _td.StartDelay(_trailTime);
    }
}
