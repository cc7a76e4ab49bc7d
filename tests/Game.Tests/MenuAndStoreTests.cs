using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndStoreTests
{
    [Fact]
    public void MiniMenuOpensAndClosesWhilePausedAndTellsItsListenerBothTimes()
    {
        Rig.Fresh();
        Host.RegisterResource(MiniMenu.OptionsMenu.ToString(), Host.CreatePrefab("Options").AddComponent<MenuSkill>().gameObject);
        List<bool> told = new List<bool>();
        System.Action<bool> listener = told.Add;
        MenuSkill.AddMiniMenuListener(MiniMenu.OptionsMenu, listener);

        // The pause button's toggle; then the pause menu's settings button opens the menu.
        GameDelta.TogglePause();
        MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, true);
        MenuSkill menu = Host.LiveObjects.Select(g => g.GetComponent<MenuSkill>()).Single(m => m != null);
        Host.Run(1f);
        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal(0f, menu.FadePercent);

        MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, false);
        Host.Run(1f);
        MenuSkill.RemoveMiniMenuListener(MiniMenu.OptionsMenu, listener);

        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(new[] { true, false }, told);
        Assert.Empty(Rig.Errors);
    }

    [Fact]
    public void StoreBuysAndSellsASkillLevelWithPointsAndSavedLevelFollowing()
    {
        Rig.Fresh();
        UserData.Instance.OptionSet(DataOptions.SkillPoints, 5);
        new GameObject("Sounds").AddComponent<SoundFactory>();

        // The skill page: a FireRate skill of two levels costing 2 then 3, and its info window.
        GameObject store = new GameObject("Store");
        store.SetActive(false);
        GameObject skill = new GameObject("FireRate");
        skill.transform.parent = store.transform;
        skill.AddComponent<PurchaseButtonUIItem>()._objDisplay = Host.CreatePrefab("Display").AddComponent<UISpell>();
        PurchaseButton button = skill.AddComponent<PurchaseButton>();
        Host.SetField(button, "_stat", StatType.FireRate);
        Host.SetField(button, "_statAmount", 10);
        Host.SetField(button, "_costs", new[] { 2, 3 });

        PurchaseInfoWindow window = new GameObject("Info").AddComponent<PurchaseInfoWindow>();
        foreach (string label in new[] { "_title", "_description", "_lblPrice", "_lblSell", "_lblCurrent", "_lblNext", "_lblLvl", "_levelReqLabel", "_levelReqContainer" })
            Host.SetField(window, label, new GameObject(label).AddComponent<UILabel>());
        Host.SetField(window, "_progress", new GameObject("Progress").AddComponent<UIProgressBar>());
        Host.SetField(window, "_uiSpellPos", window.transform);
        GameObject buy = new GameObject("Buy"), sell = new GameObject("Sell");
        Host.SetField(window, "_confirm", buy.AddComponent<Button>());
        Host.SetField(window, "_sell", sell.AddComponent<Button>());

        Store storeScript = store.AddComponent<Store>();
        Host.SetField(storeScript, "_pInfo", window);
        Host.SetField(storeScript, "_selectSprite", new GameObject("Select").transform);
        store.SetActive(true);

        Host.Send(skill, "OnPress", true);
        Host.Send(buy, "OnPress", true);
        Host.Send(buy, "OnPress", true);
        Assert.Equal(2, button.Level);
        Assert.Equal(0, UserData.Instance.GetOptionValue(DataOptions.SkillPoints));
        Assert.Equal(2, UserData.Instance.LoadAttributeLevel("FireRate"));
        Assert.Equal(20, UserData.Instance.SkillAttributes.GetStat(StatType.FireRate).Value);

        Host.Send(sell, "OnPress", true);
        Assert.Equal(1, button.Level);
        Assert.Equal(3, UserData.Instance.GetOptionValue(DataOptions.SkillPoints));
        Assert.Equal(1, UserData.Instance.LoadAttributeLevel("FireRate"));
        Assert.Equal(10, UserData.Instance.SkillAttributes.GetStat(StatType.FireRate).Value);
        Assert.Empty(Rig.Errors);
    }
}
