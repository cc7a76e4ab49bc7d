/*
 * Switches an enemy between behaviour states. Awake builds every container's behaviours and files
 * each container in a table indexed by its state's enum value; death, reset, charm and
 * StartBehaviour all go through ChangeBehaviour, which stops the running container's holder and
 * enables a random holder of the new state's container.
 */
using UnityEngine;

[RequireComponent(typeof(Abstract_Enemy))]
public class HitableBehaviourManager : MonoBehaviour
{
	[SerializeField]
	private HitableBehaviourContainer[] _behaviours;

	/// <summary>
	/// The table size is the number of enum names, so state values must run from 0 to count-1 to
	/// index it.
	/// </summary>
	private static readonly int BEHAVIOUR_STATE_COUNT = System.Enum.GetNames(typeof(HitableBehaviourState)).Length;

	private Abstract_Enemy _obj;

	private HitableBehaviourContainer[] _states;

	private HitableBehaviourContainer _prevMainBehaviour;

	void Awake()
	{
		_obj = GetComponent<Abstract_Enemy>();

		_states = new HitableBehaviourContainer[BEHAVIOUR_STATE_COUNT];

		for (int i=0;i<_behaviours.Length;i++)
		{
			_behaviours[i].CreateBehaviours(_obj, this);
			// A later container with the same state replaces the earlier one here.
			_states[(int)_behaviours[i].BehaviourState] = _behaviours[i];
		}

		_obj.OnObjectDisposed+=OnDeath;
		_obj.OnObjectReset+=OnReset;
		_obj.OnObjectCharmed+=OnCharmed;
	}

	void OnDestroy()
	{
		_obj.OnObjectDisposed-=OnDeath;
		_obj.OnObjectReset-=OnReset;
		_obj.OnObjectCharmed-=OnCharmed;

		//Stop main behaviour
		if (_prevMainBehaviour!=null)
			_prevMainBehaviour.StopBehaviour();
	}

	public void StartBehaviour(HitableBehaviourState state)
	{
		ChangeBehaviour(state);
	}

	private void OnDeath()
	{
		ChangeBehaviour(HitableBehaviourState.Death);
	}

	//Everything has been reset
	private void OnReset()
	{
		ChangeBehaviour(HitableBehaviourState.Default);
	}

	private void OnCharmed(bool charmed)
	{
		// Charming mid-attack drops back to Default at once; non-attack states are left as they
		// are.
		if (charmed && _obj.g_isAlive && _prevMainBehaviour!=null && IsAttackState(_prevMainBehaviour.BehaviourState))
		{
			ChangeBehaviour(HitableBehaviourState.Default);
		}
	}

	//Change the main behaviours
	private void ChangeBehaviour(HitableBehaviourState state)
	{
		//If Enemy is charmed, always switch back to default on attacks
		if (_obj.IsCharmed && IsAttackState(state))
		{
			state = HitableBehaviourState.Default;
		}

		// A state with no container leaves the current behaviour running.
		if (_states[(int)state] != null)
		{
			//Stop previous behaviour
			if (_prevMainBehaviour!=null)
				_prevMainBehaviour.StopBehaviour();

			_prevMainBehaviour = _states[(int)state];

			_prevMainBehaviour.SetMainBehaviour(this);
		}
	}

	private bool IsAttackState(HitableBehaviourState state)
	{
		switch (state)
		{
			case HitableBehaviourState.Attack_1:
				return true;
			case HitableBehaviourState.Attack_2:
				return true;
			case HitableBehaviourState.Attack_3:
				return true;
		}

		return false;
	}
}
