/*
 * Main plays three scenes in turn (the country picker, level 1 with its result screen, then the
 * rate-us dialog). It builds each scene with Scenes, moves time forward with Engine.Step or Run,
 * and sends input as SendMessage calls, logging what each screen shows. Between scenes
 * Engine.Reset empties the world and the log. Static state such as Constants, LMC and PlayerPrefs
 * is left as it is, so values set in one scene are still read in the next.
 */
using UnityEngine;

/// <summary>
/// The start: plays one round as the engine, gameplay and a player would, and prints what each
/// screen shows. The stand-ins print what they are asked.
/// </summary>
public static class Program
{
    /// <summary>Steps the engine a quarter of a second at a time.</summary>
    public static void Run(float seconds)
    {
        // Rounds up to whole quarter-second frames: Run(3) steps 12 times, Run(1.5) 6 times and
        // Run(0.5) twice.
        for (float elapsed = 0; elapsed < seconds; elapsed += 0.25f)
            Engine.Step(0.25f);
    }

    /// <summary>The loading scene that the last screen asked for, which then loads the next.</summary>
    public static void Load()
    {
        // Resetting first leaves SwitchScreenScript as the only behaviour, so the single frame
        // runs just its Start.
        Engine.Reset();
        Scenes.BuildLoadingScene();
        Engine.Step(0.25f);
    }

    public static void Main()
    {
        Debug.Log("== Country picker");
        LocaleSelectionManager picker = Scenes.BuildCountryPicker();
        // One frame before any input, so the picker's Start, where it has one, runs before the
        // arrows arrive.
        Engine.Step(0.25f);
        picker.gameObject.SendMessage("OnRightArrow");
        picker.gameObject.SendMessage("OnRightArrow");
        Run(3);
        Debug.Log("Carousel at x = " + picker.Content.localPosition.x);
        picker.gameObject.SendMessage("OnSelect");
        Debug.Log("Chosen country: " + LocaleSelectionManager.GetCountry(LocaleSelectionManager.GetLocale()));
        Load();

        Debug.Log("== Level 1: helicopter ride");
        Engine.Reset();
        Application.loadedLevelName = "Level1";
        Constants.Selected_Level = 1;
        PreferenceManager.NumberOfTimesGameIsPlayed = 3;
        TrainSniperHeliActivationScript ride = Scenes.BuildHelicopter();
        // Built inactive, so Engine skips its behaviours until SetActive(true) below sends
        // OnEnable.
        LevelWinFail result = Scenes.BuildResultScreen();
        Run(0.5f);
        Constants.BeginPressed = true;
        Run(0.5f);
        ride.gameObject.SendMessage("ActivateHandAnim");
        Debug.Log("Hand hint shown: " + ride._HandAnim.gameObject.activeSelf);
        // SendMessage hands 1 to EnemyInFrame's single parameter.
        ride.gameObject.SendMessage("EnemyInFrame", 1);
        Debug.Log("Ride speed with the enemy in frame: " + ride.GetComponent<Animation>()["Level0"].speed);
        Constants.kill_count_soldier = 1;
        Constants.HeadShots = 1;
        Run(1.5f);
        Debug.Log("Ride speed after the kill: " + ride.GetComponent<Animation>()["Level0"].speed);

        Debug.Log("== Result screen");
        LMC.g_enemyUnitsRemaining = 0;
        result.gameObject.SetActive(true);
        Run(0.25f);
        Debug.Log("Connection text: " + result.connectingScreenTxt.text);
        Run(3);
        Debug.Log(string.Format("Cash {0}, head shots {1}, bonus {2}, total {3}, kill points {4} of {5}",
            result.CashReward.text, result.HeadShots.text, result.WingShots.text, result.TotalReward.text, result.earnedKP.text, result.totalKP.text));
        Debug.Log("Result screen at " + result.MainScreen.transform.localPosition);
        Debug.Log("Campaign level now " + PreferenceManager.getLevelNumber());
        result.gameObject.SendMessage("OnNext");
        Load();

        Debug.Log("== Rate us");
        Engine.Reset();
        RateUsScript rateUs = Scenes.BuildRateUsDialog();
        Engine.Step(0.25f);
        rateUs.gameObject.SendMessage("OnYes");
        // Engine.Reset does not clear PlayerPrefs, so these values include anything saved by the
        // earlier scenes.
        Debug.Log("Rated: " + PreferenceManager.HasRatedUs + ", coins: " + PlayerPrefs.GetInt("PlayerCoins"));
    }
}
