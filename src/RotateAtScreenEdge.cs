/*
 * Tilts the object toward _targetRotation as it moves right of x = 0 and toward the negated
 * rotation as it moves left. The tilt is full at one camera width, since Lerp clamps its fraction
 * there.
 */
using UnityEngine;

public class RotateAtScreenEdge : MonoBehaviour {
	
	[SerializeField]
	private Vector3 _targetRotation;
	
	private Transform transform;
	
	private static readonly Vector3 ZERO = Vector3.zero;
	
	void Awake() {
		transform = base.transform;
	}
	
	void LateUpdate() {
		float distX = transform.position.x;
		
		if(distX > 0) {
			transform.eulerAngles = Vector3.Lerp(ZERO, _targetRotation, distX / GameCamera.Instance.Width);
		}
		else {
			transform.eulerAngles = Vector3.Lerp(ZERO, -_targetRotation, -distX / GameCamera.Instance.Width);
		}
	}
}
