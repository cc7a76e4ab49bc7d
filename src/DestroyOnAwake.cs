/*
 * On Awake, destroys each non-null object in the list and then drops the array.
 */
using UnityEngine;

public class DestroyOnAwake : MonoBehaviour {

	[SerializeField]
	private GameObject[] _objects;
	
	void Awake() {
		for(int a = 0; a < _objects.Length; a++) {						
			if(_objects[a] != null) {
				Destroy(_objects[a]);
			}
		}
		_objects = null;
	}
}
