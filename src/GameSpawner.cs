/*
 * Keeps one copy each of the game object and the prefab manager alive across scene loads. Static
 * flags let only the first spawner that wakes do this. SpawnObj reuses a same-named object already
 * in the scene, or else instantiates the prefab at the spawner, and marks the result
 * DontDestroyOnLoad.
 */
using UnityEngine;

public class GameSpawner : MonoBehaviour 
{
	public Game _game;
	public GameObject _gamePrefabManager;

	static bool _gameSpawned = false;
	static bool _gamePrefabMgrSpawned = false;

	public float _gizmoSize = 1f;

	void Awake()
	{
		if(!_gameSpawned)
		{
			SpawnObj(_game.gameObject);
			_gameSpawned = true;
		}

		if(!_gamePrefabMgrSpawned)
		{
			SpawnObj(_gamePrefabManager);
			_gamePrefabMgrSpawned = true;
		}
	}

	void SpawnObj(GameObject obj)
	{
		GameObject findGame = GameObject.Find(obj.transform.name);

		if(findGame == null)
		{
			DontDestroyOnLoad(GameObject.Instantiate(obj, transform.position, Quaternion.identity));
		}
		else
		{
			DontDestroyOnLoad(findGame);
		}
	}

	//Debugging
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		
		Gizmos.DrawCube(transform.position, Vector3.one * _gizmoSize);
	}

	/// <summary>
	/// Becomes true after the first spawner's Awake, because the static flag is never cleared.
	/// </summary>
	public static bool IsGameLoaded{ get { return _gameSpawned; } }
}
