/*
 * Keeps a label showing the stored player name, setting it in Start and again whenever the
 * PlayerName string option changes; the listener lives from Awake to OnDestroy.
 */
using UnityEngine;

public class UIPlayerName : MonoBehaviour 
{
	[SerializeField] private UILabel _lblLevel;

	// Use this for initialization
	private void Awake()
	{
		UserData.AddOptionStringListener(DataString.PlayerName,UpdateName);
	}

	private void OnDestroy()
	{
		UserData.RemoveOptionStringListener(DataString.PlayerName,UpdateName);
	}

	// Use this for initialization
	void Start () 
	{
		UpdateName();
	}
	
	
	void UpdateName ()
	{
		_lblLevel.text = UserData.Instance.GetOptionStringValue(DataString.PlayerName);

	}

	
}
