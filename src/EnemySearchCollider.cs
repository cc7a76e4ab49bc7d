/*
 * Moves its object onto the enemy-search layer and relays every 2D trigger entry to OnTargetFound
 * subscribers.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class EnemySearchCollider : MonoBehaviour {
	public event Action<Collider2D> OnTargetFound;

	private void Awake() {
		gameObject.layer = LayerSelector._lEnemySearch;
	}

	void OnTriggerEnter2D(Collider2D c) {
		if (OnTargetFound != null) {
			OnTargetFound(c);
		}
	}
}
