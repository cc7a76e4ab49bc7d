/*
 * Shakes the screen in response to one bullet event, chosen by _event. It broadcasts SHAKE_SCREEN
 * with this component's duration, speed and magnitude. Awake subscribes the matching handler on
 * the sibling Bullet, and OnDestroy removes that same handler.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletCameraShake : MonoBehaviour {
	public enum OnEvent {
		OnHit,
		OnSpawn,
		OnHitTarget,
		OnDispose
	}

	public OnEvent _event;

	private Bullet _b;
	public float _duration = 0.3f;
	public float _speed = 5.0f;
	public float _magnitude = 0.1f;

	void Awake() {
		// _event is read once here. If it changes later, OnDestroy removes a different handler
		// from the one that was added.
		switch (_event) {
			case BulletCameraShake.OnEvent.OnHit:
				GetComponent<Bullet>().OnBulletHit += OnBulletHit;
				break;
			case BulletCameraShake.OnEvent.OnSpawn:
				GetComponent<Bullet>().OnBulletSpawned += SendShake;
				break;
			case BulletCameraShake.OnEvent.OnHitTarget:
				GetComponent<Bullet>().OnBulletHitTarget += OnHitTarget;
				break;
			case BulletCameraShake.OnEvent.OnDispose:
				GetComponent<Bullet>().OnBulletDisposed += OnDispose;
				break;
			default:
				break;
		}
	}

	void OnDestroy() {
		switch (_event) {
			case BulletCameraShake.OnEvent.OnHit:
				GetComponent<Bullet>().OnBulletHit -= OnBulletHit;
				break;
			case BulletCameraShake.OnEvent.OnSpawn:
				GetComponent<Bullet>().OnBulletSpawned -= SendShake;
				break;
			case BulletCameraShake.OnEvent.OnHitTarget:
				GetComponent<Bullet>().OnBulletHitTarget -= OnHitTarget;
				break;
			case BulletCameraShake.OnEvent.OnDispose:
				GetComponent<Bullet>().OnBulletDisposed -= OnDispose;
				break;
			default:
				break;
		}
	}

	void OnDispose () {
		// A dispose only shakes for a bullet that is still visible, so off-screen disposals stay
		// silent.
		if (GetComponent<Bullet>().g_isVisible)
			SendShake();
	}

	void OnBulletHit(Vector3 pos) {
		SendShake();
	}

	void OnHitTarget(Hitable_Obj obj) {
		SendShake();
	}

	void SendShake() {
        // The three floats go out in the order duration, speed, magnitude, and listeners must read
        // them in that order.
        Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _duration, _speed, _magnitude);
	}
}
