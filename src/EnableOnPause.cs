/*
 * Shows the listed objects while the game is paused and hides them otherwise, syncing in Awake and
 * on every pause change.
 */
using UnityEngine;

public class EnableOnPause : MonoBehaviour
{
	public GameObject[] _objs;

	void Awake()
	{
		OnGamePaused(GameDelta.g_isPaused);
		GameDelta.OnPaused += OnGamePaused;
	}
	void OnDestroy()
	{
		GameDelta.OnPaused -= OnGamePaused;
	}

	void OnGamePaused(bool pause)
	{
		for (int i = 0; i < _objs.Length; i++)
		{
			_objs[i].SetActive(pause);
		}
	}
}
