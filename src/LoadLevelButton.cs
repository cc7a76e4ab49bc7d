using UnityEngine;

//Attached to a GameObject with a UI collider that loads a specified levelName
[RequireComponent(typeof(Button))]
public class LoadLevelButton : MonoBehaviour
{
	public Levels _levels = Levels.Game;

	void Awake()
	{
		GetComponent<Button>().OnButtonPress += OnClickBtn;
	}
	void OnDestroy()
	{
		GetComponent<Button>().OnButtonPress -= OnClickBtn;
	}

	void OnClickBtn(bool press)
	{
		if (press)
		{
			// Without a stored player name, any level but the menu asks for a name instead of
			// loading.
			if (string.IsNullOrEmpty(UserData.Instance.GetOptionStringValue(DataString.PlayerName)) && _levels != Levels.Menu)
				MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true);
			else 
				Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, _levels);
		}
	}
}
