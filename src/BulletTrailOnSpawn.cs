/*
 * Attaches a pooled trail to the bullet each time it spawns and starts that trail's decay when the
 * bullet is disposed. InitTrails pre-fills the pool with count trail instances.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletTrailOnSpawn : MonoBehaviour {

	[SerializeField]
	private TrailRendererMidevik _trailRenderer;
	private TrailRendererMidevik _trail;

	[SerializeField]
	private float _timeTrail = 0.2f;

	private Bullet _bullet;

	public void InitTrails(int count) {
		GameObjectFactory.InitPooledObjects(_trailRenderer.gameObject, count, false);
	}

	void Awake() {
		_bullet = GetComponent<Bullet>();
		_bullet.OnBulletSpawned += OnBulletSpawned;
		_bullet.OnBulletDisposed += OnBulletDestroyed;

		// Disabling the component does not stop its handlers, which still run through the bullet's
		// events.
		enabled = false;
	}

    void OnDestroy()
    {
		if(_bullet != null) {
			_bullet.OnBulletSpawned -= OnBulletSpawned;
			_bullet.OnBulletDisposed -= OnBulletDestroyed;
		}
    }

	void OnBulletSpawned() {
		_trail = GameObjectFactory.GetObjectInstance(_trailRenderer.gameObject, false).GetComponent<TrailRendererMidevik>();
		_trail.Launch(_bullet.transform, _bullet.g_bulletRadius, _timeTrail);
	}

	void OnBulletDestroyed() {
		// _trail is null before the first spawn, so a dispose before any spawn does nothing.
		if(_trail != null) {
			_trail.StartDecay();
		}
	}
}
