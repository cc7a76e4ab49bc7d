/*
 * Pushes any entering host that has a DamageReceiver to this collider's edge on the side the host
 * is on.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
	private Transform transform;
	private float _xExtent;

	private void Awake() {
		transform = base.transform;
		_xExtent = gameObject.GetComponent<BoxCollider2D>().bounds.extents.x;
	}

	void OnTriggerEnter2D(Collider2D col) {
		DamageReceiver dr = col.gameObject.GetComponent<DamageReceiver>();
		if (dr != null) {
			Vector2 pos = dr.Host.RigidBody.position;
			float tran = transform.position.x;
			// A wall at x 10 with an extent of 0.5 and a host at 12 gives 10.5.
			float push = ((pos.x > tran) ? _xExtent : -_xExtent) + tran;
			dr.Host.PushAway(new Vector2(push, pos.y));
		}
	}
}
