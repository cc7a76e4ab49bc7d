/*
 * Shows the player's current spell icon at a follow point and swaps it when the PlayerSpell
 * reports a change. It hooks into a UISpellBar, either the serialized one or one on this object.
 * The bar's OnInit supplies the PlayerSpell, and its OnDestroyed detaches from it. Each
 * UpdateSpell hides the previous icon, gets a new one from UISpellFactory at _followTransform on
 * the given layer, scales it and raises OnUISpellCreated.
 */
using UnityEngine;
using System;

public class UISpellDisplay : MonoBehaviour 
{
	public event Action<UISpell> OnUISpellCreated;

	[SerializeField] private UISpellBar	_spellBar;
	[SerializeField] private Transform _followTransform;
	[SerializeField] private float 		_scale = 1f;

	private bool _hasSpell;
	private UISpell _previousSpell;
	private PlayerSpell _pSpell;

	private void Awake()
	{
		// With no follow point set, icons are placed at this object.
		if (_followTransform == null)
		{
			_followTransform = base.transform;
		}

		if( _spellBar == null )
		{
			_spellBar = GetComponent<UISpellBar>();
		}

		if( _spellBar != null )
		{
			_spellBar.OnInit += OnInit;
			_spellBar.OnDestroyed += OnDestroyed;
		}
	}

	private void OnDestroy()
	{
		if( _spellBar != null )
		{
			_spellBar.OnInit -= OnInit;
			_spellBar.OnDestroyed -= OnDestroyed;
		}
	}

	private void OnDisable()
	{
		HideSpell();
	}

	private void OnInit( PlayerSpell pSpell )
	{
		_pSpell = pSpell;

		_pSpell.OnSpellChanged += PlayerSpellChanged;
	}

	private void OnDestroyed()
	{
		if( _pSpell != null )
		{
			_pSpell.OnSpellChanged -= PlayerSpellChanged;
		}
	}
	

	private void PlayerSpellChanged(Spell spell)
	{
		UpdateSpell(spell.UIDisplay);
	}

	public void HideSpell()
	{
		if( _hasSpell )
		{
			if( _previousSpell != null )
			{
				// The previous icon is deactivated rather than destroyed.
				_previousSpell.gameObject.SetActive(false);
			}

			_hasSpell = false;
		}
	}

	public void UpdateSpell( UISpell spell, int layer )
	{
		HideSpell();

		_previousSpell = UISpellFactory.GetUISpell(spell,_followTransform,layer);

		_previousSpell.Scale(_scale);

		_hasSpell = true;

		if( OnUISpellCreated != null )
		{
			OnUISpellCreated(_previousSpell);
		}
	}

	public void UpdateSpell( UISpell spell )
	{
		// The one-argument overload uses the GUI layer from LayerSelector.
		UpdateSpell(spell, LayerSelector._lGUI);
	}

	
}
