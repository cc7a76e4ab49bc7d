using UnityEngine;

//This script is used for rotating the verticle head in the dragon... the rotation of the spinal column is already completed,
//This is just for the head

public class ParentFollowRotation : MonoBehaviour {

	[SerializeField]
	private Transform _targetFollowRotation;
	
	private Transform transform;
	private bool _savePause = true;
	
	void Awake() {
		transform = base.transform;
		GameDelta.OnPaused += OnGamePaused;
	}
	
	void OnDestroy() {
		GameDelta.OnPaused -= OnGamePaused;
	}
	
	void Update() {
		// Copies only the x and y angles; z stays zero.
		transform.rotation = Quaternion.Euler( (Vector3)((Vector2)_targetFollowRotation.eulerAngles) );
	}
	
	void OnGamePaused(bool pause) {
		if(pause == true) {
			// Remembers the enabled state so that resuming does not turn on a script that was off.
			_savePause = enabled;
			enabled = false;
		}
		else {
			enabled = _savePause;
		}
	}
}
