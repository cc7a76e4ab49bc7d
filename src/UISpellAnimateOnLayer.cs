/*
 * Plays an animation while the spell icon's renderers are on one chosen layer, and stops it
 * otherwise.
 */
using UnityEngine;

public class UISpellAnimateOnLayer : MonoBehaviour 
{
	public UISpell _uiSpell;
	public Animation _anim;
	public LayerMask _layer;

	private void Awake()
	{
		_uiSpell.OnLayerUpdated += OnLayerUpdate;
	}

	private void OnDestroy()
	{
		_uiSpell.OnLayerUpdated -= OnLayerUpdate;
	}

	private void OnLayerUpdate( int layer )
	{
		// Turns the layer index into a bit: layer 5 gives 32, which matches only when _layer holds
		// exactly that single layer.
		if( 1 << layer == _layer.value )
		{
			_anim.Play();
		}
		else
		{
			_anim.Stop();
		}
	}

}
