/*
 * Freezes this object's 2D rigidbody during a game pause by making it kinematic. On unpause it
 * restores the saved kinematic flag and, for non-kinematic bodies, the saved velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class RigidBodyPause : MonoBehaviour {
	
	private Vector2 _savedVelocity;
	private bool _savedKinematic;
	
	void OnEnable() {
		GameDelta.OnPaused += OnGamePaused;
	}
	
	void OnDisable() {
		GameDelta.OnPaused -= OnGamePaused;
	}
	
	void OnGamePaused(bool pause) {
		if(pause == true) {
			_savedVelocity = rigidbody2D.velocity;
			_savedKinematic = rigidbody2D.isKinematic;
			rigidbody2D.isKinematic = true;
		}
		else {
			rigidbody2D.isKinematic = _savedKinematic;
			if(_savedKinematic == false)
				rigidbody2D.velocity = _savedVelocity;
		}
	}
}
