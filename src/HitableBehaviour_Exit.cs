/*
 * Behaviour base that counts calls to IncreaseCount and, once a randomly drawn target is reached,
 * asks the manager to switch to a set exit state. Count and target reset on init, and then either
 * on each enable or on enemy reset, depending on two flags.
 */
using UnityEngine;

public class HitableBehaviour_Exit : HitableBehaviour
{
	[SerializeField]
	private CustomMidevik.MinMaxIntValue _count;
	[SerializeField]
	private HitableBehaviourState _exitState;

	private int _newCount;
	private int _currentCount;
	private bool _exited;

	[SerializeField]
	private bool _resetCountOnEnable = true;
	[SerializeField]
	private bool _resetCountOnObjReset = true;
	[SerializeField]
	private bool _enemyMustBeVisible = true;

	protected override void OnBehaviourDestroy()
	{
		base.OnBehaviourDestroy();

		if (Obj!=null && !_resetCountOnEnable && _resetCountOnObjReset)
			Obj.OnObjectReset-=OnEnemyReset;
	}

	protected override void OnInit()
	{
		// Subscribes only when resets come from the enemy rather than from enabling;
		// OnBehaviourDestroy removes it under the same test.
		if (!_resetCountOnEnable && _resetCountOnObjReset)
			Obj.OnObjectReset+=OnEnemyReset;

		ResetExitBehaviour();
	}

	protected override void OnEnableBehaviour(bool en)
	{
		if (en && _resetCountOnEnable)
			ResetExitBehaviour();
	}

	private void OnEnemyReset()
	{
		ResetExitBehaviour();
	}

	private void ResetExitBehaviour()
	{
		_currentCount = 0;
		_newCount = _count.RandomValue;
		_exited = false;
	}

	//Count up and switch to the exit state once the target count is reached
	protected void IncreaseCount()
	{
		if (Obj.HasAppearedOnce || !_enemyMustBeVisible)
		{
			_currentCount++;

			// With a target of 3 the third counted call switches state; while visibility is
			// required, calls before the enemy first appears are not counted.
			if (_currentCount>=_newCount)
			{
				Manager.StartBehaviour(_exitState);
				_newCount = _count.RandomValue;
				_exited = true;
				_currentCount = 0;
			}
		}
	}

	protected bool HasExited { get { return _exited; } }
	protected bool EnemyMustBeVisible { get { return _enemyMustBeVisible; } }
}
