/*
 * Mirrors a Hitable_Obj's lifecycle on this object, deactivating it when the target is disposed
 * and reactivating it when the target is reset.
 */
using UnityEngine;

public class EnableWithHitableObj : MonoBehaviour {
	
	public Hitable_Obj _obj;
	
	void Awake() {
		_obj.OnObjectDisposed += OnObjDisposed;
		_obj.OnObjectReset += OnObjReset;
	}
	
	void OnDestroy() {
		_obj.OnObjectDisposed -= OnObjDisposed;
		_obj.OnObjectReset -= OnObjReset;
	}
	
	void OnObjReset() {
		gameObject.SetActive(true);
	}
	
	void OnObjDisposed() {
		gameObject.SetActive(false);
	}
}
