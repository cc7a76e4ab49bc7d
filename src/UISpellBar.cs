/*
 * Relays Init and Destroy calls to any components that subscribed to its events. Calls do nothing
 * when no one has subscribed.
 */
using UnityEngine;

public class UISpellBar : MonoBehaviour {

	public event System.Action<PlayerSpell> OnInit;
	public event System.Action OnDestroyed;

	public void Init(PlayerSpell playerSpell) {
		if(OnInit != null)
			OnInit(playerSpell);
	}

	public void Destroy() {
		if(OnDestroyed != null)
			OnDestroyed();
	}
}
