/*
 * On Start, clears the rotation and then applies random X, Y and Z angles between _min and _max in
 * turn, each about the already-rotated local axes.
 */
using UnityEngine;

public class RandomRotationStart : MonoBehaviour {
	
	[SerializeField]
	private Vector3 _min;
	[SerializeField]
	private Vector3 _max;
	
	void Start() {
		transform.rotation = Quaternion.identity;
		transform.Rotate( new Vector3(Random.Range(_min.x, _max.x), 0f, 0f), Space.Self);
		transform.Rotate( new Vector3(0f, Random.Range(_min.y, _max.y), 0f), Space.Self);
		transform.Rotate( new Vector3(0f, 0f, Random.Range(_min.z, _max.z) ), Space.Self);
	}
}
