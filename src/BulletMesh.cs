/*
 * Shows a pooled mesh for its bullet. Each spawn takes an instance scaled to the bullet radius,
 * LateUpdate keeps it on the bullet, and disposal hides it.
 */
using UnityEngine;

public class BulletMesh : MonoBehaviour {
	public GameObject _bulletMesh;
	
	private Transform _obj;
	private Bullet _bullet;
	private Vector3 _offset;
	void Awake() {
		_bullet = GetComponent<Bullet>();
		_bullet.OnBulletSpawned += OnBulletSpawned;
		_bullet.OnBulletDisposed += OnBulletDisposed;
	}
	
	void OnDestroy() {
		_bullet.OnBulletSpawned -= OnBulletSpawned;
		_bullet.OnBulletDisposed -= OnBulletDisposed;
	}
		
	void OnBulletSpawned() {
		_obj = GameObjectFactory.GetObjectInstance(_bulletMesh).GetComponent<Transform>();
		_obj.localScale = Vector3.one * _bullet.g_bulletRadius;
		// Shifts the mesh along positive z by the bullet radius.
		_offset = Vector3.forward * _bullet.g_bulletRadius;
	}
	
	void OnBulletDisposed() {
		_obj.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// LateUpdate runs after the bullet has moved this frame, so the mesh does not trail behind it.
	/// </summary>
	void LateUpdate() {
		_obj.position = _bullet.Position + _offset;
	}
}
