/*
 * Kills, via Kill(true), the host of any entering collider that has a DamageReceiver.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col) {
		DamageReceiver dr = col.gameObject.GetComponent<DamageReceiver>();
		if (dr != null) {
			dr.Host.Kill(true);
		}
	}
}
