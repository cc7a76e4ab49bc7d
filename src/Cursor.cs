/*
 * Moves a cursor object to follow the mouse in world space once a camera is set, hiding the system
 * cursor, and passes the current player to listeners through an event.
 */
using UnityEngine;

public class Cursor : MonoBehaviour 
{
	public event System.Action<PlayerBehaviour> OnPlayerSet;

	private static readonly Vector3 OFFSET = Vector3.forward;

	private Camera _cam;
	private Transform transform;

	void Awake()
	{
		transform = base.transform;
		Screen.showCursor = false;
        enabled = false;
	}

	void LateUpdate()
	{
		// Until SetCamera runs, the component stays disabled, so _cam is never used while null.
		transform.position = _cam.ScreenToWorldPoint(Input.mousePosition) + OFFSET;
	}

	public void SetPlayer(PlayerBehaviour player)
	{
		if (OnPlayerSet != null)
		{
			OnPlayerSet(player);
		}
	}

	public void SetCamera(Camera cam)
	{
		_cam = cam;
		enabled = true;
	}
}
