// Profiles and levels: the Menu's profile slots, the player's name, level and skill points, and the HUD's level-up popup and level.
using UnityEngine;

public static partial class Scenes
{
    private const int ProfileSlots = 3;

    /// <summary>
    /// The Menu's profile corner: the selected player's name, level and skill points (hidden at
    /// zero, popping when they change), and one slot per player index.
    /// </summary>
    static partial void AddProfiles(GameObject menuUi)
    {
        GameObject profile = Obj("Profile", menuUi);
        profile.Add<UIPlayerName>("_lblLevel", Label(profile, "ProfileName", ""));
        OptionLabel(profile, "ProfileLevel", DataOptions.Level, true);
        OptionLabel(profile, "ProfileSkillPoints", DataOptions.SkillPoints, false);
        for (int i = 0; i < ProfileSlots; i++)
        {
            Button b = SfxBtn(profile, "Slot" + i);
            GameObject slot = b.gameObject;
            UISprite frame = Obj("Slot" + i + "Frame", slot).Add<UISprite>("color", Color.gray);
            slot.Add<PlayerSelectButton>("_btn", b, "_player", i, "_lbl", slot.GetComponent<UILabel>(), "_level", Label(slot, "Slot" + i + "Level", ""),
                "_best", Label(slot, "Slot" + i + "Best", ""), "_spriteCol", frame, "_allSprites", new[] { frame },
                "_selectSprites", new[] { Obj("Slot" + i + "Selected", slot).Add<UISprite>() });
        }
    }

    /// <summary>
    /// The HUD's level-up popup (the skill points gained, with stars and a sound) and the player's
    /// level beside the XP bar.
    /// </summary>
    static partial void AddLevelUp(UIPlayer hud, PlayerBehaviour player)
    {
        GameObject popup = Obj("LevelUp", hud.gameObject);
        Label(popup, "LevelUpTitle", "Level up!");
        popup.Add<LevelupPopUp>("_label", Label(popup, "LevelUpPoints", ""), "_anim", Anim(popup, "Open", 0.25f),
            "_vfx", Obj("LevelUpStars", popup).Add<VFX>(), "_audio", Sfx("LevelUp"));
        OptionLabel(hud.gameObject, "LevelLabel", DataOptions.Level, true);
    }

    /// <summary>
    /// A label showing one DataOptions value that pops (a scale tween) whenever the value changes.
    /// </summary>
    private static void OptionLabel(GameObject parent, string name, DataOptions option, bool showZero)
    {
        GameObject go = Obj(name + "Holder", parent);
        UILabel label = Label(go, name, "");
        go.Add<UIDataOptionLabel>("_option", option, "_lblLevel", label, "_showZero", showZero);
        go.Add<AnimOnDataOption>("_option", option, "_tween", label.gameObject.Add<TweenScale>("from", Vector3.one * 1.5f, "duration", 0.3f, "enabled", false));
    }
}
