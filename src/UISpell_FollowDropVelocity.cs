/*
 * Spins a spell icon while it belongs to a dropped item, and returns it to its animated, starting
 * rotation once it follows a transform. OnDropSet enables Update with a random orientation and a
 * random spin of up to 500 on each axis. Each bounce replaces that spin with a roll around Z taken
 * from the drop's horizontal velocity. OnTransformSet disables the component, whose OnDisable
 * restores the starting rotation, and replays the animation.
 */
using UnityEngine;

[RequireComponent(typeof(UISpell))]
public class UISpell_FollowDropVelocity : MonoBehaviour 
{
	private const float START_SPIN_FORCE 	= 500f;
	private const float VELOCITY_AMPLIFY 	= 100f;

	private Animation 	_anim;
	private Quaternion _initRot;

	private Drop	_d;

	private Vector3 _v;

	private Transform transform;

	private void Awake()
	{
		_anim = GetComponent<Animation>();

		transform = base.transform;

		_initRot = transform.rotation;

		UISpell uis = GetComponent<UISpell>();

		uis.OnDropSet 		+= OnDropSet;
		uis.OnTransformSet 	+= OnTransformSet;

		this.enabled = false;
	}

	private void OnDestroy()
	{
		UISpell uis = GetComponent<UISpell>();
		
		uis.OnDropSet 		-= OnDropSet;
		uis.OnTransformSet 	-= OnTransformSet;
	}

	private void OnDisable()
	{
		transform.rotation = _initRot;
	}
	
	private void OnTransformSet(Transform t)
	{
		this.enabled = false;
		_anim.Play();
	}

	private void OnDropSet( Drop d )
	{


		this.enabled = true;
		_anim.Stop();

		transform.rotation = Quaternion.Euler(new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)));

		_d = d;

		_v = new Vector3(Random.Range(-START_SPIN_FORCE,START_SPIN_FORCE)
		                 ,Random.Range(-START_SPIN_FORCE,START_SPIN_FORCE)
		                 ,Random.Range(-START_SPIN_FORCE,START_SPIN_FORCE));

		_d.OnDropBounce += OnDropBounce;
		_d.OnDropRemoved += OnDropRemoved;


	}

	private void OnDropRemoved()
	{
		// Unsubscribes when the drop is removed; _d itself is kept.
		_d.OnDropBounce -= OnDropBounce;
		_d.OnDropRemoved -= OnDropRemoved;
	}

	private void OnDropBounce( Vector2 velocity )
	{


		// Reads _d.Velocity rather than the velocity argument: a horizontal speed of 2 gives a Z
		// spin of -200.
		_v = new Vector3(0f,0f,- _d.Velocity.x * VELOCITY_AMPLIFY);
	}

	private void Update()
	{
		// Scaled by the player time delta from GameDelta, so the spin follows that timing.
		transform.Rotate(_v * GameDelta.g_playerDTime,Space.World);
	}
}
