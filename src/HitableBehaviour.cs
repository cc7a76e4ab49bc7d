/*
 * Runs interchangeable enemy behaviours as child objects. A container instantiates its holder
 * prefabs under the enemy and initialises each one, which deactivates it; the manager then asks a
 * container to enable one holder at random. Each holder relays init, enable, pause and freeze to
 * the HitableBehaviour components on its own object through events, and listens to the enemy's
 * freeze event and GameDelta's pause event only while enabled.
 */
using UnityEngine;

[RequireComponent(typeof(HitableBehaviourHolder))]
public abstract class HitableBehaviour : MonoBehaviour
{
	private HitableBehaviourManager _manager;
	private bool _pauseEnableSave;
	private bool _isEnabled;
	private Abstract_Enemy _obj;

	protected abstract void OnInit();
	protected abstract void OnEnableBehaviour(bool en);

	void Awake()
	{
		HitableBehaviourHolder holder = GetComponent<HitableBehaviourHolder>();
		holder.OnBehaviourInit+=Init;
		holder.OnEnableBehaviour+=EnableBehaviour;
		holder.OnGamePaused+=OnGamePaused;
		holder.OnObjFrozen+=OnObjFrozen;
		enabled=false;
	}

	void OnDestroy()
	{
		HitableBehaviourHolder holder = GetComponent<HitableBehaviourHolder>();
		holder.OnBehaviourInit-=Init;
		holder.OnEnableBehaviour-=EnableBehaviour;
		holder.OnGamePaused-=OnGamePaused;
		holder.OnObjFrozen-=OnObjFrozen;
		OnBehaviourDestroy();
	}

	protected virtual void OnObjFrozen(bool frozen)
	{
		enabled = !frozen;
	}

	protected virtual void OnBehaviourDestroy()
	{
	}

	private void Init(Abstract_Enemy obj, HitableBehaviourManager manager)
	{
		_obj = obj;
		_manager = manager;
		OnInit();
	}

	//Remember the enabled state while paused
	private void OnGamePaused(bool pause)
	{
		if (pause)
		{
			// The saved flag is what unpausing restores, so a behaviour that was frozen when the
			// pause began stays off afterwards.
			_pauseEnableSave = enabled;
			enabled = false;
		}
		else
		{
			enabled = _pauseEnableSave;
		}
	}

	private void EnableBehaviour(bool en)
	{
		// Also overwrites the pause save, so a switch made while paused survives the unpause.
		_pauseEnableSave = en;
		enabled = en;
		_isEnabled = en;
		OnEnableBehaviour(en);
	}

	protected HitableBehaviourManager Manager { get { return _manager; } }
	protected Abstract_Enemy Obj { get { return _obj; } }
	protected bool IsEnabled { get { return _isEnabled; } }
}

[System.Serializable]
public class HitableBehaviourContainer
{
	[SerializeField]
	private HitableBehaviourState _state;
	public HitableBehaviourState BehaviourState { get { return _state; } }

	[SerializeField]
	private HitableBehaviourHolder[] _pBehaviours;
	private HitableBehaviourHolder[] _behaviours;

	private HitableBehaviourHolder _previousBehaviour;

	public void CreateBehaviours(Abstract_Enemy obj, HitableBehaviourManager manager)
	{
		// Each enemy gets its own copies; the serialized array is only the source.
		_behaviours = new HitableBehaviourHolder[_pBehaviours.Length];

		for (int i = 0; i < _pBehaviours.Length; i++)
		{
			_behaviours[i] = ((GameObject)GameObject.Instantiate(_pBehaviours[i].gameObject, obj.transform.position, Quaternion.identity)).GetComponent<HitableBehaviourHolder>();
			_behaviours[i].transform.parent = obj.transform;
			// Init raises the init event, then deactivates the copy until it is picked.
			_behaviours[i].Init(obj, manager);
		}
	}

	public void StopBehaviour()
	{
		if (_previousBehaviour != null)
			_previousBehaviour.EnableBehaviour(false);
	}

	public void SetMainBehaviour(HitableBehaviourManager manager)
	{
		int count = _behaviours.Length;

		if (count>0)
		{
			//Randomly switch behaviours
			_previousBehaviour = _behaviours[Random.Range(0, count)];
			_previousBehaviour.EnableBehaviour(true);
		}
	}
}

public class HitableBehaviourHolder : MonoBehaviour
{
	public event System.Action<Abstract_Enemy,HitableBehaviourManager> OnBehaviourInit;
	public event System.Action<bool> OnEnableBehaviour;
	public event System.Action<bool> OnGamePaused;
	public event System.Action<bool> OnObjFrozen;

	private bool _behaviourEnabled;

	private Abstract_Enemy _enemy;

	public void Init(Abstract_Enemy obj, HitableBehaviourManager manager)
	{
		_enemy = obj;

		if (OnBehaviourInit!=null)
			OnBehaviourInit(obj,manager);

		gameObject.SetActive(false);
	}

	//Enable/disable behaviours
	public void EnableBehaviour(bool enable)
	{
		// Acts only on a real change of state, and only when some behaviour listens; otherwise the
		// object keeps its current active state.
		if (enable!=_behaviourEnabled && OnEnableBehaviour != null)
		{
			_behaviourEnabled = enable;

			// Activated before the event is raised; the enemy and pause subscriptions below are
			// added and removed in step with the same flag.
			gameObject.SetActive(enable);
			OnEnableBehaviour(enable);

			if (enable)
			{
				_enemy.OnObjectFrozen+=OnObjFrozen;
				GameDelta.OnPaused+=OnGamePaused;
			}
			else
			{
				_enemy.OnObjectFrozen-=OnObjFrozen;
				GameDelta.OnPaused-=OnGamePaused;
			}
		}
	}

}
