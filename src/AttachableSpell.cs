using UnityEngine;
using System;

/// <summary>
/// A pooled object that SpellAttach puts on the spell's user (Magnet, for example). It follows the
/// user's centre while the spell lasts and returns to its pool when the spell completes.
/// </summary>
public class AttachableSpell : MonoBehaviour
{
	public event Action<Hitable_Obj, Spell, StatBonus> OnSpellAttached;

	private Hitable_Obj _user;
	private Spell _spell;
	private bool _isAttached;

	private void OnDisable()
	{
		Detach();
	}

	private void OnDestroy()
	{
		Detach();
	}

	public void Attach(PlayerBehaviour user, Spell spell, StatBonus attributes)
	{
		Detach();

		_user = user;
		_spell = spell;
		_spell.OnSpellComplete += OnSpellComplete;
		_isAttached = true;

		transform.position = _user.ObjectCenter;

		if (OnSpellAttached != null)
			OnSpellAttached(_user, _spell, attributes);
	}

	/// <summary>
	/// Follows after the user has moved this frame.
	/// </summary>
	private void LateUpdate()
	{
		if (_isAttached)
			transform.position = _user.ObjectCenter;
	}

	private void OnSpellComplete()
	{
		Detach();
		gameObject.SetActive(false);
	}

	private void Detach()
	{
		if (_isAttached)
		{
			_isAttached = false;
			_spell.OnSpellComplete -= OnSpellComplete;
			_spell = null;
			_user = null;
		}
	}
}
