using UnityEngine;

[RequireComponent (typeof(Hitable_Obj))]
public class Hitable_ObjCheckVisible : MonoBehaviour
{
	public event System.Action OnFirstBecameVisible;

	private bool _hasAppearedOnce;

	private Hitable_Obj _obj;

	private float _initWidth;

	void Awake()
	{
		_obj = GetComponent<Hitable_Obj>();
		_obj.OnObjectReset+=OnObjReset;
	}

	void Start()
	{
		// Half the width is used as a margin, so an object counts as visible once its centre is
		// within that margin of the camera edges.
		_initWidth = _obj.ObjWidth*0.5f;
	}

	void OnDestroy()
	{
		_obj.OnObjectReset-=OnObjReset;
	}

	void OnObjReset()
	{
		// Width is measured again because the size may have changed.
		_initWidth = _obj.ObjWidth*0.5f;

		_hasAppearedOnce=false;
		enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_hasAppearedOnce == false)
		{
			if (CheckVisible())
			{
				_hasAppearedOnce = true;
				enabled = false;
				if (OnFirstBecameVisible!=null)
					OnFirstBecameVisible();
			}
		}
		else
		{
			enabled=false;
		}
	}

	//Has the object appeared/spawned at least once in the scene
	public bool HasAppearedOnce
	{
		get { return _hasAppearedOnce; }
	}

	//Is the object within the camera's horizontal bounds
	private bool CheckVisible()
	{
		float x = _obj.RigidBody.position.x;
		if (x > GameCamera.Instance.MinX - _initWidth && x < GameCamera.Instance.MaxX + _initWidth)
		{
			return true;
		}
		return false;
	}

	public bool IsVisible
	{
		// Always false before the first appearance, even when inside the camera.
		get { return HasAppearedOnce && CheckVisible(); }
	}
}
