/*
 * A component exposing a separation value and a Reorder method whose body is empty.
 */
using UnityEngine;

public class ChildrenReorder : MonoBehaviour {

	public float _seperation = 90f;
	public void Reorder() {
	}
}
