/*
 * Flashes a sprite and spawns a particle effect whenever the player spell handed over by the spell
 * bar's init event creates a spell with no cooldown. The sprite fades out over _flashTime and is
 * hidden when the timer completes.
 */
using UnityEngine;

public class UIInstantSpellEffect : MonoBehaviour 
{
	public UISpellBar _spellBar;
	public UISprite _sprite;
	public VFX _vfx;
	public float _flashTime = 0.33f;

	private TimeDelayPlayer _td;
	private PlayerSpell _playerSpell;

	private void Awake()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => 
		{
			enabled = false;
			_sprite.enabled = false;
		}, gameObject);
		_spellBar.OnInit += OnInit;
		enabled = false;
		_sprite.enabled = false;
	}

	private void OnDestroy()
	{
		_spellBar.OnInit -= OnInit;
		if (_playerSpell != null)
		{
			_playerSpell.OnSpellCreated -= OnSpellCreated;
		}
	}

	private void OnInit(PlayerSpell pb)
	{
	    _playerSpell = pb;
	    _playerSpell.OnSpellCreated += OnSpellCreated;
	}

	private void OnSpellCreated(Spell spell, StatBonus stats)
	{
		if (spell.CoolDown <= 0)
		{
            //create vfx at current position, no y offset
			ParticleFactory.CreateParticle(_vfx, transform.position);
			_sprite.enabled = true;
			enabled = true;
			_td.StartDelay(_flashTime);
		}
	}

	private void Update()
	{
		// Alpha falls from 1 toward 0 while the timer runs.
		_sprite.alpha = 1f - _td.g_percentComplete;
	}
}
