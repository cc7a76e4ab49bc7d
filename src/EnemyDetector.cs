/*
 * Forwards 3D trigger entries from objects on the hittable layer to every registered listener, as
 * the entering object's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDetector : MonoBehaviour {
	List<IEDetectListener> _detectListeners;

	private void OnTriggerEnter(Collider col) {
		if (col.gameObject.layer == LayerSelector._lHitable) {
			for (int i = 0; i < _detectListeners.Count; i++) {
				_detectListeners[i].EnemySpotted(col.transform.position);
			}
		}
	}

	public void AddDetectListener(IEDetectListener dl) {
		// The list is created on the first registration.
		if (_detectListeners == null) {
			_detectListeners = new List<IEDetectListener>();
		}

		_detectListeners.Add(dl);
	}
}
