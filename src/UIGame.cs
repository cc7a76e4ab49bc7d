/*
 * Declares a UI button field and the Awake and OnPausePress methods, whose bodies hold no
 * statements.
 */
using UnityEngine;

public class UIGame : MonoBehaviour
{
	#region VARIABLES
	#region Private
	#endregion

	#region Protected
	//private
	UIButton _buttonTest;
	#endregion
	#region Public
	#endregion
	#endregion

	#region CONSTRUCTOR
	#endregion

	#region FUNCTIONS
	#region Private
	void Awake()
	{
	}

	//=======================================================
	void OnPausePress()
	//=======================================================
	{
		
	}
	#endregion
	#region Protected
	#endregion
	#region Public
	#endregion
	#endregion
}
