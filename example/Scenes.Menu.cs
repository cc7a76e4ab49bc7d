// The Menu scene and the Resources prefabs: the save key holder, the confirm box, the mini menus MenuSkill loads by name, the dragons and the drop tables.
using UnityEngine;

public static partial class Scenes
{
    private static Drop_Holder _allDrops;

    /// <summary>
    /// The main menu: play (with the tutorial offer), the mini menus, leaderboards and a link to
    /// more games. The options menu is loaded at once, so a new profile gets its volumes.
    /// </summary>
    private static void BuildMenu()
    {
        GameObject ui = MenuLevel();
        Obj("OptionsLoader", ui).Add<MiniMenuLoader>("_miniMenu", MiniMenu.OptionsMenu);
        Label(ui, "Title", "Dragon shooter");
        MenuButton(ui, "Play", MiniMenu.DragonMenu).Set("_offerTutorial", true);
        MenuButton(ui, "Skills", MiniMenu.SkillMenu);
        MenuButton(ui, "Stats", MiniMenu.StatsMenu);
        MenuButton(ui, "Options", MiniMenu.OptionsMenu);
        SfxBtn(ui, "Leaderboards").gameObject.Add<MiniMenuOpenLBButton>();
        SfxBtn(ui, "Workbench").gameObject.Add<LoadLevelButton>("_levels", Levels.Game_Workscene);
        SfxBtn(ui, "MoreGames").gameObject.Add<Button_Link>("_link", "https://example.com/games");
        AddProfiles(ui);
    }

    private static MiniMenuOpenButton MenuButton(GameObject ui, string name, MiniMenu menu)
    {
        return SfxBtn(ui, name).gameObject.Add<MiniMenuOpenButton>("_miniMenu", menu);
    }

    /// <summary>
    /// A button that plays the common confirm sound when pressed.
    /// </summary>
    public static Button SfxBtn(GameObject parent, string name)
    {
        Button b = Btn(parent, name, name);
        b.gameObject.Add<Button_SFX>();
        return b;
    }

    #region Resources

    private static void RegisterResources()
    {
        GameObject key = Prefab("ItemUserData");
        key.Add<TextMesh>("text", "example-key");
        Host.RegisterResource("ItemUserData", key);
        Host.RegisterResource("ConfirmBox", ConfirmBoxPrefab());

        GameObject coin = Prefab("Coin", DropLayer);
        coin.Add<CircleCollider2D>("radius", 0.3f, "isTrigger", true);
        coin.Add<Drop>("_pickUpType", PickUpType.Coin);
        GameObject drops = Prefab("AllDrops");
        _allDrops = drops.Add<Drop_Holder>("_coins", new[] { coin.Add<Drop_Coin>("_value", 1, "_initAmount", 10) });
        Host.RegisterResource("AllDrops", drops);

        Host.RegisterResource("FamiliarHolder", FamiliarHolder(DragonMenu()));
        NameMenu();
        OptionsMenu();
        GameObject skills = MiniMenuShell(MiniMenu.SkillMenu, "SkillsClose");
        GameObject stats = MiniMenuShell(MiniMenu.StatsMenu, "StatsClose");
        GameObject board = MiniMenuShell(MiniMenu.LeaderboardMenu, "BoardClose");
        GameObject boardSelect = MiniMenuShell(MiniMenu.LeaderboardSelectMenu, "BoardSelectClose");
        AddStore(skills);
        AddStats(stats);
        AddLeaderboards(board, boardSelect);
    }

    /// <summary>
    /// The shared yes/no dialog.
    /// </summary>
    private static GameObject ConfirmBoxPrefab()
    {
        GameObject root = Prefab("ConfirmBox", Gui);
        UISprite shade = Obj("Shade", root).Add<UISprite>("color", new Color(0f, 0f, 0f, 0.5f));
        GameObject box = Obj("Box", root);
        root.Add<ConfirmBox>("_title", Label(box, "Question", ""), "_positioner", box.transform, "_shadeSprite", shade,
            "_confirm", SfxBtn(box, "Confirm"), "_btnsCancel", new[] { SfxBtn(box, "Cancel") });
        return root;
    }

    /// <summary>
    /// A mini menu prefab in Resources under its MiniMenu name, with its MenuSkill and close button.
    /// </summary>
    public static GameObject MiniMenuShell(MiniMenu menu, string closeButton)
    {
        GameObject root = Prefab(menu.ToString(), Gui);
        root.Add<MenuSkill>("_fadeTime", 0.25f, "_btnClose", closeButton != null ? SfxBtn(root, closeButton) : null);
        Host.RegisterResource(menu.ToString(), root);
        return root;
    }

    /// <summary>
    /// The dragon picker before a run: dragon buttons, the picked dragon's name and the button that
    /// starts the Game level.
    /// </summary>
    private static GameObject DragonMenu()
    {
        GameObject menu = MiniMenuShell(MiniMenu.DragonMenu, "DragonClose");
        Button go = SfxBtn(menu, "Go");
        go.gameObject.Add<LoadLevelButton>("_levels", Levels.Game);
        menu.Add<MenuDragons>("_btnDisable", go, "_btnNotAvailable", Label(menu, "NotAvailable", "Locked"), "_name", Label(menu, "DragonName", ""),
            "_bkgSprite", Obj("DragonBackground", menu).Add<UISprite>());
        DragonButton(menu, 0);
        return menu;
    }

    /// <summary>
    /// A dragon's button in the picker, showing its best wave.
    /// </summary>
    public static MenuDragonsBtn DragonButton(GameObject dragonMenu, int dragon)
    {
        Button b = SfxBtn(dragonMenu, "Dragon" + dragon);
        GameObject go = b.gameObject;
        return go.Add<MenuDragonsBtn>("_btn", b, "_dragonNumber", dragon, "_selectSprite", Obj("Selected", go).Add<UISprite>(),
            "_highscoreDragon", Label(go, "BestWave" + dragon, ""), "_gradient", Obj("Gradient", go).Add<UISprite>(),
            "_display", Preview(go));
    }

    private static UISpellDisplay Preview(GameObject parent)
    {
        GameObject go = Obj("Preview", parent);
        return go.Add<UISpellDisplay>("_followTransform", go.transform);
    }

    /// <summary>
    /// Name entry for a new profile: type into Name, then confirm in the box.
    /// </summary>
    private static void NameMenu()
    {
        GameObject menu = MiniMenuShell(MiniMenu.PlayerNameMenu, null);
        Label(menu, "NamePrompt", "Your name?");
        menu.Add<PlayerNameMenu>("_input", Obj("Name", menu).Add<UIInput>(), "_submitBtn", SfxBtn(menu, "NameOk"));
    }

    /// <summary>
    /// Music and sound volume sliders; Ok keeps them and closes.
    /// </summary>
    private static void OptionsMenu()
    {
        GameObject menu = MiniMenuShell(MiniMenu.OptionsMenu, "OptionsOk");
        Label(menu, "OptionsTitle", "Options");
        menu.Add<OptionMenu>("_confirm", menu.GetComponentInChildren<Button>(), "_music", Volume(menu, "Music"), "_sfx", Volume(menu, "Sound"));
    }

    private static OptionSlider Volume(GameObject menu, string name)
    {
        GameObject go = Obj(name, menu);
        return go.Add<OptionSlider>("_scrollBar", go.Add<UIScrollBar>(), "_progressBar", Bar<UIProgressBar>(go, name + "Level", 1f),
            "valueAtZeroSprite", Obj(name + "Muted", go).Add<UISprite>());
    }

    #endregion
}
