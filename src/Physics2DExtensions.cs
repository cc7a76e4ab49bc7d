using UnityEngine;

public static class Physics2DExtensions {

	/// <summary>
	/// Mimics 3D ForceMode on Rigidbody2D by scaling a plain force. Impulse and VelocityChange
	/// assume the force lasts one fixed step.
	/// </summary>
	public static void AddForce(Rigidbody2D rb, Vector2 force, ForceMode mode = ForceMode.Force) 
	{
	     switch(mode)
	     {
	         case ForceMode.Force:
	             rb.AddForce(force);
	             break;
	         case ForceMode.Impulse:
	             rb.AddForce(force / Time.fixedDeltaTime);
	             break;
	         case ForceMode.Acceleration:
	             rb.AddForce(force * rb.mass); 
	             break;
	         case ForceMode.VelocityChange:
	             rb.AddForce(force * rb.mass / Time.fixedDeltaTime);
	             break;              
	     }
	}	
	
	public static void AddForce(Rigidbody2D rb, float x, float y, ForceMode mode = ForceMode.Force)
	{
		AddForce(rb, new Vector2(x, y), mode);
	}
	
	//Concise method of finding out proper force to be applied onto a rigidbody2d
	public static Vector2 CalculateSpeed(Vector3 origin, Vector3 target, float timeToTarget, float dropSpeed){
		//Returns a 2d vector.
		//Origin is the origin. Target is the object's target.
		//timeToTarget is the amount of distance of time it takes for object to go from origin to target.
		//dropSpeed is the object's vertical acceleration, negative downward (-9.81f is 2d earth gravity in Physics_2D)
		
		Vector2 dist = (Vector2)(target - origin);
		Vector2 dist2 = dist;
		dist2.y = 0;

		float distY = dist.y;
		float distX = Mathf.Abs (dist2.x);
		
		// Vertical launch speed from the distance, time and drop speed; timeToTarget must be
		// non-zero.
		float speedY = distY /timeToTarget + 0.5f * -dropSpeed * timeToTarget; 
		// A magnitude: for example, 6 units in 2 s gives 3.
		float speedX = distX /timeToTarget;
		
		
		// normalized carries the x sign (±1), or 0 when the target is straight above or below.
		Vector2 totalSpeed = dist2.normalized;
		totalSpeed *= speedX;
		totalSpeed.y = speedY;
		
		return totalSpeed;
	}
}
