/*
 * A tutorial behaviour that counts the object's horizontal direction changes while it is enabled.
 * On reaching the set count, it plays its sounds, releases a drop at the object's position with no
 * velocity and switches to the exit state.
 */
using UnityEngine;

public class _TutBe_DropOnDirxChange : HitableBehaviour
{
	#region Object code properties
	[SerializeField]
	private Drop _drop;

	[SerializeField]
	private AudioClipMidevik[] _audio;

	private int _numChanges;

    [SerializeField]
    private int _dirChanges = 2;
    [SerializeField]
    private HitableBehaviourState _exitState = HitableBehaviourState.Movement_1;
	#endregion

	protected override void OnInit()
	{
	}

	protected override void OnEnableBehaviour(bool en)
	{
		if (en)
		{
			// Counting restarts each time the behaviour is enabled.
			_numChanges = 0;
			Obj.OnObjectDirXChange += OnDirxChange;
		}
		else
		{
			Obj.OnObjectDirXChange -= OnDirxChange;
		}
	}

	private void OnDirxChange(int dir)
	{
		// Changes before the object has first appeared are not counted.
		if (Obj.HasAppearedOnce)
		{
			_numChanges++;
			if (_numChanges >= _dirChanges)
			{
				for (int i = 0; i < _audio.Length; i++)
				{
					SoundManager.Instance.PlaySound(_audio[i]);
				}

				GameObject go = GameObjectFactory.GetObjectInstance(_drop.gameObject, false);
				Drop d = go.GetComponent<Drop>();
				d.Release(Obj.TransformContainer.position, Vector2.zero, false);

				// Starting the exit state is expected to disable this behaviour and so remove the
				// listener.
				Manager.StartBehaviour(_exitState);		
			}
		}
	}
}
