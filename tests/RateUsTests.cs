/*
 * Checks the three buttons of the rate-us dialog over the main menu. Each button gives the menu
 * back its input and moves the dialog to its second position. Yes opens the store, marks the game
 * as rated and adds coins. Don't Show marks it as rated without coins. May Be saves nothing.
 */
using UnityEngine;
using Xunit;

public class RateUsTests : World
{
    readonly RateUsScript dialog;
    readonly MainMenu menu;

    public RateUsTests()
    {
        dialog = Scenes.BuildRateUsDialog();
        menu = Object.FindObjectOfType<MainMenu>();
    }

    // Opens the dialog over the menu and presses one of its buttons.
    void Press(string button)
    {
        menu.SetIgnoreInput(true);
        Engine.Step(0.25f);
        dialog.gameObject.SendMessage(button);
        Assert.False(menu.ignoreInput);
        Assert.Equal(dialog.self.Positions[1], dialog.transform.localPosition);
    }

    [Fact]
    public void Yes_OpensTheStoreMarksRatedAndGivesCoins()
    {
        Press("OnYes");
        Assert.Contains(Debug.Logs, line => line.StartsWith("Application.OpenURL market://details?id="));
        Assert.True(PreferenceManager.HasRatedUs);
        // Coins start at zero after World's reset, so 30 is the whole reward.
        Assert.Equal(30, PlayerPrefs.GetInt("PlayerCoins"));
    }

    [Fact]
    public void MayBe_OnlyCloses()
    {
        Press("OnMayBe");
        Assert.False(PreferenceManager.HasRatedUs);
    }

    [Fact]
    public void DontShow_MarksRatedWithoutCoins()
    {
        Press("OnDontShow");
        Assert.True(PreferenceManager.HasRatedUs);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
    }
}
