/*
 * Follows a MenuOffsetTransform by how far it has moved since Awake. For example, if it moves by
 * (0,2,0), this object goes to its own start plus (0,2,0).
 */
using UnityEngine;

public class MenuOffsetWithTransform : MonoBehaviour
{
	[SerializeField]
	MenuOffsetTransform _offsetTransform;

	Vector3 _initPos;
	Vector3 _initOffset;

	void Awake()
	{
		_initPos = transform.position;
		_offsetTransform.OnTransformMoved += OnTransformMoved;
		_initOffset = _offsetTransform.Position;
	}
	void OnDestroy()
	{
		_offsetTransform.OnTransformMoved -= OnTransformMoved;
	}
	void OnTransformMoved()
	{
		transform.position = _initPos + (_offsetTransform.Position - _initOffset);
	}
}
