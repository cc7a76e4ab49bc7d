/*
 * A spell icon that can follow a transform each frame or react to a dropped pickup's flicker, and
 * raises an event for each change so that components such as UISpell_FollowDropVelocity and
 * UISpellAnimateOnLayer can react. The component starts disabled, and SetFollowTransform enables
 * it, so LateUpdate, which reads _followTransform, runs only after a target exists.
 * SetFlickerListener subscribes to one Drop at a time, and ClearFlicker unsubscribes it when
 * flicker stops or the icon is disabled.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(FlickerVFX))]
public class UISpell : MonoBehaviour 
{
	public event Action<Transform>  OnTransformSet;
	public event Action<Drop>		OnDropSet;
	public event Action<float>		OnUISpellScaled;
	public event Action<int>		OnLayerUpdated;

	private Renderer[] 		_childRenderers;
	private Transform 		_followTransform;
	private FlickerVFX		_flicker;
	private Drop 			_drop;

	[SerializeField] private Color _col = Color.white;
	[SerializeField] private string _name = "---";
	[SerializeField] private string _description = string.Empty;

	private Animation 		_anim;

	private bool			_hasDrop;


	/// <summary>
	/// Hides Component.transform with a cached copy set in Awake; it is null before Awake runs.
	/// </summary>
	private Transform transform;

	private void Awake()
	{
		_flicker = GetComponent<FlickerVFX>();

		// Renderers are gathered once here, so children added later are not relayered by
		// UpdateLayer.
		_childRenderers = GetComponentsInChildren<Renderer>();

		transform = base.transform;

		this.enabled = false;
	}

	private void OnDisable()
	{
		ClearFlicker();
	}

	private void LateUpdate()
	{
		transform.position = _followTransform.position;
	}

	public void Scale( float scale )
	{
		transform.localScale = Vector3.one * scale;

		if( OnUISpellScaled != null )
		{
			OnUISpellScaled(scale);
		}
	}

	public void UpdateLayer( int layer )
	{
		for(int i = 0; i < _childRenderers.Length; i++)
		{
			_childRenderers[i].gameObject.layer = layer;
		}

		if( OnLayerUpdated != null )
		{
			OnLayerUpdated(layer);
		}
	}

	public void SetFollowTransform( Transform followParent )
	{
		_flicker.StopFlicker();

		_followTransform = followParent;

		transform.position = _followTransform.transform.position;

		if( OnTransformSet != null )
		{
			OnTransformSet(_followTransform);
		}

		this.enabled = true;
	}

	public void SetFlickerListener( Drop drop )
	{
		_flicker.StopFlicker();

		// Drops any earlier subscription before taking the new drop, so the icon never listens to
		// two drops.
		ClearFlicker();

		_drop = drop;

		_drop.OnFlicker += OnFlicker;

		_hasDrop = true;

		if( OnDropSet != null )
		{
			OnDropSet(drop);
		}
	}
	
	private void OnFlicker( bool flicker )
	{
		if( flicker )
		{
			_flicker.StartFlicker();
		}
		else
		{
			_flicker.StopFlicker();
			// The end of a flicker also ends the subscription; later flickers from the same drop
			// are ignored until SetFlickerListener is called again.
			ClearFlicker();
		}
	}

	private void ClearFlicker()
	{
		// _hasDrop prevents a second unsubscribe, for example from OnFlicker and then OnDisable.
		if( _hasDrop && _drop != null )
		{
			_drop.OnFlicker -= OnFlicker;
		}
		
		_hasDrop = false;
	}


	public Transform FollowTransform
	{
		get
		{
			return _followTransform;
		}
	}

	public Color Col
	{
		get
		{
			return _col;
		}
	}

	public string Name
	{
		get
		{
			return _name;
		}
	}

	public string Description
	{
		get
		{
			return _description;
		}
	}

}
