/*
 * Checks the level result screen in Level2, with level 2 both selected and stored and the tutorial
 * done. Each test ends a level through End, which sets the static kill, game-over and enemies-left
 * values before it switches the screen on. The tests then advance time and read the labels, the
 * panel positions, the saved prefs and the lines that the services write to the debug log. They
 * cover a won level, lost levels with their overlays, the revive offer, the retry, next, menu and
 * more-games buttons, and the error screen's retry.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class ResultScreenTests : World
{
    readonly LevelWinFail screen;

    public ResultScreenTests()
    {
        Application.loadedLevelName = "Level2";
        Constants.Selected_Level = 2;
        PreferenceManager.setLevelNumber(2);
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
        screen = Scenes.BuildResultScreen();
    }

    // Ends the level as gameplay does: the kills, whether the game is over, then the screen on.
    void End(int kills, bool gameOver, int enemiesLeft = 0)
    {
        Constants.kill_count_soldier = kills;
        Constants.isGameOver = gameOver;
        LMC.g_enemyUnitsRemaining = enemiesLeft;
        screen.gameObject.SetActive(true);
    }

    static bool Shown(AnimateTweenUsingPositionArray panel)
    {
        // A panel counts as shown when it rests at its first position. Vector3.Equals needs an
        // exact match, so a panel that is still sliding reads as hidden.
        return panel.transform.localPosition.Equals(panel.Positions[0]);
    }

    string[] Labels()
    {
        // The order is cash, headshots, wing shots, total, then earned kill points.
        return new[] { screen.CashReward.text, screen.HeadShots.text, screen.WingShots.text, screen.TotalReward.text, screen.earnedKP.text };
    }

    [Fact]
    public void WonLevel_ShowsAndSendsTheRewardsThenSlidesIn()
    {
        PreferenceManager.NumberOfTimesGameIsPlayed = 3;
        Constants.HeadShots = 2;
        Constants.BonusCount = 1;
        End(kills: 3, gameOver: false);
        Run(0.25f);
        Logged("TapdaqManager.showPlayHaven2");
        Logged("GAManager.LogDesignEvent Level2:Success");
        // Three kills give 30 kill points, and 30 xp because the level is new and the tutorial is
        // done. Cash 470 is the 450 cash label plus the 20 headshot label. Gold is 3 here but 2 in
        // the won tests that have no bonus.
        Logged("ServerCallHandler.SyncMissionComplete killPoints=30 xp=30 gold=3 cash=470 level=2");
        Logged("GAManager.LogDesignEvent Mission1:Success");
        Logged("PlayServicesManager.SubmitScoreHUNTS 1");
        Assert.Equal("30", screen.totalKP.text);
        Assert.True(PreferenceManager.GetHasFinishedLevel(2));
        Assert.True(screen.WinTitle.activeSelf && !screen.LoseTitle.activeSelf && !screen.ReviveBtn.activeSelf);
        // The labels stay hidden until the panels have slid in.
        Assert.False(screen.CashReward.gameObject.activeSelf);
        Run(3);
        Assert.True(Shown(screen.MainScreen) && Shown(screen.BottomArea) && !Shown(screen.loadingScreen));
        Assert.True(screen.CashReward.gameObject.activeSelf);
        // Two headshots read 20, ten each; the revive test's single headshot reads 10.
        Assert.Equal(new[] { "450", "20", "1", "470", "+30" }, Labels());
    }

    // Ends another won level on the same screen.
    void WinAgain(int level)
    {
        // Clearing the log makes the later checks see only this win.
        Debug.Logs.Clear();
        Constants.Selected_Level = level;
        // Turning the screen off first lets End switch it on again for the new result.
        screen.gameObject.SetActive(false);
        End(kills: 3, gameOver: false);
    }

    [Fact]
    public void Win_MovesOnTheStoredCampaignLevelOrHuntCount_WithItsAchievements()
    {
        End(kills: 3, gameOver: false);
        // Winning the stored level 2 moves the stored level to 3 and unlocks the first
        // achievement.
        Assert.Equal(3, PreferenceManager.getLevelNumber());
        Logged("PlayServicesManager.UnlockAchievement YOUR_ACHIEVEMENT_ID_01");
        WinAgain(1);
        // A win on level 1, which is below the stored level, leaves the stored level alone and
        // unlocks nothing.
        Assert.Equal(3, PreferenceManager.getLevelNumber());
        NothingLoggedStartingWith("PlayServicesManager.UnlockAchievement");
        PreferenceManager.setLevelNumber(31);
        WinAgain(31);
        // With 31 stored, a win on level 31 leaves the number at 31.
        Assert.Equal(31, PreferenceManager.getLevelNumber());

        // Level -1 moves the random level number, the hunt count, to 2 and unlocks its own
        // achievement.
        WinAgain(-1);
        Assert.Equal(2, PreferenceManager.getRandomLevelNumber());
        Logged("PlayServicesManager.UnlockAchievement YOUR_ACHIEVEMENT_ID_04");
        Constants.IsSpecialHunt = true;
        Constants.Special_Selected_Level = 1;
        // With the special hunt flag set, the special level number goes from 1 to 2.
        WinAgain(0);
        Assert.Equal(2, PreferenceManager.getSpecialLevelNumber());
        Logged("PlayServicesManager.UnlockAchievement YOUR_ACHIEVEMENT_ID_09");
    }

    [Fact]
    public void Xp_IsNotGivenForTheTutorialPlayNorForAFinishedLevel()
    {
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(false);
        End(kills: 3, gameOver: false);
        Run(0.25f);
        // Without the tutorial done, xp is 0 and gold 2, and this win then marks the tutorial as
        // done.
        Logged("ServerCallHandler.SyncMissionComplete killPoints=30 xp=0 gold=2 cash=450 level=2");
        Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
        WinAgain(2);
        Run(0.25f);
        // Level 2 is now finished, so a second win on it again gives no xp.
        Logged("ServerCallHandler.SyncMissionComplete killPoints=30 xp=0 gold=2 cash=450 level=2");
    }

    [Fact]
    public void LostByBite_ShowsTheOverlaysForFourSecondsAndSendsNoCashOrXp()
    {
        Constants.isDeadByBite = true;
        End(kills: 2, gameOver: true);
        Run(0.5f);
        // A death by bite shows both the bite mark and the blood overlay.
        Assert.True(Shown(screen.BiteMark) && Shown(screen.BloodShed));
        // Nothing is sent while the overlays are up. At 3.75 seconds there is still no server
        // call; by 4 seconds the overlays hide and the failure goes out.
        Run(3.25f);
        NothingLoggedStartingWith("ServerCallHandler");
        Run(0.25f);
        Assert.False(Shown(screen.BiteMark) || Shown(screen.BloodShed));
        // A lost level sends its 20 kill points but no cash or xp, and every label except kill
        // points reads 0.
        Logged("ServerCallHandler.SyncMissionComplete killPoints=20 xp=0 gold=1 cash=0 level=2");
        Logged("GAManager.LogDesignEvent Level2:Failure");
        Logged("GAManager.LogDesignEvent Mission1:Fail");
        Assert.True(screen.LoseTitle.activeSelf && !screen.WinTitle.activeSelf);
        Assert.Equal(new[] { "0", "0", "0", "0", "+20" }, Labels());
    }

    [Fact]
    public void LostLevel_OffersThePromoWeaponOnceMore()
    {
        Constants.discountedWeaponInfo = new WeaponInfo { id = 4 };
        Constants.CachedServerData_GangBO.experiencePoints = 11;
        PlayerPrefs.SetInt("IsPromoShown", 1);
        End(kills: 0, gameOver: true);
        // Without a bite only the blood overlay shows, and the failure waits two seconds instead
        // of four.
        Assert.True(Shown(screen.BloodShed) && !Shown(screen.BiteMark));
        Run(1.75f);
        NothingLoggedStartingWith("ServerCallHandler");
        Run(0.25f);
        Assert.False(Shown(screen.BloodShed));
        Assert.True(Constants.shouldShowPromoWeapon && Shown(screen.retryOnlyDialouge));
        // This showing of the promo clears IsPromoShown and records that the promo has been shown
        // twice.
        Assert.True(PreferenceManager.getIsPromoShownTwice() && !PreferenceManager.getIsPromoShown());

        Constants.shouldShowPromoWeapon = false;
        PlayerPrefs.SetInt("IsPromoShown", 1);
        screen.gameObject.SetActive(false);
        End(kills: 0, gameOver: true);
        Run(2);
        // After the promo has been shown twice, setting IsPromoShown no longer brings the offer
        // back.
        Assert.False(Constants.shouldShowPromoWeapon);
    }

    [Fact]
    public void ReviveOffer_FillsTheLabelsWithoutSync_AndDecliningSettlesAFailure()
    {
        Constants.HeadShots = 1;
        // Enemies left on a level that is not over bring up the revive offer instead of a result.
        End(kills: 2, gameOver: false, enemiesLeft: 3);
        Run(1);
        Assert.True(Constants.revive_game_over && Shown(screen.MainScreen));
        Assert.True(screen.RetryButton.activeSelf && !screen.NextButton.activeSelf);
        Assert.False(screen.HudItems.activeSelf || screen.hudscript.player.gameObject.activeSelf);
        Assert.True(screen.ControlScript.isMovementDisabled);
        // The labels are filled for two kills and one headshot: 300 plus 10 makes 310, and the
        // kills give 20 kill points. Nothing is sent yet.
        Assert.Equal(new[] { "300", "10", "0", "310", "+20" }, Labels());
        NothingLoggedStartingWith("ServerCallHandler");

        // The menu's scene load ends the screen, so the failure, with the total shown, is sent first.
        screen.gameObject.SendMessage("OnMainMenu");
        Logged("GAManager.LogDesignEvent Level2:Failure");
        // Declining sends the failure with the shown cash of 310 and 20 xp, unlike the 0 xp of the
        // bite loss.
        Logged("ServerCallHandler.SyncMissionComplete killPoints=20 xp=20 gold=1 cash=310 level=2");
        Logged("GAManager.LogDesignEvent Mission1:Fail");
        Logged("Application.LoadLevel LoadingScene");

        // More Games declines the offer too; Next after it settles nothing again.
        screen.gameObject.SetActive(false);
        End(kills: 2, gameOver: false, enemiesLeft: 3);
        Debug.Logs.Clear();
        screen.gameObject.SendMessage("OnMoreGames");
        screen.gameObject.SendMessage("OnNext");
        Run(3);
        // More Games settles the failure once, and the Next that follows sends no second sync.
        Assert.Single(Debug.Logs, line => line.StartsWith("ServerCallHandler.SyncMissionComplete"));
        Assert.Equal(2, PreferenceManager.getHuntsNumber());
    }

    [Fact]
    public void Revive_TakesTheOfferAndPlayGoesOn_ButDoesNothingOnALostLevel()
    {
        End(kills: 2, gameOver: false, enemiesLeft: 3);
        Run(1);
        // Taking the offer hands play back. The flags clear, the HUD and the player return, the
        // screen closes, and nothing is sent.
        screen.gameObject.SendMessage("OnRevive");
        Run(3);
        Assert.False(Constants.revive_game_over || screen.ControlScript.isMovementDisabled);
        Assert.True(screen.HudItems.activeSelf && screen.GameItems.activeSelf && screen.hudscript.player.gameObject.activeSelf);
        Assert.False(Shown(screen.MainScreen) || screen.gameObject.activeSelf);
        NothingLoggedStartingWith("ServerCallHandler");

        End(kills: 2, gameOver: true);
        // Once the game is over, the revive message leaves the screen as it was.
        screen.gameObject.SendMessage("OnRevive");
        Assert.True(screen.gameObject.activeSelf && screen.ControlScript.isMovementDisabled);
        Assert.False(screen.HudItems.activeSelf);
    }

    [Fact]
    public void Retry_StartsOnTheServerSpendsEnergyAndReloadsTheLevel()
    {
        End(kills: 3, gameOver: false);
        Run(0.25f);
        screen.gameObject.SendMessage("OnRetry");
        // Retry first reports the mission start with the current energy of 5 and a cost of 1. It
        // then spends the energy and loads Level2 through the loading scene.
        Logged("ServerCallHandler.SyncMissionStart energy=5 cost=1 level=2");
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.Equal("Level2", SwitchScreenScript.Target);
        Logged("Application.LoadLevel LoadingScene");
    }

    [Fact]
    public void Retry_WithoutEnergyGoesTheNextWay_AndAFailedStartIsRetriedFromTheErrorScreen()
    {
        End(kills: 3, gameOver: false);
        Run(0.25f);
        EnergyManager.EnergyValue = 0;
        // With no energy, Retry sends no start and goes to the menu instead.
        screen.gameObject.SendMessage("OnRetry");
        NothingLoggedStartingWith("ServerCallHandler.SyncMissionStart");
        Assert.Equal("Menu", SwitchScreenScript.Target);

        EnergyManager.EnergyValue = 5;
        ServerCallHandler.Reachable = false;
        // An unreachable server shows the error screen and keeps the energy. The error screen's
        // Retry repeats the start, which now spends the energy.
        screen.gameObject.SendMessage("OnRetry");
        Assert.Equal("Could not reach the server", screen.errorScreen.messageText.text);
        Assert.True(Shown(screen.errorScreen.screen));
        Assert.Equal(5, EnergyManager.EnergyValue);
        ServerCallHandler.Reachable = true;
        screen.errorScreen.gameObject.SendMessage("OnRetry");
        Assert.False(Shown(screen.errorScreen.screen));
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.Equal("Level2", SwitchScreenScript.Target);
    }

    [Fact]
    public void MenuAndNext_ShowTheAdForThePlayCount_ResetTheLevelAndLoadTheMenu()
    {
        End(kills: 3, gameOver: false);
        Run(0.25f);
        PreferenceManager.NumberOfTimesGameIsPlayed = 1;
        // On the first play no ad shows, but Next still clears the level state and loads the menu.
        // With GameTutorialShowin unset, the menu is marked as coming from the tutorial.
        screen.gameObject.SendMessage("OnNext");
        NothingLoggedStartingWith("TapdaqManager.Show");
        NothingLoggedStartingWith("TapdaqManager.show");
        Assert.False(Constants.IsLevelOver);
        Assert.Equal(0, Constants.kill_count_soldier);
        Assert.True(Constants.isComingFromTutorial && !Constants.isComingFromGameplay);
        Assert.Equal("Menu", SwitchScreenScript.Target);
        Logged("Application.LoadLevel LoadingScene");

        PreferenceManager.NumberOfTimesGameIsPlayed = 3;
        PlayerPrefs.SetInt("GameTutorialShowin", 1);
        // At three plays, with GameTutorialShowin set, Next shows a video ad and marks the menu as
        // coming from gameplay.
        screen.gameObject.SendMessage("OnNext");
        Logged("TapdaqManager.showVidAd");
        Assert.True(Constants.isComingFromGameplay);

        PreferenceManager.NumberOfTimesGameIsPlayed = 4;
        Constants.isComingFromGameplay = false;
        // At four plays the menu button shows an interstitial instead, and it leaves the gameplay
        // flag false.
        screen.gameObject.SendMessage("OnMainMenu");
        Logged("TapdaqManager.ShowInterstatialAd");
        Assert.False(Constants.isComingFromGameplay);
        // After Load, the target of the loading scene, Menu, is loaded.
        Load();
        Logged("Application.LoadLevel Menu");
    }

    [Fact]
    public void MoreGames_ShowsThePromoPlacement()
    {
        End(kills: 3, gameOver: false);
        screen.gameObject.SendMessage("OnMoreGames");
        Logged("AdManager.ShowPHContent more_games");
    }

    [Fact]
    public void SyncFailure_ShowsTheErrorScreen_AndItsRetrySendsTheSameValues()
    {
        ServerCallHandler.Reachable = false;
        End(kills: 3, gameOver: false);
        // With the server unreachable the save fails, so the error screen shows in place of the
        // result panels.
        Run(1);
        Assert.Equal("Could not reach the server", screen.errorScreen.messageText.text);
        Assert.True(Shown(screen.errorScreen.screen) && !Shown(screen.MainScreen));
        ServerCallHandler.Reachable = true;
        screen.errorScreen.gameObject.SendMessage("OnRetry");
        Run(1);
        // The failed attempt and the retry log the same line, so that line appears twice.
        Assert.Equal(2, Debug.Logs.Count(line => line == "ServerCallHandler.SyncMissionComplete killPoints=30 xp=30 gold=2 cash=450 level=2"));
        Assert.True(Shown(screen.MainScreen));
    }

    [Fact]
    public void ConnectionText_CyclesOneToThreeDots_AndReadsLoadingAfterRetry()
    {
        End(kills: 3, gameOver: false);
        Engine.Step(0.25f);
        // The message gains a dot each second, up to three dots.
        Assert.Equal("Saving.", screen.connectingScreenTxt.text);
        Engine.Step(1);
        Assert.Equal("Saving..", screen.connectingScreenTxt.text);
        Engine.Step(1);
        Assert.Equal("Saving...", screen.connectingScreenTxt.text);
        screen.gameObject.SendMessage("OnRetry");
        Engine.Step(1);
        // After Retry the same cycle reads "Loading".
        Assert.Equal("Loading.", screen.connectingScreenTxt.text);
    }
}
