/*
 * Keeps a fixed ring of ground pieces, each _length wide, centred on the camera's x. When the
 * camera passes half a piece beyond the current centre, the piece at the far end is moved to the
 * near end. It runs only while the player view is unlocked and a camera has been reported.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour {
	[SerializeField]
	private float _length = 30;
	private Transform _target;

	[SerializeField]
	private Transform[] _environments;

	private int _currentPos = 0;
	private Transform[] _orderedEnvironments;
	private float _currentOffset = 0;

	private bool _hasCamera = false;

	private void Awake() {
		_orderedEnvironments = new Transform[_environments.Length];
		GameCamera.OnCameraInstanceStart += OnCameraSet;
		PlayerView.PlayerViewLocked += OnPlayerViewLock;

		// Stays off until OnPlayerViewLock reports an unlock.
		enabled = false;
	}

	private void OnDestroy() {
		GameCamera.OnCameraInstanceStart -= OnCameraSet;
		PlayerView.PlayerViewLocked -= OnPlayerViewLock;
	}

	private void Start() {
		int halfWay = Mathf.FloorToInt(_environments.Length / 2f);
		for (int i = 0; i < _environments.Length; i++) {
			_orderedEnvironments[i] = _environments[i];

			// With 5 pieces and a length of 30, halfWay is 2 and they sit at -60, -30, 0, 30 and
			// 60.
			_environments[i].position = new Vector3(_length * (_currentPos + i - halfWay), 0f, 0f);
		}
		UpdateOffset();
	}

	private void OnCameraSet(GameCamera cam) {
		_target = cam.transform;
		_hasCamera = true;
	}

	private void OnPlayerViewLock(bool locked) {
		if (!locked && _hasCamera) {
			enabled = true;
		} else {
			enabled = false;
		}
	}

	private void Update() {
		float pos = _target.position.x;
		float diff = _length / 2f;
		int halfWay = Mathf.FloorToInt(_environments.Length / 2f);
		// The threshold is half a piece: 15 units either side of the centre for a length of 30.
		if (pos < _currentOffset - diff) {
			_currentPos--;
			Transform temp = _orderedEnvironments[_orderedEnvironments.Length - 1];
			for (int i = _environments.Length - 1; i > 0; i--) {
				_orderedEnvironments[i] = _orderedEnvironments[i - 1];
			}
			_orderedEnvironments[0] = temp;
			// The recycled piece goes to the far end, as Start laid them: halfWay lengths before the
			// new centre; the right branch places it the rest of the pieces after.
			_orderedEnvironments[0].position = new Vector3(_length * (_currentPos - halfWay), 0f, 0f);
			UpdateOffset();
		} else if (pos > _currentOffset + diff) {
			_currentPos++;
			Transform temp = _orderedEnvironments[0];
			for (int i = 0; i < _orderedEnvironments.Length - 1; i++) {
				_orderedEnvironments[i] = _orderedEnvironments[i + 1];
			}
			_orderedEnvironments[_orderedEnvironments.Length - 1] = temp;
			// With 5 pieces and a length of 30, moving right from centre 0 makes _currentPos 1 and
			// moves the leftmost piece from -60 to 90.
			_orderedEnvironments[_orderedEnvironments.Length - 1].position = new Vector3(_length * (_currentPos + _environments.Length - 1 - halfWay), 0f, 0f);
			UpdateOffset();
		}
	}

	private void UpdateOffset() {
		_currentOffset = _currentPos * _length;
	}
}
