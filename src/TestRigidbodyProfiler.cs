/*
 * Moves this object to the mouse position, 150 units in front of the main camera, every frame
 * while T is held and every physics step while Y is held.
 */
using UnityEngine;

public class TestRigidbodyProfiler : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.T)) {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + Vector3.forward*150f);
        }
	}
    void FixedUpdate() {
        if (Input.GetKey(KeyCode.Y)) {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + Vector3.forward * 150f);
        }
    }
}
