/*
 * Tests menu pieces in process, starting from a fresh Rig world. The first fact registers an
 * options prefab as a resource, attaches a listener, and opens and closes the menu while the game
 * is paused, stepping a second after each call. The second fact chains confirm boxes through
 * DeathJobTests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniMenuTests
{
    [Fact]
    public void MiniMenuOpensAndClosesWhilePausedAndTellsItsListenerBothTimes()
    {
        Rig.Fresh();
        Host.RegisterResource(MiniMenu.OptionsMenu.ToString(), Host.CreatePrefab("Options").AddComponent<MenuSkill>().gameObject);
        List<bool> told = new List<bool>();
        // Kept in a variable so the same delegate can be removed later.
        System.Action<bool> listener = told.Add;
        MenuSkill.AddMiniMenuListener(MiniMenu.OptionsMenu, listener);

        // The pause button's toggle; then the pause menu's settings button opens the menu.
        GameDelta.TogglePause();
        MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, true);
        MenuSkill menu = Host.LiveObjects.Select(g => g.GetComponent<MenuSkill>()).Single(m => m != null);
        // A second of frames while paused; the menu must be active with FadePercent at 0.
        Host.Run(1f);
        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal(0f, menu.FadePercent);

        MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, false);
        Host.Run(1f);
        MenuSkill.RemoveMiniMenuListener(MiniMenu.OptionsMenu, listener);

        Assert.False(menu.gameObject.activeSelf);
        // The listener must hear true on opening and false on closing, in that order.
        Assert.Equal(new[] { true, false }, told);
        Assert.Empty(Rig.Errors);
    }

    [Fact]
    public void AConfirmThatAsksAgainKeepsTheNewQuestionOpen()
    {
        DeathJobTests.Start("");
        bool second = false;
        // The inner Open runs from the first box's confirm; the screen after one Confirm must show
        // "Sure?", and a second Confirm runs its callback.
        ConfirmBox.Open(() => ConfirmBox.Open(() => second = true, "Sure?"), "First?");
        string s = DeathJobTests.Type("press Confirm\nscreen")[1];
        DeathJobTests.Type("press Confirm");
        Assert.Contains("Question: Sure?", s);
        Assert.True(second);
    }
}
