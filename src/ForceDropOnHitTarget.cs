/*
 * Only writes a debug log message when the component awakes.
 */
using UnityEngine;

public class ForceDropOnHitTarget : MonoBehaviour {

	void Awake() {
		Debug.Log("DeleteMe Too");
	}
}
