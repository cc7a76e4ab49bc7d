/*
 * Listens for the level-load message and keeps _obj active only when the loaded level equals
 * _eOnLevel.
 */
using UnityEngine;

public class EnableOnLevelLoad : MonoBehaviour {
	public GameObject _obj;
	public Levels _eOnLevel;
	
	void Awake() {
		Messenger<Levels>.AddListener(Messages.LOAD_LEVEL, OnLvlLoad);
	}
	
	void OnDestroy() {
		Messenger<Levels>.RemoveListener(Messages.LOAD_LEVEL, OnLvlLoad);
	}
	
	void OnLvlLoad(Levels level) {
		_obj.SetActive(level == _eOnLevel);
	}
}
