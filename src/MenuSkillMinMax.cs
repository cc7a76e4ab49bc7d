/*
 * Reads the object's world x once, on the first StartPos access, and returns that cached value
 * from then on.
 */
using UnityEngine;

public class MenuSkillMinMax : MonoBehaviour {
	private float _pos;
	private bool _hasPos;
	public float StartPos {
		get {
			if (!_hasPos) {
				_pos = transform.position.x;
				_hasPos = true;
			}
			return _pos;
		}
	}
}
