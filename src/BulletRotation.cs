/*
 * Turns a bullet's transform each frame by the chosen mode: facing along the bullet's velocity, or
 * spinning at a fixed Euler rate scaled by the player delta time.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletRotation : MonoBehaviour {

	public enum RotationType { AlignForward, Random, ConstantForce }

	public RotationType _rotationType;

	public Vector3 _constantForce;

	public float _randomForce = 20f;

	private Vector3 _force;

	private Bullet _bullet;

	/// <summary>
	/// Caches the transform, hiding the inherited property, so Update does not fetch it each frame.
	/// </summary>
	private Transform transform;

	void Awake() {
		transform = base.transform;
		_bullet = GetComponent<Bullet>();
	}

	void Update() {
		switch(_rotationType) {
		case RotationType.AlignForward:
			transform.rotation = Quaternion.LookRotation(_bullet.g_velocity);
			break;
		case RotationType.ConstantForce:
			// Multiplying onto the current rotation makes the spin accumulate; _constantForce is
			// degrees per unit of player delta time.
			transform.rotation *= Quaternion.Euler(_constantForce * GameDelta.g_playerDTime);
			break;
		case RotationType.Random:

			break;
		}
	}
}
