/*
 * Tints the border sprites from the player's health. After Init subscribes to the player's health
 * event, each change blends from _targetColor at zero health to _startColor at full.
 */
using UnityEngine;

public class UIHealthBarBorder : MonoBehaviour 
{
	#region VARIABLES

	#region Private
	#endregion

	#region Protected
	//inspector
	public Color _startColor;
	public Color _targetColor;

	public UISprite[] _borders;
	//private
	PlayerBehaviour _player;
	bool _isInit;
	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	#endregion
	#region Protected
	#endregion
	#region Public

	public void Init(PlayerBehaviour player)
	{
		// Repeated Init calls do not subscribe twice, and OnDestroy unsubscribes only if Init ran.
		if (!_isInit)
		{
			_player = player;
			_isInit = true;
			_player.OnHealthChanged += OnHealthChanged;
		}
	}

	void OnDestroy ()
	{
		if (_isInit)
			_player.OnHealthChanged -= OnHealthChanged;
	}

	void OnHealthChanged (int h, int m)
	{
		for (int i = 0; i < _borders.Length; i ++)
			_borders[i].color = Colorx.Slerp(_targetColor, _startColor, (float)h/(float)m);
	}


	#endregion
	#endregion
}
