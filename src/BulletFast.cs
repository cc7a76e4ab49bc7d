/*
 * Moves a bullet by sweeping a circle along each frame's step and reporting the first collider it
 * meets. The floor is checked only while the bullet is falling and nothing else was hit.
 */
using UnityEngine;

public class BulletFast : Bullet {

	protected override void Move () {
		Vector2 pos = transform.position;
		
		Vector2 endPos = pos + _velocity * GameDelta.g_playerDTime;

		float distance = Vector2.Distance(endPos, pos);
		// Even a zero or tiny step still casts at least MIN_DISTANCE_RAY.
		if (distance < MIN_DISTANCE_RAY)
			distance = MIN_DISTANCE_RAY;
		RaycastHit2D r = Physics2D.CircleCast(pos, g_bulletRadius, endPos - pos, distance, _collisionLayer);
		if (r) {
			// Projects the contact point onto the travel line, so the reported hit lies on the
			// bullet's own path.
			HitObject(r.collider, (Vector2)Vector3.Project(r.point - endPos, pos - endPos) + endPos, false);
		} else if (_velocity.y < 0) {
			r = Physics2D.Raycast(pos, endPos - pos, distance, LayerSelector._bulletLMFloor);
			if (r)
				HitObject(r.collider, r.point, false);
		}
		
		// Velocity changes after endPos is fixed, so the change only affects the next frame.
		if (UpdateVelocty)
			_velocity += VelocityWorld * GameDelta.g_playerDTime;
			
		transform.position = new Vector3(endPos.x, endPos.y, -8f);
	}
	
	protected override void CheckCollisionsOnSpawn (float radius) {
		// The spawn collision check always uses radius 0, whatever radius is passed in.
		base.CheckCollisionsOnSpawn(0.0f);
	}
}
