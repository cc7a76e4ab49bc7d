using UnityEngine;

public class ComponentEnablerHitableObj : MonoBehaviour {

	/*
	 * Used for enabling/disabling of all components on a sprite with HitableObj et al.
	 * This doesn't derive from HitableObj to play around the lifetime of the object.
	 * This can Destroy the sprite on destruction.
	*/
	public GameObject _gameObj;
	public bool _destroyObjOnDestroy = true;		//Set this to false if you want to use this game object again
	
	public PlayerBehaviour _player;
	
	/// <summary>
	/// Subscribes only when a player is set in the inspector; Init can later move the subscription
	/// to another player.
	/// </summary>
	void Awake() {
		if(_player != null) {
			_player.OnObjectDisposed += OnDisposed;
			_player.OnObjectReset += OnObjectReset;
		}
	}
	
	void OnEnable() {
		_gameObj.SetActive(true);
	}
	
	void OnDisable() {
		// Deactivation is skipped while quitting or loading a level, when Unity tears objects down
		// in no set order.
		if(UserData.IsQuitting == false && Application.isLoadingLevel == false) {
			_gameObj.SetActive(false);
		}
	}
	
	void OnDestroy() {
		if(_player != null) {
			_player.OnObjectDisposed -= OnDisposed;
			_player.OnObjectReset -= OnObjectReset;
		}
		
		if(_destroyObjOnDestroy == true) {
			GameObject.Destroy(_gameObj);
		}
	}
	
	public void Init(PlayerBehaviour player) {
		// Unhook the previous player first, so its events no longer reach this object.
		if(_player != null) {
			_player.OnObjectDisposed -= OnDisposed;
			_player.OnObjectReset -= OnObjectReset;
		}
		
		_player = player;
		_player.OnObjectDisposed += OnDisposed;
		_player.OnObjectReset += OnObjectReset;
	}
	
	void OnDisposed() {
		EnableComponents(false);
	}
	
	void OnObjectReset() {
		EnableComponents(true);
	}
	
	void EnableComponents(bool active) {
		// Toggles every MonoBehaviour on _gameObj, including this script if it sits on that
		// object.
		MonoBehaviour[] enable = _gameObj.GetComponents<MonoBehaviour>();
		
		for(int a = 0; a < enable.Length; a++) {
			enable[a].enabled = active;
		}
	}
}
