using UnityEngine;
using System;

/// <summary>
/// One spell slot of the player: the familiar's power shot, or the item slot that picked-up items
/// and the shield go through. It casts its Spell through PlayerSpellFactory and follows it from
/// ready (Deactivated) to active to cooling down and back to ready.
/// </summary>
public class PlayerSpell : MonoBehaviour
{
	#region Members
	/// <summary>
	/// Every cast, with the spell instance and the caster's stats.
	/// </summary>
	public event Action<Spell, StatBonus> OnSpellCreated;
	public event Action<Spell> OnSpellChanged;
	public event Action<PlayerSpellState> OnSpellStateChanged;

	[SerializeField]
	private Spell _spell;

	private PlayerSpellState _state = PlayerSpellState.Deactivated;
	private TimeDelayPlayer _tdCooldown;
	#endregion

	private void Awake()
	{
		_tdCooldown = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnCooldownComplete, gameObject);
	}

	#region Public Methods
	/// <summary>
	/// Casts the spell from pos toward target with the spell's own life.
	/// </summary>
	public void Use(PlayerBehaviour user, Vector3 pos, Vector3 target, StatBonus attributes)
	{
		Spell spell = PlayerSpellFactory.CreateSpell(user, _spell, pos, target, attributes, OnSpellLength, OnSpellCooldown);

		if (OnSpellCreated != null)
			OnSpellCreated(spell, attributes);
	}

	/// <summary>
	/// Casts the spell for life seconds; onDone (may be null) is called once when it completes.
	/// </summary>
	public void UseCustomTime(PlayerBehaviour user, Vector3 pos, Vector3 target, StatBonus attributes, Action onDone, float life)
	{
		Spell spell = PlayerSpellFactory.CreateSpellCustomLife(user, _spell, pos, target, attributes, OnSpellLength, OnSpellCooldown, life);
		spell.CustomCompleteCallback = onDone;

		if (OnSpellCreated != null)
			OnSpellCreated(spell, attributes);
	}

	/// <summary>
	/// Puts a new spell in the slot. Without force the slot only changes while it is ready, so a
	/// change cannot cut a cooldown short; items always force it.
	/// </summary>
	public void ChangeSpell(Spell spell, bool force)
	{
		if (force || Deactivated)
		{
			_spell = spell;

			if (OnSpellChanged != null)
				OnSpellChanged(_spell);
		}
	}
	#endregion

	#region Spell Callbacks
	private void OnSpellLength(float life)
	{
		SetState(PlayerSpellState.IsActive);
	}

	/// <summary>
	/// The spell has ended; with no cooldown the slot is ready at once.
	/// </summary>
	private void OnSpellCooldown(float cooldown)
	{
		if (cooldown > 0)
		{
			SetState(PlayerSpellState.CoolingDown);
			_tdCooldown.StartDelay(cooldown);
		}
		else
		{
			_tdCooldown.StopDelay();
			SetState(PlayerSpellState.Deactivated);
		}
	}

	private void OnCooldownComplete()
	{
		SetState(PlayerSpellState.Deactivated);
	}

	private void SetState(PlayerSpellState state)
	{
		if (_state != state)
		{
			_state = state;

			if (OnSpellStateChanged != null)
				OnSpellStateChanged(_state);
		}
	}
	#endregion

	#region Getters
	/// <summary>
	/// The spell prefab, safe to read on a familiar prefab that was never awakened.
	/// </summary>
	public Spell Spell { get { return _spell; } }

	/// <summary>
	/// Ready to cast.
	/// </summary>
	public bool Deactivated { get { return _state == PlayerSpellState.Deactivated; } }

	/// <summary>
	/// 0 while the spell is active and when the cooldown starts, rising to 1 when it is ready.
	/// </summary>
	public float CooldownPercent
	{
		get
		{
			switch (_state)
			{
				case PlayerSpellState.IsActive:
					return 0f;
				case PlayerSpellState.CoolingDown:
					return _tdCooldown.g_percentComplete;
				default:
					return 1f;
			}
		}
	}
	#endregion
}
