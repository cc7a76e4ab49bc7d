/*
 * Shows the player's cash in a label. The label is filled at Awake, and on each cash update event
 * the text is rewritten and the scale tween is replayed from its start as a pulse.
 */
using UnityEngine;

public class UICashDisplay : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	#endregion

	#region Protected
	//Inspector
	[SerializeField]
	UILabel _cash;

	[SerializeField]
	TweenScale _tweenScale;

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
		_cash.text = UserData.Instance.Cash.ToString();
		UserData.OnCashUpdated += OnUpdateCash;
	}

	void OnDestroy()
	{
		UserData.OnCashUpdated -= OnUpdateCash;
	}

	void OnUpdateCash ()
	{
		_cash.text = UserData.Instance.Cash.ToString();
		_tweenScale.ResetToBeginning();
		_tweenScale.PlayForward();
	}

	#endregion
	#region Protected

	#endregion
	#endregion
}
