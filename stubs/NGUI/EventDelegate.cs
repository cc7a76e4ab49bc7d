// Stand-in for NGUI (EventDelegate): a method named on a target, called by reflection.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	private readonly MonoBehaviour _target;
	private readonly string _methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		_target = target;
		_methodName = methodName;
	}

	public void Execute()
	{
		if (_target == null) return;
		MethodInfo m = _target.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (m != null) m.Invoke(_target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A copy, so delegates may remove themselves while running.
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
