/*
 * Keeps a two-point LineRenderer stretched between two transforms, each shifted by _offset.
 * SetTransforms picks the ends and chooses whether Update refreshes them every frame. Without
 * per-frame updates, UpdatePositions can be called by hand.
 */
using UnityEngine;


[RequireComponent(typeof(LineRenderer))]
public class LineRendererTransform : MonoBehaviour
{
    public Vector3 _offset;
    Transform _start;
    Transform _end;

    LineRenderer _lr;

    void Awake()
	{
        Debug.Log("Line Renderer");
        _lr = GetComponent<LineRenderer>();
		// It stays disabled until SetTransforms is called with update set to true.
		enabled = false;
    }

    void OnDestroy()
	{
	}	

    void OnShow(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetTransforms( Transform start, Transform target, bool update )
    {
        _start = start;
        _end = target;
        enabled = update;
    }    

    /// <summary>
    /// Both transforms must already be set by SetTransforms.
    /// </summary>
    public void UpdatePositions()
    {
        _lr.SetPosition(0, _start.position + _offset);
        _lr.SetPosition(1, _end.position + _offset);
    }

    void Update()
    {
      UpdatePositions();
    }
}
