/*
 * A singleton exposing the camera's horizontal world bounds. In Awake it stores the viewport edges
 * as offsets from the camera's x, so MinX and MaxX follow the camera as it moves. Start announces
 * the instance to listeners.
 */
using UnityEngine;
using System;

public class GameCamera: MonoBehaviour
{
	public static event Action<GameCamera> OnCameraInstanceStart = delegate { };
	private Camera _cam;
	private float _xMax;
	private float _xMin;
	private	Vector2 _borderMax;
	private	Vector2 _borderMin;
	private Transform transform;

	private static GameCamera _instance;
	public static GameCamera Instance
	{
		get{ return _instance;}
	}

	void Awake()
	{

		_cam= GetComponent<Camera>();
		transform=base.transform;
		_instance = this;
		
		// These borders are world points fixed at Awake, taken from Camera.main.
		_borderMin = Camera.main.ViewportToWorldPoint(Vector3.zero);
		_borderMax = Camera.main.ViewportToWorldPoint(Vector3.one);
		// With the camera at x 0 and edges at -8 and 8, the offsets are -8 and 8; after the camera
		// moves to 20, MinX is 12 and MaxX is 28.
		_xMin = _borderMin.x - transform.position.x;
		_xMax = _borderMax.x - transform.position.x;
	}

	void Start()
	{
		OnCameraInstanceStart(_instance);
	}

	public Camera MainCam
	{
		get{return _cam;}
	}

	public float PosX
	{
		get{return transform.position.x;}
	}

	public float MinX
	{
		get{return _xMin + transform.position.x;}
	}
	
	public float MaxX
	{
		get{return _xMax + transform.position.x;}
	}

	public float Width
	{
		// This is the right edge's x captured in Awake, not MaxX minus MinX; with the camera at 0
		// and edges at ±8 it is 8.
		get { return _borderMax.x; }
	}

	public Vector2 BorderMin
	{
		get{return _borderMin;}
	}

	public Vector2 BorderMax
	{
		get{return _borderMax;}
	}

	public Vector2 GetViewToWorldPos(Vector2 pos)
	{
		return _cam.ViewportToWorldPoint (pos);
	}
}
