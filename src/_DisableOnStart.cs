using UnityEngine;

/// <summary>
/// Turns the object off after its first frame of setup, so other scripts' Awake and OnEnable on it
/// still run.
/// </summary>
public  class _DisableOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

    }
}
