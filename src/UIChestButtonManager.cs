/*
 * A singleton that places buttons on its own UI layer. It takes an instance from the object
 * factory, parents it here, resets its scale and moves it to where a world position appears on
 * screen.
 */
using UnityEngine;

public class UIChestButtonManager : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	#endregion

	#region Protected
	//Inspector
	public Camera _cam;
	static UIChestButtonManager _instance;
	#endregion
	#region Public
	//gets/sets
	public static UIChestButtonManager Instance {get {return _instance;}}
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	#endregion
	#region Protected

	void Awake()
	{
		_instance = this;
	}
	#endregion
	#region Public

	public GameObject PlaceButton(GameObject btn, Vector3 pos)
	{
		var go = GameObjectFactory.GetObjectInstance(btn, false);
		go.layer = this.gameObject.layer;
		go.transform.parent = this.transform;
		go.transform.localScale = Vector3.one;
		// The point goes from world to screen through the main camera, then from screen to world
		// through the UI camera, and the Vector2 cast zeroes z.
		go.transform.position = (Vector2)_cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
		NGUITools.MarkParentAsChanged(go);

		return go;
	}

	public void PositionButton(Transform btn, Vector3 pos)
	{
		btn.position = (Vector2)_cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
	}
	#endregion
	#endregion
}
