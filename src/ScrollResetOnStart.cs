using UnityEngine;

[RequireComponent(typeof(UIScrollView))]
public class ScrollResetOnStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Resets once in Start; later content changes need another reset.
		GetComponent<UIScrollView>().ResetPosition();
	}
}
