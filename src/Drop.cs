/*
 * A pooled pickup that falls under gravity scaled by player delta time, bounces on a fixed floor,
 * and reflects off the camera's horizontal bounds. One timer drives a state chain: optional pickup
 * delay, life, flicker, then a remove countdown. Release starts a cycle. PickUp or expiry calls
 * Dispose, which raises OnDropDisposed once. Remove then deactivates the object.
 */
using UnityEngine;
using System;

public class Drop : MonoBehaviour
{
	private enum DropTDStatus { PickupDelay, Life, Flicker, Remove }

	public PickUpType _pickUpType;
	[SerializeField]
	private float _lifeTime = 6.5f;
	[SerializeField]
	private bool _useBonusLifetime = true;
	[SerializeField]
	private float _dropSpeed = 20.0f;
	[SerializeField]
	private Vector2 _bounceDamp = new Vector2(0.66f,0.425f);
	[SerializeField]
	private float _removeDelay;
	[SerializeField]
	private float _removeDelayPickup;
	private DropTDStatus _status;
	private TimeDelayPlayer _td;

	public const float FLOOR_HEIGHT = 0.5f;
	public const float DISABLE_EPSILON =0.02f;
	private const float XDAMP_CONTINUOUS = 0.8f;
	private const float FLICKER_TIME = 2f;
	private const float ITEM_OFFSET = -2f;
	private const float COIN_OFFSET = 0f;
	private const float MISC_OFFSET = 4f;
	private static readonly Vector2 V_UP = new Vector2(0,1);

	public event Action<Vector2> OnDropBounce = delegate { };
	public event Action OnDropReleased = delegate { };
	public event Action OnDropRemoved = delegate { };
	public event Action<Drop> OnDropDisposed = delegate { };
	public event Action<bool> OnFlicker = delegate { };
	public event Action<PlayerBehaviour> OnItemPickedUp = delegate { };
	public event Action OnFirstHitGround = delegate { };

	private bool _pulled;
	/// <summary>
	/// It starts disposed, so PickUp and Dispose do nothing before the first Release.
	/// </summary>
	private bool _disposed = true;
	private bool _isInbounds;
	private Vector2 _velocity = Vector2.zero;
	private bool _firstHitGround = true;

	private float _depth;

	private Transform transform;

	void Awake()
	{
		transform = base.transform;
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
		// Other pickup types keep depth 0.
		switch (_pickUpType)
		{
			case PickUpType.InstantSpell:
				_depth = ITEM_OFFSET;
				break;
			case PickUpType.Coin:
				_depth = COIN_OFFSET;
				break;
			case PickUpType.None:
				_depth = MISC_OFFSET;
				break;
			default:
				break;
		}

		// Disabled until Release, so Update does not simulate an idle drop.
		enabled = false;
	}

	/// <summary>
	/// Life leads to Flicker for FLICKER_TIME; Flicker calls Dispose, which sets Remove and
	/// restarts the timer; Remove deactivates the drop.
	/// </summary>
	private void TDComplete()
	{
		switch (_status)
		{
			case DropTDStatus.PickupDelay:
				StartLife();
				break;
			case DropTDStatus.Life:
				OnFlicker(true);
				_status = DropTDStatus.Flicker;
				_td.StartDelay(FLICKER_TIME);
				break;
			case DropTDStatus.Flicker:
				Dispose(false);
				break;
			case DropTDStatus.Remove:
				Remove();
				break;
			default:
				break;
		}
	}

    void Update()
    {

		// Gravity, for example 20 * 0.02 s takes 0.4 off y velocity per frame.
		_velocity -= V_UP*_dropSpeed * GameDelta.g_playerDTime;
		if (!_pulled&&_isInbounds)
		{
			// Horizontal drag applies only when the drop is free and on screen; at dt 0.02, x is
			// scaled by 0.984.
			_velocity.x *= 1f - (XDAMP_CONTINUOUS * GameDelta.g_playerDTime);
		}

		Vector2 pos=transform.position+(Vector3)(_velocity*GameDelta.g_playerDTime);

		if(!_isInbounds)
		{
			// Once the drop is inside the bounds this stays true, so drops released off screen
			// skip damping until they enter.
			_isInbounds = pos.x>GameCamera.Instance.MinX && pos.x<GameCamera.Instance.MaxX;
		}

		if(pos.y<FLOOR_HEIGHT)
		{
			pos.y=FLOOR_HEIGHT;
			if(!_firstHitGround)
			{
				_firstHitGround = true;
				OnFirstHitGround();
			}

			float xVel = _bounceDamp.x;

			if (_pulled || !_isInbounds)
				xVel = 1;

			// On a bounce, y is flipped and scaled, so -10 becomes 4.25. x keeps full speed while
			// pulled or off screen.
			_velocity=new Vector2(_velocity.x*xVel,-_velocity.y*_bounceDamp.y);
			// A speed under about 0.14 (sqrMagnitude 0.02) settles the drop and stops Update.
			// Pulled drops never settle.
			if(!_pulled&& _velocity.sqrMagnitude<DISABLE_EPSILON)
			{
				_velocity.x=0;
				_velocity.y=0;
				enabled=false;
			}
			OnDropBounce(_velocity);
		}

		// x is flipped only when moving outward, so a drop past an edge is not flipped back and
		// forth each frame.
		if ((_velocity.x > 0 && pos.x > GameCamera.Instance.MaxX) ||
			(_velocity.x < 0 && pos.x < GameCamera.Instance.MinX))
			_velocity.x *= -1f;

		transform.position = new Vector3(pos.x,pos.y,_depth);
	}

	public void Release(Vector2 pos, Vector2 momentum,bool collectDelay = false)
	{
		enabled=true;
		_isInbounds=false;
		_disposed = false;
		_pulled = false;
		// A lifetime of -1 or below means no expiry: the timer is stopped and the drop lives until
		// picked up or removed.
		if (_lifeTime > -1)
		{
			if (collectDelay)
			{
				collider2D.enabled = false;
				_status = DropTDStatus.PickupDelay;
				// The collider stays off for 0.75 s; StartLife turns it back on.
				_td.StartDelay(0.75f);
			}
			else
			{
				StartLife();
			}
		}
		else
		{
			_td.StopDelay();
		}

		_velocity=Vector2.zero;
		_firstHitGround=false;
		_velocity = momentum;

		transform.position = pos;
		// A drop released past an edge gets x velocity equal to its overshoot, for example +3 at 3
		// past MaxX. The first Update's edge check flips it to -3, so it drifts back in.
		if (pos.x > GameCamera.Instance.MaxX)
		{
			_velocity.x = pos.x - GameCamera.Instance.MaxX;
		}
		else if (pos.x < GameCamera.Instance.MinX)
		{
			_velocity.x = pos.x - GameCamera.Instance.MinX;
		}
		OnDropReleased();
	}

	public void PickUp(PlayerBehaviour player)
	{
		if (!_disposed)
		{
			// Disposing first sets _disposed, so a second PickUp cannot raise OnItemPickedUp
			// again.
			Dispose(true);
			OnItemPickedUp(player);
		}
	}

	public void Dispose(bool pickedUp)
	{
		if (!_disposed)
		{
			_disposed = true;
			OnFlicker(false);
			_status = DropTDStatus.Remove;
			_td.StartDelay(pickedUp ? _removeDelayPickup : _removeDelay);
			OnDropDisposed(this);
		}
	}

	public void Remove()
	{
		// Dispose runs first so a drop removed directly, as on reroll, still raises OnDropDisposed
		// if it had not yet.
		Dispose(false);
		gameObject.SetActive(false);
		OnFlicker(false);
		OnDropRemoved();
	}

	private void StartLife()
	{
		collider2D.enabled = true;
		_status = DropTDStatus.Life;

		// The ItemLifetime stat adds hundredths of a second; 6.5 plus a stat of 150 gives 8 s.
		_td.StartDelay(_lifeTime + (_useBonusLifetime ? (UserData.Instance.TotalAttributes.GetStat(StatType.ItemLifetime).Value/100f) : 0));
	}

	public float RemoveDelayPickup
	{
		get { return _removeDelayPickup; }
	}

	public Vector2 Velocity
	{
		set{_velocity = value;}
		get{return _velocity;}
	}

	public bool Pulled
	{
		get{return _pulled;}
		// Setting Pulled re-enables Update even for a drop that had settled.
		set{_pulled=value;enabled=true;}
	}
}
