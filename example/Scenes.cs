using UnityEngine;

/// <summary>
/// Builds each scene as the editor's scene would: objects, components, wired fields and tween
/// positions. The start and the tests use the same scenes.
/// </summary>
public static class Scenes
{
    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // A panel that slides between on screen (0) and off screen (1), starting on or off.
    static AnimateTweenUsingPositionArray Panel(string name, bool shown)
    {
        AnimateTweenUsingPositionArray panel = Make<AnimateTweenUsingPositionArray>(name);
        panel.Positions = new[] { new Vector3(0, 0, 0), new Vector3(0, -1000, 0) };
        panel.transform.localPosition = panel.Positions[shown ? 0 : 1];
        return panel;
    }

    // A number label as the scene saves it.
    static TextMesh Label(string name)
    {
        TextMesh label = Make<TextMesh>(name);
        label.text = "0";
        return label;
    }

    /// <summary>The level's result screen, off until gameplay enables it, with the HUD, the player and the ads object.</summary>
    public static LevelWinFail BuildResultScreen()
    {
        Make<TapdaqManager>("TapdaqManager");
        GameObject screen = new GameObject("LevelWinFail");
        screen.SetActive(false);
        LevelWinFail result = screen.AddComponent<LevelWinFail>();
        result.MainScreen = Panel("MainScreen", false);
        result.BottomArea = Panel("BottomArea", false);
        result.loadingScreen = Panel("LoadingScreen", true);
        result.BiteMark = Panel("BiteMark", false);
        result.BloodShed = Panel("BloodShed", false);
        result.retryOnlyDialouge = Panel("RetryOnlyDialogue", false);
        result.errorScreen = Make<ErrorScreenHandler>("ErrorScreen");
        result.errorScreen.screen = Panel("ErrorPanel", false);
        result.errorScreen.messageText = Make<TextMesh>("ErrorText");
        result.CashReward = Label("CashReward");
        result.HeadShots = Label("HeadShots");
        result.WingShots = Label("WingShots");
        result.TotalReward = Label("TotalReward");
        result.Message = Make<TextMesh>("Message");
        result.totalKP = Make<TextMesh>("TotalKP");
        result.earnedKP = Make<TextMesh>("EarnedKP");
        result.connectingScreenTxt = Make<TextMesh>("ConnectingText");
        result.WinTitle = new GameObject("WinTitle");
        result.LoseTitle = new GameObject("LoseTitle");
        result.WinContextComponents = new[] { result.WinTitle.transform };
        result.FailContextComponents = new[] { result.LoseTitle.transform };
        result.MenuButton = new GameObject("MenuButton");
        result.MoreGamesButton = new GameObject("MoreGamesButton");
        result.NextButton = new GameObject("NextButton");
        result.RetryButton = new GameObject("RetryButton");
        result.ReviveBtn = new GameObject("ReviveButton");
        result.HudItems = new GameObject("HudItems");
        result.GameItems = new GameObject("GameItems");
        result.hudscript = Make<HudScript>("Hud");
        result.ControlScript = Make<MouseLook>("Player");
        result.hudscript.player = result.ControlScript.transform;
        return result;
    }

    /// <summary>The loading scene, which loads SwitchScreenScript.Target once it starts.</summary>
    public static void BuildLoadingScene()
    {
        Make<SwitchScreenScript>("LoadingScene");
    }

    /// <summary>The country carousel with an item for each country under its content.</summary>
    public static LocaleSelectionManager BuildCountryPicker()
    {
        LocaleSelectionManager picker = Make<LocaleSelectionManager>("LocaleSelection");
        picker.Jump = 200;
        picker.Content = new GameObject("Content").transform;
        picker.Content.parent = picker.transform;
        foreach (LocaleSelectionManager.Country country in LocaleSelectionManager.CountryOrder.Keys)
        {
            LocalityItem item = Make<LocalityItem>(country.ToString());
            item._Country = country;
            item.transform.parent = picker.Content;
        }
        return picker;
    }

    /// <summary>The rate-us dialog, shown over the main menu.</summary>
    public static RateUsScript BuildRateUsDialog()
    {
        Make<MainMenu>("MainMenu");
        AnimateTweenUsingPositionArray dialog = Panel("RateUs", true);
        RateUsScript rateUs = dialog.gameObject.AddComponent<RateUsScript>();
        rateUs.self = dialog;
        return rateUs;
    }

    /// <summary>The helicopter with its ride animation, the hand hint (hidden), the HUD and the game items.</summary>
    public static TrainSniperHeliActivationScript BuildHelicopter()
    {
        GameObject helicopter = new GameObject("Helicopter");
        helicopter.AddComponent<Animation>();
        TrainSniperHeliActivationScript ride = helicopter.AddComponent<TrainSniperHeliActivationScript>();
        ride._HandAnim = new GameObject("HandAnim").transform;
        ride._HandAnim.gameObject.SetActive(false);
        ride.HudItems = new GameObject("HudItems").transform;
        ride.GameItems = new GameObject("GameItems").transform;
        return ride;
    }
}
