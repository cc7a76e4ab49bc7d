/*
 * On Awake, registers the assigned mini menu with MenuSkill through LoadMiniMenu.
 */
using UnityEngine;

public class MiniMenuLoader : MonoBehaviour {
	public MiniMenu _miniMenu;

	private void Awake () {
		MenuSkill.LoadMiniMenu(_miniMenu);
	}
}
