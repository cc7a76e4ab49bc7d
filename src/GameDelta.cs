using UnityEngine;

public class GameDelta  {
	
	private delegate float TimeDelayTimer();
	/// <summary>
	/// Gameplay delta time; swapped to a zero source while paused.
	/// </summary>
	private static event TimeDelayTimer PlayerDeltaTime = NormalDeltaTime;
	
	private static bool _isPaused = false;
	
	public static bool g_isPaused { get { return _isPaused; } }
	public static float g_playerDTime { get { return PlayerDeltaTime.Invoke(); } }
	
	public static event System.Action<bool> OnPaused;
	
	private static float NormalDeltaTime() {
		return Time.deltaTime;
	}
	
	private static float ZeroDeltaTime() {
		return 0;
	}
	
	/// <summary>
	/// Restores normal time without raising OnPaused or clearing _isPaused.
	/// </summary>
	public static void InitAllSpeeds() {
		PlayerDeltaTime = NormalDeltaTime;
	}
	
	//Bypass the check below
	public static void ForcePause(bool pause) {
		// Raises OnPaused even when the state does not change.
		if(pause == true) {
			_isPaused = true;
			PlayerDeltaTime = ZeroDeltaTime;
		}
		else {
			_isPaused = false;
			PlayerDeltaTime = NormalDeltaTime;
		}
		
		if(OnPaused != null) {
			OnPaused(_isPaused);
		}
	}
	
	public static void Pause(bool pause) {
		if(LoadScreen.IsLoadingLevel == false) {	//Nothing changes if the screen is loading, makes sure that before anything happens, all things are restored to normal, then the screen is faded out through a callback (fade callback)
			// Only a real change goes through, so repeated calls with the same state do nothing.
			if(pause == true && _isPaused == false) {
				ForcePause(true);
			}
			else if (pause == false && _isPaused == true) {
	            ForcePause(false);
			}
		}
	}
	
	public static void TogglePause() {
		if(_isPaused == true) {
			Pause(false);
		}
		else {
			Pause(true);
		}
	}
}
