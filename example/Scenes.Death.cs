// The player's end of a run: the revive (cheat death) on the player, the death menu in the HUD and the rewarded-video offer on it.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The run's stats are kept on the player and saved at its death. The revive lifts the
    /// ragdoll's root (the spine) with an aura. The death menu drops in over the HUD with restart,
    /// quit and the skill menu.
    /// </summary>
    static partial void AddDeathMenu(UIPlayer hud, PlayerBehaviour player)
    {
        GameObject spine = player.GetComponentsInChildren<Transform>().First(t => t.name == "Spine").gameObject;
        spine.Add<Collider>();
        player.gameObject.Add<PlayerGameStats>();
        player.gameObject.Add<PlayerCheatDeath>("_root", spine.Add<Rigidbody>("isKinematic", true),
            "_vfxAura", Prefab("ReviveAura").Add<VFX>(), "_vfxAuraReturn", Prefab("ReviveReturn").Add<VFX>());

        GameObject menu = Obj("DeathMenu", hud.gameObject);
        Label(menu, "DeathTitle", "Game over");
        Animation anim = Anim(menu, "MenuDrop", 0.5f);
        anim.AddClip(new AnimationClip { name = "MenuClimbUp", length = 0.5f }, "MenuClimbUp");
        menu.Add<MenuDeath>("_restart", Btn(menu, "DeathRestart", "Restart"), "_quit", Btn(menu, "DeathQuit", "Quit"),
            "_btnSkillMenu", Btn(menu, "DeathSkills", "Skills"), "_anim", anim);
    }

    /// <summary>
    /// The rewarded video's offer sits on the death menu, where a run's reward is rolled. The ad
    /// rolls a common or a rare item for waves 5 to 14: the rare table holds the uncommon items
    /// (not the dragon egg).
    /// </summary>
    static partial void AddAds(GameAds ads, UIPlayer hud)
    {
        ads.Set("_androidAppStoreID", "example-ads", "_testMode", true);
        Loot uncommon = _allDrops.GetLoot(DropType.Uncommon);
        _allDrops.GetLoot(DropType.Rare).Items = uncommon.Items.Where(d => d.GetComponent<UnlockFamiliarOnPickup>() == null).ToArray();
        GameObject bonus = Obj("AdBonus", hud.GetComponentInChildren<MenuDeath>().gameObject);
        GameObject offer = Obj("AdOffer", bonus);
        UISprite offerBkg = offer.Add<UISprite>();
        bonus.Add<VideoAdBonusDisplay>("_bonusDisplay", offerBkg, "_bkg", bonus.Add<UISprite>(), "_bkgBonusDisplay", offerBkg,
            "_bkgHeightBonus", 200, "_bkgHeightNoBonus", 100, "_rewardText", Label(offer, "AdText", "Watch a video for a bonus item"),
            "_btnReward", Btn(offer, "AdWatch", "Watch"), "_display", Preview(offer),
            "_rewardFg", Obj("AdItemFg", offer).Add<UISprite>(), "_rewardBkg", Obj("AdItemBkg", offer).Add<UISprite>());
    }
}
