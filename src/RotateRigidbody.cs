/*
 * Turns the rigidbody to face its velocity each frame, skipping a zero velocity, which gives
 * LookRotation no direction.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class RotateRigidbody : MonoBehaviour {
	
	private Rigidbody rigidbody;
	
	void Awake() {
		rigidbody = base.rigidbody;
	}
	
	void Update() {
		if(rigidbody.velocity != Vector3.zero) {
			rigidbody.MoveRotation(Quaternion.LookRotation(rigidbody.velocity));
		}
	}
}
