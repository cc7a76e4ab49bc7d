using UnityEngine;

public class DisableOnMobile : MonoBehaviour {
	void Awake () {
    // Deactivates its whole object as soon as it wakes.
    gameObject.SetActive(false);
	}
}
