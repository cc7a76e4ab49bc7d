/*
 * On Awake, sets every listed object active or inactive according to _enable.
 */
using UnityEngine;

public class EnableOnAwake : MonoBehaviour {

	[SerializeField]
	private GameObject[] _objs;
	[SerializeField]
	private bool _enable = true;
	
	void Awake() {
		for(int a = 0; a < _objs.Length; a++) {
			_objs[a].gameObject.SetActive(_enable);
		}
	}
}
