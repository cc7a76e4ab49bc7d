using UnityEngine;

public static class EaseFunctions {

	/// <summary>
	/// Returns progress, not a position, for callers to Lerp with. Exponential ends are only near 0
	/// and 1: EaseIn at elapsed 0 gives 2^-10, about 0.001.
	/// </summary>
	public static float EaseExp(float elapsedTime, float duration, EaseType et)
	{
		//t = elapsed time
		//b = beginning value // skip and not include. Will add from its origin, rather than 0
		//c = change in value
		//d = duration
        switch(et)
		{
		case EaseType.EaseIn: return Mathf.Pow (2, 10 * (elapsedTime/duration - 1) ); 
		case EaseType.EaseOut:return -Mathf.Pow (2, -10 * elapsedTime/duration ) + 1;
		case EaseType.EaseInOut:
			elapsedTime = elapsedTime/ (duration / 2);
			if ( elapsedTime < 1) 
				return 0.5f * Mathf.Pow (2, 10 * (elapsedTime - 1) );
			elapsedTime--;
			return 0.5f * ( -Mathf.Pow (2, -10 * elapsedTime) + 2);
		default:
			// Unknown types jump straight to the end.
			return 1f;
		}
	}

	/// <summary>
	/// Elapsed time is not clamped, so past the duration EaseIn exceeds 1. A zero duration divides
	/// by zero.
	/// </summary>
	public static float EaseQuad(float elapsedTime, float duration, EaseType et)
	{
		//t is elapsed time
		//b is beginning value   // skip this and not include it. This will add on from initial point, rather than starting at 0
		//c is the total change in value
		//d is the duration 
		//t = 0 at b initial value, t = d at b + c
		//Ex, b = 0, c = 6, d = 3
		//As t approaches 0, b is the return value
		//As t approaches 3, the return value is b + c = 0 + 6 = 6
		//Easein is quadratic from 0 to 1
		//Exponential, cubic, quartic, quintic, circular, sinusoidal, and elastic are all types of easetype. (ideally + out and + inout)

		switch(et)
		{
		case EaseType.EaseIn: elapsedTime = elapsedTime/duration; return elapsedTime * elapsedTime;
		case EaseType.EaseOut: elapsedTime = elapsedTime/duration; return -1f * elapsedTime * (elapsedTime - 2);
		// Each half spans duration/2. For example, duration 2 and elapsed 1 give 0.5.
		case EaseType.EaseInOut: elapsedTime = elapsedTime/(duration/2); 
			if(elapsedTime < 1) return 0.5f * elapsedTime * elapsedTime;
			elapsedTime--; 
			return -0.5f * ( elapsedTime * (elapsedTime - 2) - 1 );
		default:return 1f;
		}
	}

}
