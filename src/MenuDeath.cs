/*
 * Death menu, hidden in Start and shown with the "MenuDrop" animation on PLAYER_DEATH. Restart and
 * the skill button play "MenuClimbUp" and open the dragon or skill mini menu. Closing either of
 * those menus drops this one back down. Quit loads the menu level, and every button plays the
 * shared sound first.
 */
using UnityEngine;

public class MenuDeath : MonoBehaviour
{
	[SerializeField]
	Button _restart;
	[SerializeField]
	Button _quit;
	[SerializeField]
	Button _btnSkillMenu;
	[SerializeField]
	Animation _anim;
	[SerializeField]
	SoundCommon _sound = SoundCommon.MenuButtonConfirm;

	void Awake()
	{
		Messenger.AddListener(Messages.PLAYER_DEATH, Show);
		MenuSkill.AddMiniMenuListener(MiniMenu.SkillMenu, OnShowSkillMenu);
		MenuSkill.AddMiniMenuListener(MiniMenu.DragonMenu, OnShowSkillMenu);

		// Assigned with = rather than +=, so these handlers replace any others on the buttons and
		// need no removal in OnDestroy.
		_restart.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); GoToDragonMenu(); } };
		_quit.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, Levels.Menu); } };
		_btnSkillMenu.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); GoToSkillMenu(); } };
	}
	void OnDestroy()
	{
		Messenger.RemoveListener(Messages.PLAYER_DEATH, Show);
		MenuSkill.RemoveMiniMenuListener(MiniMenu.SkillMenu, OnShowSkillMenu);
		MenuSkill.RemoveMiniMenuListener(MiniMenu.DragonMenu, OnShowSkillMenu);
	}
	void Start()
	{
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// Serves both the skill and dragon menus, and reacts only when one of them closes.
	/// </summary>
	void OnShowSkillMenu(bool open)
	{
		if (!open)
			BackFromSkillMenu();
	}
	void Show()
	{
		NGUITools.SetActive(gameObject, true);
		_anim.Play("MenuDrop");
	}
	void BackFromSkillMenu()
	{
		_anim.Play("MenuDrop");
	}
	void GoToSkillMenu()
	{
		_anim.Play("MenuClimbUp");
		MenuSkill.OpenMiniMenu(MiniMenu.SkillMenu, true);
	}
	void GoToDragonMenu()
	{
		_anim.Play("MenuClimbUp");
		MenuSkill.OpenMiniMenu(MiniMenu.DragonMenu, true);
	}
}
