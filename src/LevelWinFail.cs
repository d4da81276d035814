/*
 * Drives the end-of-level result screen. On enable it settles the level at once when every enemy
 * is down or the game is over, and otherwise opens a revive offer with provisional reward labels.
 * Settling runs level_win_virtual_enable, which hides gameplay and calls SetValues to pick the win
 * or fail layout, advance progress and fill the labels, then starts AnimateStats to count them up
 * and ServerCallMissionComplete to report the result. Static Constants flags, chiefly isGameOver
 * and revive_game_over, carry state between these steps and the button handlers, which settle any
 * pending offer first; Menu, Next and a successful Retry then load LoadingScene.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;
using SimpleJSON;

#region LevelWin and FailScreen
/// <summary>
/// Result screen. When enabled with enemies still alive and no game over, it first acts as a revive
/// offer and sets revive_game_over. Revive takes the offer; the first other button handler pressed
/// then runs the normal fail flow, which ends the offer, before doing its own work.
/// </summary>
public class LevelWinFail : MonoBehaviour
{

    #region Editor Exposed Variables
    /// <summary>
    /// Result panels: OnEnable brings them on screen with position 0 for the revive offer and
    /// OnRevive takes them off with position 1; on the normal path they come in only once the
    /// server accepts the result.
    /// </summary>
    public AnimateTweenUsingPositionArray MainScreen;
    public AnimateTweenUsingPositionArray BottomArea;
    /// <summary>
    /// Moved to position 1 after every server reply and when the revive offer opens.
    /// </summary>
    public AnimateTweenUsingPositionArray loadingScreen;
    public ErrorScreenHandler errorScreen;
    public TextMesh CashReward;
    public TextMesh HeadShots;
    public TextMesh WingShots;
    public TextMesh TotalReward, Message;
    public TextMesh totalKP, earnedKP;
    public GameObject WinTitle;
    public GameObject LoseTitle;
    public GameObject MenuButton;
    public GameObject MoreGamesButton;
    public GameObject NextButton;
    public GameObject RetryButton;
    /// <summary>
    /// HudItems, GameItems and the player are switched off and movement is disabled while this
    /// screen is up; only OnRevive switches them back on.
    /// </summary>
    public GameObject HudItems;
    public GameObject GameItems;
    public GameObject ReviveBtn;
    public MouseLook ControlScript;
    /// <summary>
    /// Bite and blood overlays: level_win_virtual_enable moves them to position 0 on game over and
    /// ShowLevelWinFail moves them to 1 after waitTime.
    /// </summary>
    public AnimateTweenUsingPositionArray BiteMark;
    public AnimateTweenUsingPositionArray BloodShed;
    #endregion
    #region Private Variables
    /// <summary>
    /// Holds the fail-branch cash in SetValues, from which Constants.Level_XP is derived.
    /// </summary>
    private int reward = 0;
    private int xp = 0;
    /// <summary>
    /// LoadingAnim writes the dotted message here; while it is null the animation only waits a
    /// frame per step.
    /// </summary>
    public TextMesh connectingScreenTxt = null;
    /// <summary>
    /// Delay in seconds before the blood overlays clear and the mission result is sent: 4 after a
    /// bite death, 2 otherwise. A declined revive sends its result at once.
    /// </summary>
    private float waitTime = 4f;
    /// <summary>
    /// Base text LoadingAnim reads on every step, so a change, such as OnRetry switching to
    /// Loading, shows on the next dot.
    /// </summary>
    private string messageToShowOnConnectionScreen = "Saving";
    #endregion
    #region Added for new build
    /// <summary>
    /// SetValues activates one of these two sets and deactivates the other, by whether the game is
    /// over.
    /// </summary>
    public Transform[] WinContextComponents;
    public Transform[] FailContextComponents;
    public tk2dBaseSprite[] stars;
    /// <summary>
    /// Optional dialog, may be null, shown after a reported failure when the promo-weapon
    /// conditions in ServerCallMissionComplete hold.
    /// </summary>
    public AnimateTweenUsingPositionArray retryOnlyDialouge = null;

    #region Hud Script
    /// <summary>
    /// Gives access to the player object, which the revive offer hides and OnRevive shows again.
    /// </summary>
    public HudScript hudscript;
    #endregion
    /// <summary>
    /// Set by SetValues when the level's kill points come out as 0.
    /// </summary>
    bool IsMissionAFailure = false;
    #endregion

    /// <summary>
    /// Starts the dotted connecting text and shows extra ad content on every third play (3, 6,
    /// 9...); FindObjectOfType returns null when no such manager is in the scene, so one must be
    /// present on those plays.
    /// </summary>
    void Start()
    {
        StartCoroutine(LoadingAnim());
        if (PreferenceManager.NumberOfTimesGameIsPlayed > 1 && PreferenceManager.NumberOfTimesGameIsPlayed % 3 == 0)
        {
            GameObject.FindObjectOfType<TapdaqManager>().showPlayHaven2();
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Cycles the connecting text through one, two and three dots a second apart, forever.
    /// Deactivating the object, as OnRevive does, stops it, and Start does not run again when the
    /// object is re-enabled.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        while (true)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
        }
    }

    // revive script

    void specific_button_action()
    {
        // Marks gameplay over in both LMC and Constants; the Constants flag is what SetValues and
        // the overlay step read.
        LMC.gameplayOver = true;
        Constants.isGameOver = true;
    }


    /// <summary>
    /// Runs the win or fail flow. When called from a revive offer, the game is first marked over so
    /// SetValues takes the fail branch. SetValues must run after that flag is set; the offer ends
    /// after it, so no later button settles the level again.
    /// </summary>
    void level_win_virtual_enable()
    {
        if (Constants.revive_game_over)
        {
            specific_button_action();
        }

        // From here on the level counts as over, whichever path led here.
        Constants.IsLevelOver = true;
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        AdManager.ShowPHContent("level_complete");

        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
        {
            Constants.hasPlayedWithPromo = true;
        }

        Methods.resumeGame();

        // Counts one more hunt per settled level; SetValues later submits this count as a score.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
        HudItems.SetActive(false);
        GameItems.SetActive(false);
        ControlScript.isMovementDisabled = true;
        Constants.BeginPressed = false;

        SetValues();
        Constants.revive_game_over = false;

        // A win skips the overlays and the delayed ShowLevelWinFail.
        if (Constants.isGameOver)
        {
            if (Constants.isDeadByBite)
            {
                // Clearing the bite flag here means the next death starts without it.
                Constants.isDeadByBite = false;
                BiteMark.MoveToPostion(0, false, 0);
                BloodShed.MoveToPostion(0, false, 0.5f);
                waitTime = 4;
            }
            else
            {
                BloodShed.MoveToPostion(0, false, 0);
                waitTime = 2;
            }

            // Outside a declined revive, ServerCallMissionComplete waits the same waitTime before
            // sending, so the overlays clear as the sync starts.
            Invoke("ShowLevelWinFail", waitTime);
        }
    }
    void OnEnable()
    {
        // Clears any offer left from an earlier enable; otherwise level_win_virtual_enable would
        // treat a fresh win as a declined revive and mark the game over.
        Constants.revive_game_over = false;
        if (LMC.g_enemyUnitsRemaining <= 0 || Constants.isGameOver)
        {
            Debug.Log("Level Completed");
            // On a cleared level the revive button is hidden, except in Level0; on game over it is
            // left as it was.
            if (LMC.g_enemyUnitsRemaining <= 0 && Application.loadedLevelName != "Level0")
            {
                ReviveBtn.SetActive(false);
            }
            level_win_virtual_enable();
            Debug.Log("Critical Section");
        }
        else
        {
            // Enemies remain and the game is not over, so the revive offer opens: gameplay is
            // hidden, movement is disabled, Retry replaces Next, and the panels come in straight
            // away rather than after a server reply.
            Constants.revive_game_over = true;
            Methods.resumeGame();
            HudItems.SetActive(false);
            GameItems.SetActive(false);
            ControlScript.isMovementDisabled = true;
            NextButton.SetActive(false);
            RetryButton.SetActive(true);
            BottomArea.MoveToPostion(0, false, 0.2f);
            MainScreen.MoveToPostion(0, false, 0.6f);
            loadingScreen.MoveToPostion(1);
            // Fills the labels now so the offer shows the reward that would be settled; SetValues
            // relies on them being there if the offer is declined.
            preProcessingRevive();
            hudscript.player.gameObject.SetActive(false);

        }
    }
    void ShowLevelWinFail()
    {
        // Invoked after waitTime to move both overlays to position 1.
        BiteMark.MoveToPostion(1, false, 0);
        BloodShed.MoveToPostion(1, false, 0);
    }


    void ShowAdd()
    {
        // From the second play on, odd counts show a video ad and even counts an interstitial,
        // e.g. 5 gives a video and 4 an interstitial; the first play shows neither.
        if (PreferenceManager.NumberOfTimesGameIsPlayed > 1 && PreferenceManager.NumberOfTimesGameIsPlayed % 2 != 0)
        {
            Debug.Log("Tapdaq video call to admanager");
            TapdaqManager.showVidAd();
        }
        else if (PreferenceManager.NumberOfTimesGameIsPlayed > 1 && PreferenceManager.NumberOfTimesGameIsPlayed % 2 == 0)
        {
            Debug.Log("Tapdaq interstitial call to admanager");
            TapdaqManager.ShowInterstatialAd();
        }


    }

    void loadAdd()
    {
        TapdaqManager.RequestAd();
    }

    /// <summary>
    /// Settles a pending revive offer first, so a declined revive is still reported, then shows an
    /// ad, clears per-level state and loads the menu through LoadingScene.
    /// </summary>
    void OnMainMenu()
    {
        if (Constants.revive_game_over)
        {
            level_win_virtual_enable();
        }

        ShowAdd();
        Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
        // Sets isComingFromTutorial when the tutorial has not been shown; otherwise
        // isComingFromGameplay only when shoulShowSuggestionScreen or hasPlayedWithPromo is set,
        // as read after Constants.reset above.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            Constants.isComingFromTutorial = true;
        }
        else if (Constants.shoulShowSuggestionScreen || Constants.hasPlayedWithPromo)
        {
            Constants.isComingFromGameplay = true;
        }

        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Menu", ":Play");
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
    }
    void OnRevive()
    {
        // Takes the revive offer: play goes on where it stopped.
        if (Constants.revive_game_over)
        {
            Constants.revive_game_over = false;
            HudItems.SetActive(true);
            GameItems.SetActive(true);
            hudscript.player.gameObject.SetActive(true);
            ControlScript.isMovementDisabled = false;
            BottomArea.MoveToPostion(1, false, 0);
            MainScreen.MoveToPostion(1, false, 0);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Settles a pending offer, then tries to restart the same level; the server must accept a
    /// mission start before any energy is used.
    /// </summary>
    void OnRetry()
    {
        if (Constants.revive_game_over)
        {
            level_win_virtual_enable();
        }

        ShowAdd();
        Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
        // The Contains check keeps Retry from being appended again on later retries.
        if (!Constants.EventFlowString.Contains("Retry"))
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":Retry", "FreeDialogue");
        }
        // Without enough energy, locally or by the server's reply, Retry behaves like Next and
        // goes back to the menu.
        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            messageToShowOnConnectionScreen = "Loading";
            ServerCallHandler.SyncMissionStart
                (this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level
                    , (code, msg) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        {
                            // Energy is spent only after the server accepts the start; the current
                            // scene name becomes the target so LoadingScene reloads this level.
                            EnergyManager.UseEnergy();
                            Constants.Bullet_Fired = 0;
                            SwitchScreenScript.Target = Application.loadedLevelName;
                            Application.LoadLevel("LoadingScene");
                        }
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                        OnNext();
                        break;
                    default:
                        // On any other reply the error screen's retry runs OnRetry again from the
                        // top, including its ad and reset.
                        errorScreen.ShowErrorScreen(msg, () => OnRetry());
                        break;
                }
                // Runs after every reply, including the error case.
                loadingScreen.MoveToPostion(1);

            }
                );
        }
        else
        {
            OnNext();
        }
    }
    /// <summary>
    /// Settles a pending offer but stays in this scene; the cleared flag keeps a second press from
    /// settling again.
    /// </summary>
    void OnMoreGames()
    {
        if (Constants.revive_game_over)
        {
            level_win_virtual_enable();
        }

        AdManager.ShowPHContent("more_games");
    }
    /// <summary>
    /// Leaves for the menu rather than the next level; also reached from OnRetry when energy runs
    /// short.
    /// </summary>
    void OnNext()
    {
        if (Constants.revive_game_over)
        {
            level_win_virtual_enable();
        }

        ShowAdd();
        Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
        if (!PreferenceManager.getGameTutorialShowin())
        {
            // Unlike OnMainMenu, sets isComingFromGameplay whenever the tutorial has been shown.
            Constants.isComingFromTutorial = true;
        }
        else
        {
            Constants.isComingFromGameplay = true;
        }

        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":Next", "TutorialComplete");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Next", ":Play");

        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Fills the labels for the revive offer the way SetValues fills them for a win, e.g. cash 500
    /// with 3 head shots gives 500, 30 and total 530; the gold and xp values here are only logged.
    /// </summary>
    void preProcessingRevive()
    {
        int cashToGive = Constants.getLevelCash();
        int goldToGive = Mathf.FloorToInt(cashToGive / 200f);
        int killPointsToGive = Constants.getLevelKP();
        int xpToGive = Constants.getLevelKP();

        if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
        {
            xpToGive = 0;
        }

        Debug.Log("Cash : " + cashToGive);
        Debug.Log("Gold : " + goldToGive);
        Debug.Log("KillPoints : " + killPointsToGive);

        CashReward.text = cashToGive.ToString();
        HeadShots.text = (Constants.HeadShots * 10).ToString();
        cashToGive += (Constants.HeadShots * 10);
        TotalReward.text = cashToGive.ToString();
        Message.text = Constants.Level_Message;
        earnedKP.text = "+" + killPointsToGive;
        WingShots.text = Constants.BonusCount.ToString();
    }


    void SetValues()
    {
        int cashToGive = Constants.getLevelCash();
        // Gold is one per full 200 cash, e.g. 450 cash gives 2 gold and 199 gives 0.
        int goldToGive = Mathf.FloorToInt(cashToGive / 200f);
        int killPointsToGive = Constants.getLevelKP();
        int xpToGive = Constants.getLevelKP();


        // Zero kill points for the level mark the mission a failure; xp starts equal to the kill
        // points.
        if (xpToGive == 0)
        {
            IsMissionAFailure = true;
        }

        // The first level after the gameplay tutorial gives no xp, marks both tutorials done and
        // logs completion, so this runs once.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            xpToGive = 0;
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
            Constants.EventTutorialString += ":TutorialComplete";
            Constants.LogGAEvent(Constants.EventTutorialString);
            Constants.EventTutorialFinish = "TutorialComplete";
            Constants.LogGAEvent(Constants.EventTutorialFinish);
        }


        // Replaying a level already recorded as finished gives no xp; ServerCallMissionComplete
        // records that only after a successful win report.
        if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
        {
            xpToGive = 0;
        }

        Debug.Log("Cash : " + cashToGive);
        Debug.Log("Gold : " + goldToGive);
        Debug.Log("KillPoints : " + killPointsToGive);

        if (Constants.isGameOver)
        {
            foreach (var item in WinContextComponents)
            {
                item.gameObject.SetActive(false);
            }
            foreach (var item in FailContextComponents)
            {
                item.gameObject.SetActive(true);
            }

            // Negative Selected_Level values, handled below as random levels, log no design event.
            if (Constants.Selected_Level >= 0)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + Constants.Selected_Level.ToString() + ":Failure");
            }
            Constants.shoulShowSuggestionScreen = true;

            reward = cashToGive;
            // Level_XP is 0.5 % of the cash, truncated, e.g. 1000 gives 5 and 150 gives 0.
            Constants.Level_XP = (int)(reward * 0.005f);
        }
        else
        {
            if (Constants.Selected_Level >= 0)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + Constants.Selected_Level.ToString() + ":Success");
            }
            MenuButton.SetActive(true);

            foreach (var item in WinContextComponents)
            {
                item.gameObject.SetActive(true);
            }
            foreach (var item in FailContextComponents)
            {
                item.gameObject.SetActive(false);
            }

            Constants.shoulShowSuggestionScreen = false;
            // Campaign progress and its achievements apply only when the level played is the
            // stored level number, above 0 and not 31. Winning it stores the level after it.
            if (PreferenceManager.getLevelNumber() != 31 && Constants.Selected_Level == PreferenceManager.getLevelNumber() && Constants.Selected_Level > 0)
            {
                PreferenceManager.setLevelNumber(Constants.Selected_Level + 1);

                // Campaign achievements unlock on winning levels 2, 15 and 30.
                switch (Constants.Selected_Level)
                {
                    case 2:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_01");
                        break;
                    case 15:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_02");
                        break;
                    case 30:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_03");
                        break;
                }
            }
            else if (Constants.Selected_Level < 0)
            {
                // The switch reads the count after this increment, so an achievement unlocks on
                // the win that takes the random-level count to 2, 6, 11, 21 or 51.
                PreferenceManager.setRandomLevelNumber(PreferenceManager.getRandomLevelNumber() + 1);

                switch (PreferenceManager.getRandomLevelNumber())
                {
                    case 2:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_04");
                        break;
                    case 6:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_05");
                        break;
                    case 11:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_06");
                        break;
                    case 21:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_07");
                        break;
                    case 51:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_08");
                        break;
                    default:
                        break;
                }
            }
            else if (Constants.IsSpecialHunt && PreferenceManager.getSpecialLevelNumber() != 11 && Constants.Special_Selected_Level == PreferenceManager.getSpecialLevelNumber())
            {
                PreferenceManager.setSpecialLevelNumber(PreferenceManager.getSpecialLevelNumber() + 1);
                switch (Constants.Special_Selected_Level)
                {
                    case 1:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_09");
                        break;
                    case 5:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_10");
                        break;
                    case 10:
                        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_11");
                        break;
                    default:
                        break;
                }
            }
        }

        // Outside the revive path the labels are written here. On the revive path
        // preProcessingRevive already wrote them, so only the head shot cash that its total shows
        // and the gold bonus are added.
        if (!Constants.revive_game_over)
        {
            if (Constants.isGameOver)
            {
                // A loss shows zeros and sends 0 cash and 0 xp, yet still sends the level's kill
                // points.
                CashReward.text = "0";
                HeadShots.text = "0";
                TotalReward.text = "0";
                Message.text = Constants.Level_Message;
                earnedKP.text = "+" + killPointsToGive;
                cashToGive = 0;
                xpToGive = 0;
            }
            else
            {
                // A win with cash 450, 2 head shots and bonus 3 shows 450, 20 and total 470, and
                // sends gold 2 + 3 = 5.
                CashReward.text = cashToGive.ToString();
                HeadShots.text = (Constants.HeadShots * 10).ToString();
                cashToGive += (Constants.HeadShots * 10);
                TotalReward.text = cashToGive.ToString();
                Message.text = Constants.Level_Message;
                earnedKP.text = "+" + killPointsToGive;
                WingShots.text = Constants.BonusCount.ToString();
                goldToGive += Constants.BonusCount;
            }
        }
        else
        {
            // The revive path is a loss, but cash keeps its earned value plus head shot cash here,
            // so a declined revive reports that cash and the gold bonus.
            cashToGive += (Constants.HeadShots * 10);
            goldToGive += Constants.BonusCount;
        }

        // AnimateStats parses the labels written above once its 2 s wait ends.
        StartCoroutine(AnimateStats());
        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingStart", "TutorialComplete");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Result", ":Play");

        // StartCoroutine runs the coroutine up to its first yield at once, so its revive_game_over
        // test sees the value before level_win_virtual_enable clears it; won is the inverse of
        // isGameOver.
        StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive, !Constants.isGameOver));
        // Scores come from stored preferences and are submitted now, before the server replies.
        PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
        PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
        PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
    }






    IEnumerator AnimateStats()
    {
        // Hides the four labels, then after 2 s reveals them one by one 0.25 s apart, counting
        // each up from 0 to the number in its text over 0.2 s.
        CashReward.gameObject.SetActive(false);
        HeadShots.gameObject.SetActive(false);
        WingShots.gameObject.SetActive(false);
        TotalReward.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        CashReward.gameObject.SetActive(true);
        // Convert.ToInt32 throws on text that is not a whole number, so each label must hold plain
        // digits by the time this runs.
        Constants.AnimateText(this, CashReward, 0, Convert.ToInt32(CashReward.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        HeadShots.gameObject.SetActive(true);
        Constants.AnimateText(this, HeadShots, 0, Convert.ToInt32(HeadShots.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        WingShots.gameObject.SetActive(true);
        Constants.AnimateText(this, WingShots, 0, Convert.ToInt32(WingShots.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        TotalReward.gameObject.SetActive(true);
        Constants.AnimateText(this, TotalReward, 0, Convert.ToInt32(TotalReward.text), 0.2f);

    }





    IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won)
    {
        // Waits waitTime in total (1 s, then the rest), matching the ShowLevelWinFail invoke. A
        // win waits one frame. A declined revive sends at once, since the button that declined it
        // may load another scene straight after, which would end this coroutine.
        if (Constants.isGameOver && !Constants.revive_game_over)
        {
            yield return new WaitForSeconds(1);
            yield return new WaitForSeconds(waitTime - 1);

        }
        else if (!Constants.revive_game_over)
            yield return null;
        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallSent", "TutorialComplete");
        ServerCallHandler.SyncMissionComplete(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, killPointsToGive, xpToGive, goldToGive, cashToGive, 1, Constants.Selected_Level, (code, msg) =>
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallReceiveSuccess", "TutorialComplete");
                    // The total kill points shown come from the cached server data, not from this
                    // level's values.
                    totalKP.text = Constants.CachedServerData_GangBO.killPoints.ToString();
                    if (won)
                    {
                        // Recorded only after the server accepts a win, so a failed report leaves
                        // xp payable on the next win of this level.
                        PreferenceManager.SetHasFinishedLevel(Constants.Selected_Level, true);

                        // Mission indexes are one less than the level, e.g. Selected_Level 5 logs
                        // Mission4:Success.
                        Constants.LogGAEvent(string.Format("Mission{0}:Success", Constants.Selected_Level - 1));
                        string str = string.Format("Mission{0}:Success", Constants.Selected_Level - 1);
                        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":" + str, "FreeDialogue");
                    }
                    else
                    {

                        Constants.LogGAEvent(string.Format("Mission{0}:Fail", Constants.Selected_Level - 1));
                        string str = string.Format("Mission{0}:Fail", Constants.Selected_Level - 1);
                        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":" + str, "FreeDialogue");
                        // The promo weapon is offered after a loss only if a discounted weapon
                        // exists and is still locked, cached experience is at least 11, and the
                        // promo has been shown once but not twice; the twice flag set below keeps
                        // it from repeating.
                        if (Constants.discountedWeaponInfo != null && !Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id) && Constants.CachedServerData_GangBO.experiencePoints >= 11 && PreferenceManager.getIsPromoShown() && !PreferenceManager.getIsPromoShownTwice())
                        {
                            Constants.shouldShowPromoWeapon = true;
                            PreferenceManager.resetIsPromoShown();
                            PreferenceManager.setIsPromoShownTwice();
                            // Restarts the event flow string from this failure before the dialog
                            // step is added.
                            Constants.EventFlowString = string.Format("Mission{0}:Fail", Constants.Selected_Level - 1);
                            if (retryOnlyDialouge != null)
                            {
                                Constants.EventFlowString += ":FreeDialogue";
                                Constants.ReportEventFlowString();
                                retryOnlyDialouge.MoveToPostion(0);
                            }
                        }
                    }



                    // Brings the result panels in only after a successful report; on the normal
                    // path this is the first time they appear.
                    BottomArea.MoveToPostion(0, false, 0.2f);
                    MainScreen.MoveToPostion(0, false, 0.6f);
                    Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingEnd", "TutorialComplete");
                    break;
                default:
                    Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallFail", "TutorialComplete");
                    // Retry restarts the whole coroutine with the same values; its wait is chosen
                    // again from the current flags, and revive_game_over is false by then.
                    errorScreen.ShowErrorScreen(msg, () => StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive, won)));
                    break;
            }
            loadingScreen.MoveToPostion(1);
        });
    }
}

#endregion //LevelWinFail
