/*
 * Shows one data option's value in a label, refreshing from the option's listener callback and
 * once in Start.
 */
using UnityEngine;

public class UIDataOptionLabel : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	bool _hidden;
	#endregion

	#region Protected
	[SerializeField]
	DataOptions _option;

	[SerializeField]
	UILabel _lblLevel;

	[SerializeField]	//If zero, keep showing
	bool _showZero = true;


	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	//=======================================================
	void Awake ()
	//=======================================================
	{
		UserData.AddOptionListener(_option, UpdateSkillPoints);
	}

	void OnDestroy ()
	{
		UserData.RemoveOptionListener(_option, UpdateSkillPoints);
	}

	void Start ()
	{
		UpdateSkillPoints();
	}

	void UpdateSkillPoints ()
	{
		int sp = UserData.Instance.GetOptionValue(_option);

		// With _showZero false, a zero or negative value hides the label, and the _hidden flag
		// makes it reactivate only after it was hidden.
		if (sp > 0 || _showZero)
		{
			if (_hidden)
			{
				_hidden = false;
				NGUITools.SetActive(_lblLevel.gameObject, true);
			}

			_lblLevel.text = sp.ToString();
		}
		else
		{
			NGUITools.SetActive(_lblLevel.gameObject, false);
			_hidden = true;	
		}
	}

	#endregion
	#region Protected
	#endregion
	#endregion
}
