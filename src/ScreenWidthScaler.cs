/*
 * Sets the camera's orthographic size to _size only when the screen's height divided by its width
 * is at least _scaleAtMinResolution.
 */
using UnityEngine;

public class ScreenWidthScaler : MonoBehaviour {
	
	public Camera _camera;
	public float _size = 1f;
	public float _scaleAtMinResolution = .8f;
	
	void Awake () {
		if((float)Screen.height / (float)Screen.width >= _scaleAtMinResolution)
			_camera.orthographicSize = _size;
	}
}
