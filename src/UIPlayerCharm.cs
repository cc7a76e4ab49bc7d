/*
 * Plays a charm effect while a player reports being charmed and stops its emission when the charm
 * ends. Init can be called again for another player; it first unsubscribes from the previous one
 * so only one player drives the effect.
 */
using UnityEngine;

public class UIPlayerCharm : MonoBehaviour 
{
	public VFX _vfxCharm;

	private PlayerBehaviour _player;


	public void Init( PlayerBehaviour player )
	{
		if( _player != null )
		{
			_player.OnObjectCharmed -= OnPlayerCharmed;
		}


		_player = player;

		_player.OnObjectCharmed += OnPlayerCharmed; 
	}

	private void OnDestroy()
	{
		if( _player != null )
		{
			_player.OnObjectCharmed -= OnPlayerCharmed;
		}

	}

	private void OnPlayerCharmed( bool charmed )
	{
		if( charmed )
		{
			_vfxCharm.gameObject.SetActive(true);
			_vfxCharm.Play();
		}
		else
		{
			_vfxCharm.StopEmission();
		}
	}




}
