/*
 * Holds the health, damage, physics and status state of a hittable enemy body and announces each
 * change through events. Awake caches components, attaches a DamageReceiver to every child
 * collider and measures the body's width; Reset sets maximum and current health and reactivates
 * the object. Damage flows through ApplyDmg, which calls Dispose on the killing hit; Dispose
 * starts a delay that later runs Destroyed, which deactivates the object.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
public class Hitable_Obj : MonoBehaviour
{
	public event System.Action<bool> OnChangeToColliders;
	public event System.Action<bool> OnObjectCharmed;
	public event System.Action<bool> OnObjectFrozen;
	public event System.Action<float> OnChangeSpeed;
	public event System.Action<HitFloorStatus> OnObjectLand;
	public event System.Action OnObjectHitFloor;
	public event System.Action OnObjectDisposed;
	public event System.Action OnObjectDestroyed;
	public event System.Action OnObjectReset;
	public event System.Action<Vector2> OnObjectDropLoot;
	public event System.Action<Hitable_Obj> OnObjectDisabled;
	public event System.Action<int> OnObjectDirXChange;
	public event System.Action<int> OnObjectDirYChange;
	public event System.Action OnSizeChange;
	private event System.Action OnObjectScaled;
	public event System.Action<int,int> OnHealthChanged;
	public event System.Action<int,Vector3,PopTextType> OnObjectDamaged;
	public event System.Action<int, Hitable_Obj> OnAttacker;

	/// <summary>
	/// Damage multiplier while the Weaken status is active.
	/// </summary>
	private const int WEAKEN_AMPLIFY = 2;

	//Hidden properties
	[SerializeField]
	private Transform _transformContainer;
	[SerializeField]
	private Renderer _objRenderer;
	public Vector3 _objectCenter;
	public float _sizeOffset;
	public int _maxHealth=20;
	public float _deathTimer=5f;

	[SerializeField]
	private float _statusAffectPercent = 1f;

	//Other components
	protected new Transform transform;
	protected new Rigidbody2D rigidbody2D;

	private float _currentSize=1f;
	private float _currentSizeOffset;
	private bool _isAlive=true;
	private float _currentHealth;
	private int _newMaxHealth;
	protected TimeDelayPlayer _delayDeath;

	private Hitable_ObjCheckVisible _checkVisible;
	private Hitable_ObjStatus _status = new Hitable_ObjStatus();

	private int _dirx=1;
	private int _diry;

	private bool _frozen;
	private bool _charmed;

	private bool _hasBubbleShield;

	private Vector3 _initSize;
	private Vector3 _savedVelocity;

	//Damage box
	private float _objWidth;

	private int _instanceID;

	protected virtual void Awake ()
	{
		_instanceID = gameObject.GetInstanceID();

		transform = base.transform;
		rigidbody2D = base.rigidbody2D;

		// The size event is wired only when a size range is set; OnEnable raises it, so each
		// activation draws a new random size.
		if (_sizeOffset!=0)
			OnObjectScaled+=OnObjScale;

		if (_transformContainer==null)
			_transformContainer = transform;

		_initSize = transform.localScale;
		rigidbody2D.fixedAngle=true;
		// When the timer fires it calls Destroyed; Dispose and Kill start it, Reset stops it.
		_delayDeath = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => Destroyed(),gameObject);

		//Set up damage receivers
		Collider2D[] cols = GetComponentsInChildren<Collider2D>();
		if (cols!=null)
		{
			for (int i=0;i<cols.Length;i++)
			{
				// Every child collider gets a DamageReceiver pointing at this object, reusing one
				// already there.
				DamageReceiver dmgReceiver = cols[i].GetComponent<DamageReceiver>();
				if (dmgReceiver == null)
					dmgReceiver = cols[i].gameObject.AddComponent<DamageReceiver>();
				dmgReceiver.Init(this);
			}
		}

		//Set up visible box
		_checkVisible = gameObject.GetComponent<Hitable_ObjCheckVisible>();
		if (_checkVisible == null)
			_checkVisible = gameObject.AddComponent<Hitable_ObjCheckVisible>();

		//Calulcate the collider box
		if (_objRenderer == null)
		{
			// Without an assigned renderer the first renderer in children gives the width; it is
			// measured once here and scaled by CurrentSize later.
			_objWidth = GetComponentInChildren<Renderer>().bounds.size.x;
		}
		else
		{
			_objWidth = _objRenderer.bounds.size.x;
			_objRenderer = null;
		}

		// g_maxHealth reads the value Reset(float) stores, so until a Reset runs this is 0.
		_currentHealth = g_maxHealth;
	}

	protected virtual void OnDestroy()
	{
		if (_sizeOffset!=0)
			OnObjectScaled-=OnObjScale;
	}

	protected virtual void OnEnable()
	{
		transform.rotation = Quaternion.identity;

		if (OnObjectScaled!=null)
			OnObjectScaled();
	}

	protected virtual void OnDisable()
	{
		if (!UserData.IsQuitting)
		{
			if (OnObjectDisabled!=null)
				OnObjectDisabled(this);

			Status.CancelAllAffects();
		}
	}

	//Land on the floor. Used for when dropped from the sky
	public void Land(HitFloorStatus status)
	{
		if (OnObjectLand!=null)
			OnObjectLand(status);
	}

	//Hit the floor with anything other than a hazard (hazards are in their own scripts)
	//This is used for when boss weapons hit the floor and explode
	public void HitFloor()
	{
		if (OnObjectHitFloor!=null)
			OnObjectHitFloor();
	}

	//Change into a collider only state
	public void ChangeToColliders(bool collider)
	{
		if (OnChangeToColliders!=null)
			OnChangeToColliders(collider);
	}

	//Add force to the Enemy (default at Force mode)
	//The force modes are used to increase the velocity of the Enemy's physics
	//Speed up or slow down depend on the mode
	public void AddForce(Vector2 force,ForceMode mode=ForceMode.Force)
	{
		// The modes are converted to a plain force: with fixedDeltaTime 0.02 an Impulse of (1,0)
		// becomes a force of (50,0), which over one physics step changes momentum by 1.
		switch (mode)
		{
			case ForceMode.Force:
				rigidbody2D.AddForce(force);
				break;
			case ForceMode.Impulse:
				rigidbody2D.AddForce(force/Time.fixedDeltaTime);
				break;
			case ForceMode.Acceleration:
				rigidbody2D.AddForce(force*rigidbody2D.mass);
				break;
			case ForceMode.VelocityChange:
				rigidbody2D.AddForce(force*rigidbody2D.mass/Time.fixedDeltaTime);
				break;
		}
	}

	//Set yourself to a new direction
	public void SetForce(Vector2 v)
	{
		// Kinematic bodies keep their velocity.
		if (rigidbody2D.isKinematic==false)
			rigidbody2D.velocity = v;
	}

	//Set yourself to a new direction
	public void SetForce(float x,float y)
	{
		SetForce(new Vector2(x,y));
	}

	//Damage caused by a bullet... or this is used for the weapon boss hit floor.
	public void Damage (int dmg,Vector3 pos, PopTextType pType,Vector2 force)
	{
		// Read before damage so the killing hit can be told from hits on an already dead body;
		// only that hit raises OnObjectDropLoot.
		bool wasAlive = _isAlive;

		ApplyDmg(dmg,pos,pType);

		//Holding the bullet on the ground means the Enemy would just slide down,
		//So you must offset that
		if (_isAlive && force.y<0)
			force.y = 0;

		// An active body takes the impulse at the hit point and loot gets the resulting velocity;
		// an inactive one cannot move, so loot gets force divided by mass, the velocity the
		// impulse would add.
		if (gameObject.activeSelf)
		{
			rigidbody2D.AddForceAtPosition(
				force,
				pos,
				ForceMode2D.Impulse
			);
			if (wasAlive && !_isAlive && OnObjectDropLoot!=null)
			{
				OnObjectDropLoot(rigidbody2D.velocity);
			}
		}
		else if (wasAlive && !_isAlive && OnObjectDropLoot!=null)
		{
			OnObjectDropLoot(force/rigidbody2D.mass);
		}
	}

	public void Damage(int dmg,PopTextType pType)
	{
		Damage(dmg,ObjectCenter,pType);
	}

	public void Damage(int dmg,Vector3 pos,PopTextType pType)
	{
		bool wasAlive = _isAlive;

		ApplyDmg(dmg,pos,pType);

		if (wasAlive && !_isAlive && OnObjectDropLoot!=null)
		{
			OnObjectDropLoot(rigidbody2D.velocity);
		}
	}

	protected virtual void ApplyDmg(int dmg, Vector3 pos, PopTextType pType)
	{
		// Zero or negative damage, or any damage while the bubble shield is up, changes nothing
		// and raises no event.
		if (dmg>0 && !_hasBubbleShield)
		{
			if (Status.CheckStatusActive(StatusEffect.Weaken))
			{
				// For example 5 becomes 10; only the plain Damage pop type is relabelled, Lethal
				// or Critical keep theirs.
				dmg *= WEAKEN_AMPLIFY;

				if (pType==PopTextType.Damage)
					pType=PopTextType.Amplified;
			}

			//pop damage text when we hit it!
			if (_isAlive && OnObjectDamaged!=null)
				OnObjectDamaged(dmg,pos,pType);

			// read the current health .. remove the damage and place back into variable
			_currentHealth -=  dmg;
			// OnObjectDamaged listeners have already run and saw the health before this hit;
			// Dispose runs only while still alive.
			if (_currentHealth <= 0 && _isAlive)
				Dispose();

			UpdateHealth();
		}
	}

	public void Kill(bool destroy)
	{
		Dispose();

		// Calls StartDelay with 0 after Dispose has started it with _deathTimer.
		if (destroy)
			_delayDeath.StartDelay(0f);
	}

	public void SetHealth (float percent)
	{
		// Negative percents become 0, values above 1 are not capped, and the result is truncated:
		// max 20 at 0.55 gives 11. Reaching 0 here does not call Dispose.
		if (percent<0)
			percent = 0;
		_currentHealth =  (int)(g_maxHealth*percent);
		UpdateHealth();
	}

	public void PushAway(Vector2 newPos)
	{
		// Shifts newPos along the facing by half the unscaled width plus one unit: DirX -1 and
		// width 4 give an x offset of -3.
		if (g_isAlive)
			rigidbody2D.position = newPos + new Vector2(DirX * _objWidth * 0.5f + 1*DirX, 0);
	}

	public float CurrentSizeOffset { get { return _currentSizeOffset; } }

	//Set the size of the object
	public float CurrentSize {
		set { 
			_currentSize = value;
			// Scale is relative to the scale captured in Awake, so size 1.2 is 1.2 times the
			// initial scale, not cumulative.
			transform.localScale = _initSize*_currentSize;
			if (OnSizeChange!=null)
				OnSizeChange();
		}
		get { return _currentSize; }
	}

	public virtual void Freeze(bool freeze)
	{
		_frozen = freeze;
		if (OnObjectFrozen!=null)
			OnObjectFrozen(freeze);
	}

	public virtual void Charm(bool charmed)
	{
		_charmed = charmed;
		if (OnObjectCharmed!=null)
			OnObjectCharmed(charmed);
	}

	//Is current just onscreen
	public bool IsVisible { get { return _checkVisible.IsVisible; } }
	//Has the object appeared/spawned at least once in the scene
	public bool HasAppearedOnce { get { return _checkVisible.HasAppearedOnce; } }

	//Direction y
	public int DirY {
		get { return _diry; }
		set { 
			// True when the value differs; the event fires only on a real change.
			bool oldDir = _diry!=value;
			_diry = value;
			if (oldDir && OnObjectDirYChange!=null)
				OnObjectDirYChange(_diry);
		}
	}

	//Direction x
	public int DirX {
		get { return _dirx; }
		set { 
			bool oldDir = _dirx!=value;
			_dirx = value;
			if (oldDir && OnObjectDirXChange!=null)
				OnObjectDirXChange(_dirx);
		}
	}

	//Hit me
	public virtual void Hit(Bullet bullet,Vector2 pos)
	{
		int dmg = bullet.IsPassive ? 0 : bullet.g_bulletDamage;
		PopTextType poptype = PopTextType.Damage;

		//If I died, what caused it?
		if (dmg>0 && _isAlive)
		{
			switch (bullet.BulletDmgType)
			{
				case BulletDamageType.Lethal:
					poptype = PopTextType.Lethal;
					break;
				case BulletDamageType.Crit:
					poptype = PopTextType.Critical;
					break;
			}
		}
		float stoppingPower = bullet.g_stoppingPower;
		// Push follows the bullet's travel unless it pushes from the centre or has no velocity;
		// then it points from the bullet's previous position to the object centre. The force
		// length is the stopping power either way.
		if (!bullet.g_pushFromCenter && bullet.g_velocity.sqrMagnitude>0)
		{
			Damage(dmg,pos,poptype,bullet.g_velocity.normalized*stoppingPower);
		}
		else
		{
			Damage(dmg,ObjectCenter,poptype,((Vector2)(ObjectCenter-bullet.PrevPositon)).normalized*stoppingPower);
		}
	}

	public void Hit(int damage,Vector3 pos,PopTextType pType, Hitable_Obj sender)
	{
		Damage(damage,pos,pType);

		// Raised after the damage call whether or not any health was lost.
		if (OnAttacker!=null)
			OnAttacker(damage,sender);
	}

	//Add Health
	public void AddHealth(float amnt)
	{
		// Non-positive amounts add nothing, but the health event is still raised; health is capped
		// at the maximum.
		if (amnt>0)
		{
			_currentHealth += amnt;
			if (_currentHealth>g_maxHealth)
				_currentHealth = g_maxHealth;
		}
		UpdateHealth();
	}

	public void CancelStatusAffects()
	{
		Status.CancelAllAffects();
	}

	//Reset the Enemy to its defaults
	public virtual void Reset()
	{
		// Uses the serialized _maxHealth as the new maximum.
		Reset(g_maxHealthInit);
	}

	public virtual void Reset(float newMaxHealth)
	{
		_hasBubbleShield = false;
		SetForce(Vector2.zero);
		enabled=true;
		_delayDeath.StopDelay();
		rigidbody2D.fixedAngle=true;
		// Rounded up, so 12.2 becomes 13; set before current health, which copies it.
		_newMaxHealth = Mathf.CeilToInt(newMaxHealth);
		_isAlive=true;
		_charmed = false;
		_currentHealth=g_maxHealth;
		UpdateHealth();
		// Activation runs OnEnable, which resets rotation and redraws the random size, before
		// reset listeners are told.
		gameObject.SetActive(true);
		if (OnObjectReset!=null)
			OnObjectReset();
	}

	protected virtual void OnObjScale()
	{
		// Through CurrentSize, so the transform is rescaled and OnSizeChange raised.
		_currentSizeOffset = Random.Range(-_sizeOffset,_sizeOffset);
		CurrentSize = 1+_currentSizeOffset;
	}

	protected virtual void Dispose()
	{
		if (_isAlive)
		{
			// Rotation is unlocked for the dead body; the guard makes death and its event happen
			// once.
			rigidbody2D.fixedAngle=false;
			_isAlive = false;
			if (OnObjectDisposed!=null)
				OnObjectDisposed();
			_delayDeath.StartDelay(_deathTimer);
		}
	}

	protected virtual void Destroyed()
	{
		_isAlive = false;
		// Only an active object raises the destroy event; deactivating then runs OnDisable, which
		// raises OnObjectDisabled and cancels status effects.
		if (gameObject.activeSelf)
		{
			if (OnObjectDestroyed!=null)
				OnObjectDestroyed();
			
			gameObject.SetActive(false);
		}
	}

	protected void UpdateHealth()
	{
		if (OnHealthChanged!=null)
			OnHealthChanged(Mathf.CeilToInt(_currentHealth),g_maxHealth);
	}

	//Get Properties
	public virtual int g_maxHealth
	{
		get { return _newMaxHealth; }
	}

	public virtual float StatusAffectPercent { get { return _statusAffectPercent; } }

	public int g_instanceID	{ 	get { return _instanceID; }	}
	public bool g_isEnabled	{ 	get { return gameObject.activeSelf; }	}
	public int g_maxHealthInit	{ 	get { return _maxHealth; }	}
	public bool g_isAlive	{ 	get { return _isAlive; }	}
	public float g_currentHealth { 	get { return _currentHealth; }	}
	/// <summary>
	/// The local centre offset is scaled by the current size, rotated by the container's rotation
	/// and added to its position.
	/// </summary>
	public Vector3 ObjectCenter	{ 	get { return _transformContainer.position+_transformContainer.rotation*(_objectCenter*CurrentSize); }	}

	public Hitable_ObjStatus Status	{ get { return _status; } }
	/// <summary>
	/// ObjWidth follows the current size; ObjWidthInit is the width measured in Awake.
	/// </summary>
	public float ObjWidth	{ 	get { return _objWidth*CurrentSize; } 	}
	public float ObjWidthInit	{ 	get { return _objWidth; } 	}

	public Transform TransformContainer { get { return _transformContainer; } }
	public bool IsFrozen { get { return _frozen; } }
	public bool IsCharmed { get { return _charmed; } }
	public Rigidbody2D RigidBody { get { return rigidbody2D; } }
	public Hitable_ObjCheckVisible HitObjCheckVisible { get { return _checkVisible; } }
	public Vector3 Size { get { return _initSize*CurrentSize; } }

	public bool HasBubbleShield { get { return _hasBubbleShield; } set { _hasBubbleShield = value; } }
}
