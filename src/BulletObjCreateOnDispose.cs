/*
 * When its bullet is disposed, takes a pooled instance of _object and places it at the bullet.
 * This is skipped if the bullet is off screen and _createIfNotVisible is false.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletObjCreateOnDispose : MonoBehaviour {
	public GameObject _object;
	public bool _createIfNotVisible;
	
	private Bullet _mainBullet;

	private void Awake () {
		_mainBullet = GetComponent<Bullet>();
		_mainBullet.OnBulletDisposed += CreateObject;
	}

	private void OnDestroy () {
		_mainBullet.OnBulletDisposed -= CreateObject;
	}
	
	void CreateObject() {
		if (_mainBullet.g_isVisible || _createIfNotVisible) {
			GameObject obj = GameObjectFactory.GetObjectInstance(_object.gameObject);
			obj.transform.position = transform.position;
		}	
	}
}
