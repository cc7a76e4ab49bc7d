/*
 * Sets the Animator's Speed parameter from the controller's movement events and stops the Animator
 * while the game is paused. Awake applies the current pause state straight away.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
public class PlayerAnimations : MonoBehaviour 
{
	Animator _anim;
	[SerializeField]
	PlayerController _controller;

	#region MonoBehaviour
	void Awake () 
	{
		_anim = GetComponent<Animator>();
		_controller.OnUpdateMovement += OnMovementUpdated;

		GameDelta.OnPaused += OnGamePaused;
		OnGamePaused(GameDelta.g_isPaused);
	}

	void OnDestroy()
	{
		_controller.OnUpdateMovement -= OnMovementUpdated;
		GameDelta.OnPaused -= OnGamePaused;
	}

	void OnGamePaused(bool pause)
	{
		_anim.speed = pause ? 0 : 1;
	}
	#endregion

	void OnMovementUpdated()
	{
		if(_controller.g_hAxis != 0)
		{
			// Moving toward the side the cursor is on plays forward (1), while moving away from it
			// plays backward (-1). For example, axis -1 with the cursor on the right gives -1.
			if((_controller.MousePos == PlayerMousePos.Left && _controller.g_hAxis < 0) || 
			   (_controller.MousePos == PlayerMousePos.Right && _controller.g_hAxis > 0))
			{
				_anim.SetFloat("Speed", 1f);
			}
			else
			{
				_anim.SetFloat("Speed", -1f);
			}
		}
		else
		{
			_anim.SetFloat("Speed", 0f);
		}
	}
}
