/*
 * Runs the player's combat life. PlayerStart places the player, loads the saved stat totals,
 * spawns the chosen familiar and resets. A hit then passes blast shield, armor, evade and shield
 * checks before it reaches base damage. The totals in _totalAttributes also feed XP, shields,
 * speed and timing getters that the controller reads. On disposal the player ragdolls and may get
 * one revive per run: Dispose marks Revive, and Destroyed then raises OnCheatDeath instead of
 * broadcasting PLAYER_DEATH. The static Instance is set only in PlayerStart.
 */
using UnityEngine;

public class PlayerBehaviour : Hitable_Obj 
{
	#region Members
	public PlayerController _controller;
	/// <summary>
	/// RunSpeed percentage taken away while frozen and given back on thaw.
	/// </summary>
	const int FREEZE_SLOW = 50;
	/// <summary>
	/// Floor for armor-reduced hits, so armor never fully cancels a non-poison hit.
	/// </summary>
	const int MIN_DAMAGE_RCV = 1;
	const string PLAYER_NAME = "PlayerCB";
	StatBonus _totalAttributes = new StatBonus();
	PlayerInvincibleEffect _playerInvincibility;
	Animator _anim;
	/// <summary>
	/// Pool size for the familiar's default bullet and its follow trails.
	/// </summary>
	const int INIT_BULLET_COUNT = 60;
	readonly string[] DODGE_MESSAGES = new string[]{"Lucky!"};
	/// <summary>
	/// Base seconds of flicker after a hit; TempInvincibility adds the Flicker stat to this.
	/// </summary>
	public float _tempInvincibility = 1f;

	#region Skills
	public Transform _familiarPos;
	PlayerFamiliar _familiar;

	public StatBonusAdd[] _testStats;
	
	public Spell _playerShield;
	public PlayerSpell _playerItem;

	/// <summary>
	/// Child rigidbodies, kinematic while alive and freed by RagDoll(true).
	/// </summary>
	Rigidbody[] _ragdollParts;
	float _boneMass = 5f;

	CheatDeathStatus _cheatedDeathStatus;
	/// <summary>
	/// Revive progress for one run. The status is FirstLife until Dispose rolls a revive, then
	/// Revive until Destroyed uses it, then Revived, so no second revive is rolled until
	/// PlayerStart sets FirstLife again.
	/// </summary>
	enum CheatDeathStatus
	{
		FirstLife,
		Revive,
		Revived
	}
	#endregion

	#region Events
	public event System.Action OnSaveStats;
	public event System.Action OnCheatDeath;
	public event System.Action OnEnemyKill;
	public event System.Action OnPlayerStart;
	public event System.Action OnItemPickedUp;
	public event System.Action OnPowerShot;
	public event System.Action<PlayerFamiliar> OnFamiliarSet;

	public delegate void PlayerPickupEvent(int qty, Vector3 pos);
	public event PlayerPickupEvent OnCashPickedUp;

	public static event System.Action OnPlayerInstanceSet;

	/// <summary>
	/// Static, so the dragon chosen in the last PlayerStart is remembered across player instances;
	/// -1 means none yet.
	/// </summary>
	static int _previousDragon = -1;

	#endregion

	static PlayerBehaviour _instance;
	public static PlayerBehaviour Instance{ get { return _instance; } }
	#endregion

	#region Game Flow
	public void InitBullets()
	{
		//When trying to startup another dragon
		int start = UserData.Instance.StartingDragon;

		// Falls back to dragon 0 when the chosen one is locked, the same rule PlayerStart uses, so
		// both pick the same familiar.
		if(!UserData.Instance.CheckDragonUnlocked(start))
		{
			start = 0;
		}

		// The old bullet's inactive pool instances and follow trails are cleared only when a
		// different dragon was used before. On the first run, or with the same dragon, the pool is
		// kept.
		if(_previousDragon > -1 && _previousDragon != start)
		{
			GameObject removeBullets = UserData.Instance.GetFamiliar(_previousDragon).Gun.DefaultBulletInit.gameObject;
			GameObjectFactory.RemoveInactiveInstances(removeBullets);

			VFXBulletFollow[] trails = removeBullets.GetComponents<VFXBulletFollow>();
			for(int i = 0; i < trails.Length; i++)
			{
				trails[i].Remove();
			}

		}

		GameObject familiar = UserData.Instance.GetFamiliar(start).Gun.DefaultBulletInit.gameObject;

		GameObjectFactory.InitPooledObjects(familiar, INIT_BULLET_COUNT);

		BulletTrailOnSpawn trail = familiar.GetComponent<BulletTrailOnSpawn>();
		if(trail != null)
		{
			trail.InitTrails(INIT_BULLET_COUNT);
		}

		VFXBulletFollow[] vfxFollows = familiar.GetComponents<VFXBulletFollow>();
		for(int i = 0; i < vfxFollows.Length; i++)
		{
			vfxFollows[i].Init(INIT_BULLET_COUNT);
		}

		BulletVFX vfx = familiar.GetComponent<BulletVFX>();
		if(vfx != null)
		{
			vfx.Init(30); //Max trail inits for vfx
		}
	}

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake();

		_anim = GetComponent<Animator>();
		_playerInvincibility = GetComponent<PlayerInvincibleEffect>();
		// Every child rigidbody is given _boneMass (5) for the ragdoll.
		_ragdollParts = GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < _ragdollParts.Length; i++)
		{
			_ragdollParts[i].mass = _boneMass;
		}

		//Player Controller Assignments
		_controller = GetComponent<PlayerController>();
		_controller.OnSpellActivate += SpellActivate;

		// Kills arrive through the messenger, so OnDestroy must remove this listener.
		Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, OnEnemyKilled);

		transform.name = PLAYER_NAME;

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		_controller.OnSpellActivate -= SpellActivate;
		Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, OnEnemyKilled);
	}

	void Start()
	{
		if(_familiar != null)
		{
			BulletFactory.Instance.SetMainBullet(_familiar.Gun.DefaultBullet);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Drops are picked up only while alive and only from colliders on the drop layer.
		if(g_isAlive && other.gameObject.layer == LayerSelector._lDrop)
		{
			other.gameObject.GetComponent<Drop>().PickUp(this);
		}
	}

	void OnEnemyKilled(Abstract_Enemy e)
	{
		if(g_isAlive)
		{
			// XP is the enemy's points times the XPMultiplier ValuePercent, truncated. For
			// example, 15 points with ValuePercent 1.5 gives 22.
			UserData.Instance.OptionAdd(DataOptions.Exp, 
			                            (int)(e.ExperiencePts * _totalAttributes.GetStat(StatType.XPMultiplier).ValuePercent), false);
			if(OnEnemyKill != null)OnEnemyKill();
		}
	}

	#region Public Methods
	public void PlayerStart(Transform startPos)
	{
		// Instance and its static event are set here rather than in Awake, so listeners see the
		// player only once it has started.
		_instance = this;
		if(OnPlayerInstanceSet != null)OnPlayerInstanceSet();

		transform.position = startPos.position;
		transform.rotation = startPos.rotation;

		//Totals
		UserData.Instance.LoadTotalAttributes();
		_totalAttributes = UserData.Instance.TotalAttributes;
		// Cash is overwritten, not added to, so each run starts with exactly the CoinStartBonus
		// value.
		UserData.Instance.Cash = _totalAttributes.GetStat(StatType.CoinStartBonus).Value;

		// The familiar is spawned only once the tutorial option reaches 3. Before that _familiar
		// stays null, and Start and SpellActivate skip it.
		if(UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial) >= 3)
		{
			int start = UserData.Instance.StartingDragon;
			
			if(!UserData.Instance.CheckDragonUnlocked(start))
			{
				start = 0;
			}

			_familiar = (Object.Instantiate(UserData.Instance.GetFamiliar(start).gameObject, 
			                                      _familiarPos.position, _familiarPos.rotation) as GameObject).GetComponent<PlayerFamiliar>();
			_familiar.transform.parent = _familiarPos;
			_familiar.SetFamiliarPlayer(this);
			_familiar.GetComponent<ComponentEnablerHitableObj>().Init(this);
			
			// Stored both statically and in user data, so the next InitBullets knows which bullet
			// pool to clear.
			_previousDragon = start;
			UserData.Instance.StartingDragon = _previousDragon;

			_familiar.Gun.ApplyAttributes(_totalAttributes);
			_familiar.Gun.SaveBulletStats = true;

			if(OnFamiliarSet != null)OnFamiliarSet(_familiar);
		}

		if(OnPlayerStart != null)OnPlayerStart();

		// Each start restores the single revive before Reset runs, so this Reset never triggers
		// the revive flicker.
		_cheatedDeathStatus = CheatDeathStatus.FirstLife;
		Reset();
	}

	public void AddStatBonus(StatType stat, int value, int id)
	{
		// Item bonuses go into the same totals that the getters and damage code read.
		_totalAttributes.AddItemAttribute(stat, value, 1, id);
	}

	/// <summary>
	/// Store and apply totals when toggling player shields for other shield effects.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void ActivateShields(bool enable)
	{
		if(enable)
		{
			// Shield strength comes from ShieldHealth, and true is passed when FireShields is
			// above 0. Nothing opens while the player is dead.
			if(g_isAlive)_playerInvincibility.ActivateShields(_totalAttributes.GetStat(StatType.ShieldHealth).Value, _totalAttributes.GetStat(StatType.FireShields).Value > 0);
		}
		else
		{
			_playerInvincibility.CloseShields();
		}
	}

	public override void Freeze (bool freeze)
	{
		// IsFrozen is checked before base.Freeze updates it, so repeated freeze or thaw calls
		// change RunSpeed only once each.
		if(freeze && !IsFrozen)
		{
			_totalAttributes.AddItemAttribute(StatType.RunSpeed, - FREEZE_SLOW);
		}
		else if(!freeze && IsFrozen)
		{
			_totalAttributes.AddItemAttribute(StatType.RunSpeed, FREEZE_SLOW);
		}
		
		base.Freeze(freeze);
	}

	public override void Hit (Bullet bullet, Vector2 pos)
	{
		// Passive bullets and zero damage never hurt. For example, 50 damage with BlastShield 20
		// gives 50 × 0.8 = 40 before armor.
		if(!bullet.IsPassive && bullet.g_bulletDamage > 0)
		{
			PopTextType type = PopTextType.Damage;

			float blastShield = _totalAttributes.GetStat(StatType.BlastShield).Value; //Each percent is - 1% damage

			Damage((int)(bullet.g_bulletDamage * (1 - (blastShield / 100f))), pos, type);
		}
	}

	protected override void ApplyDmg (int dmg, Vector3 pos, PopTextType pType)
	{
		// Hits are dropped entirely while flickering, while dead, or when dmg is 0. Poison skips
		// armor, evade, shields and flicker.
		if(g_isAlive && dmg > 0 && !_playerInvincibility.IsFlickering)
		{
			if(pType == PopTextType.Poison)
			{
				base.ApplyDmg(dmg, pos, pType);
			}
			else 
			{
				// A bubble shield absorbs the whole hit and starts no flicker.
				if(!HasBubbleShield)
				{
					// Armor subtracts a flat amount. For example, 40 damage with armor 45 gives
					// -5, which is raised to the 1-point minimum.
					dmg -= _totalAttributes.GetStat(StatType.Armor).Value;

					if(dmg < 1)dmg = MIN_DAMAGE_RCV;
					//No hit to get shield active time
					if(!_playerInvincibility.HasShield)
					{
						// Random.Range(0, 999) returns 0 to 998, so Evade is a per-mille chance:
						// Evade 100 dodges on 100 rolls out of 999.
						if(_totalAttributes.GetStat(StatType.Evade).Value > Random.Range(0, 999))
						{
							PopTextMgr.Instance.PopText(DODGE_MESSAGES[Random.Range(0, DODGE_MESSAGES.Length)], 
							                            (Vector2)ObjectCenter + Vector2.up, PopTextType.Evade);
						}
						else
						{
							base.ApplyDmg(dmg, pos, pType);

							if(g_isAlive)
							{
								// A surviving player gets the shield spell for the same time
								// ShieldInvincibilityTime returns; the shields are up until it ends.
								UseItemCustomTime(_playerShield, delegate() { ActivateShields(false); }, TempInvincibility + _totalAttributes.GetStat(StatType.ShieldTimeBonus).Value / 100f);
								ActivateShields(true);
							}
						}
					}
					else
					{
						// An active shield takes the hit, and dmg is not applied to health.
						_playerInvincibility.HitShield();
					}

					// Every non-bubble outcome, including a dodge or a shield hit, ends in a
					// flicker while alive.
					if(g_isAlive)
						_playerInvincibility.ActivateFlicker(TempInvincibility);
				}
			}
		}
	}

	public override void Reset()
	{
		// Only a player brought back by cheat death gets a 3-second flicker on reset.
		if(_cheatedDeathStatus == CheatDeathStatus.Revived)_playerInvincibility.ActivateFlicker(3f);

		base.Reset ();
		collider2D.enabled = true;
		_anim.enabled = true;
		RagDoll(false);
	}

	protected override void Dispose()
	{
		base.Dispose();
		if(_playerInvincibility.HasShield)_playerInvincibility.CloseShields();
		_anim.enabled = false;
		// RagDoll re-enables the 2D collider, so the collider must be disabled after this call.
		RagDoll(true);
		collider2D.enabled = false;

		//Don't cheat death if you're already dead but don't allow it at all when first loading the game so if death occurs it won't count as a revive
		if(_cheatedDeathStatus == CheatDeathStatus.FirstLife && _totalAttributes.GetStat(StatType.CheatDeath).Value > Random.Range(0, 99) && OnCheatDeath != null)
		{
			_cheatedDeathStatus = CheatDeathStatus.Revive;
		}
		else if(OnSaveStats != null)
			OnSaveStats();
	}

	protected override void Destroyed ()
	{

		// If Dispose marked a revive, status effects are cleared and OnCheatDeath starts the
		// revive instead of the death broadcast.
		if(_cheatedDeathStatus == CheatDeathStatus.Revive)
		{
			_cheatedDeathStatus = CheatDeathStatus.Revived;

			Status.CancelAllAffects();

			PopTextMgr.Instance.PopText("1UP", ObjectCenter + new Vector3(0, ObjWidth) , PopTextType.Revive);
			OnCheatDeath();
		}
		else
		{
			Messenger.Broadcast(Messages.PLAYER_DEATH);
		}
	}

	void SpellActivate()
	{
		// The familiar's spell fires from the gun toward the cursor, and only while alive, with a
		// familiar present and its spell reporting Deactivated.
		if(g_isAlive && _familiar != null && _familiar.Spell.Deactivated)
		{
			_familiar.Spell.Use(this, (Vector2)g_gun.transform.position, _controller.CursorPos, _totalAttributes);

			if(OnPowerShot != null)OnPowerShot();
		}
	}
	#endregion
	#region RagDolling
	/// <summary>
	/// Enabling turns the bone colliders on and lets physics move the bones. In both cases the
	/// player's own 2D collider ends enabled and its 2D rigidbody kinematic.
	/// </summary>
	void RagDoll(bool enable)
	{
		for(int i = 0; i < _ragdollParts.Length; i++)
		{
			_ragdollParts[i].collider.enabled = enable;
			_ragdollParts[i].isKinematic = !enable;
		}

		collider2D.enabled = true;
		rigidbody2D.isKinematic = true;

	}
	#endregion

	#region Modify Attributes and Status
	public void AddCash(int amnt)
	{
		// Listeners get the amount and the player's centre before the cash total changes.
		if(OnCashPickedUp != null)OnCashPickedUp(amnt, ObjectCenter);

		UserData.Instance.Cash += amnt;
	}

	public void ChangeSpell(Spell spell)
	{
		_familiar.Spell.ChangeSpell(spell, false);
	}

	public void UseSpell(Spell item, Vector3 spawnPos)
	{
		// Swaps the item slot to the given spell, then casts it at spawnPos toward the cursor
		// using the current totals.
		_playerItem.ChangeSpell(item, true);
		_playerItem.Use(this, spawnPos, _controller.CursorPos, _totalAttributes);

		if(OnItemPickedUp != null)OnItemPickedUp();
	}

	public void UseItemCustomTime(Spell item, System.Action callback, float time)
	{
		_playerItem.ChangeSpell(item, true);
		// Casts from the player's position, passing time and callback to UseCustomTime. ApplyDmg
		// passes a callback that closes the shields.
		_playerItem.UseCustomTime(this, transform.position, _controller.CursorPos, _totalAttributes, callback, time);
	}

	#endregion

	#endregion
	#region Getters
	/// <summary>
	/// Max health is the base value plus the MaxHealth stat.
	/// </summary>
	public override int g_maxHealth{ get { return base.g_maxHealth + _totalAttributes.GetStat(StatType.MaxHealth).Value; } }

	/// <summary>
	/// StatusToughnessBonus is a percent reduction, so 25 scales the base by 0.75.
	/// </summary>
	public override float StatusAffectPercent{ get { return base.StatusAffectPercent * (1f - (_totalAttributes.GetStat(StatType.StatusToughnessBonus).Value / 100f)); } }

	public PlayerFamiliar Familiar{ get { return _familiar; } }

	public bool IsShooting{ get { return _controller.IsShooting; } }

	public StatBonus g_totalAttributes{ get { return _totalAttributes; } }

	/// <summary>
	/// Needs the familiar that PlayerStart spawns.
	/// </summary>
	public Gun_Abstract g_gun{ get { return _familiar.Gun; } }

	public PlayerSpell g_playerItem{ get { return _playerItem; } }

	public PlayerInvincibleEffect g_shield{ get { return _playerInvincibility; } }

	/// <summary>
	/// Flicker is divided as integers, so Flicker 25 adds 2 seconds and values below 10 add
	/// nothing.
	/// </summary>
	public float TempInvincibility{ get { return _tempInvincibility + _totalAttributes.GetStat(StatType.Flicker).Value / 10; } }

	/// <summary>
	/// ShieldTimeBonus counts hundredths of a second, so 50 adds 0.5.
	/// </summary>
	public float ShieldInvincibilityTime{ get { return TempInvincibility + _totalAttributes.GetStat(StatType.ShieldTimeBonus).Value / 100f; } }

	public PlayerController playerController{ get { return _controller; } }

	#endregion
}
