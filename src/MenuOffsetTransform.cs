/*
 * Moves its transform to a given world position, then raises OnTransformMoved so that followers
 * can track it.
 */
using System;
using UnityEngine;

public class MenuOffsetTransform : MonoBehaviour
{
	public event Action OnTransformMoved;

	public void UpdatePos(Vector3 newPos)
	{
		transform.position = newPos;
		if (OnTransformMoved != null)
			OnTransformMoved();
	}

	public Vector3 Position { get { return transform.position; } }
}
