/*
 * A singleton container that hands out instances from the object factory and keeps them under its
 * own transform.
 */
using UnityEngine;

public class UIGameObjectManager : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	#endregion

	#region Protected
	//Private
	static UIGameObjectManager _instance;
	Transform transform;
	#endregion
	#region Public
	//gets/sets
	public static UIGameObjectManager Instance {get {return _instance;}}
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	#endregion
	#region Protected
	void Awake ()
	{
		_instance = this;
		transform = base.transform;
	}
	#endregion
	#region Public

	public GameObject GetObject (GameObject obj)
	{
		var go = GameObjectFactory.GetObjectInstance(obj, false);

		//Place back in our container if needed
		if (transform != go.transform.parent)
		{
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			NGUITools.MarkParentAsChanged(go);
		}

		return go;
	}
	#endregion
	#endregion
}
