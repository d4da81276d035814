using UnityEngine;
using System.Collections;

/// <summary>
/// Game state shared by the scenes: gameplay sets it while a level is played, and the result
/// screen, the country picker and the helicopter ride read and reset it.
/// </summary>
public static class Constants
{
    public enum Android_Scene
    {
        LEVELFAILCOMPLETE,
    }

    // What each soldier kill earns, e.g. 3 kills give 450 cash and 30 kill points.
    const int CashPerKill = 150;
    const int KillPointsPerKill = 10;

    public static bool isGameOver, revive_game_over, IsLevelOver, BeginPressed, isDeadByBite;
    public static bool shouldShowPromoWeapon, hasPlayedWithPromo, isComingFromTutorial, isComingFromGameplay;
    public static bool shoulShowSuggestionScreen, IsSpecialHunt, WaitForAnimation;
    public static int Selected_Level, Special_Selected_Level, Total_Dragons, KIll_count_dragons, WingShots, HeadShots;
    public static int BonusCount, Bullet_Fired, kill_count_soldier, Level_XP;
    public static string EventFlowString = "", EventFlowString2 = "", EventTutorialFinish = "", EventTutorialString = "";
    public static string Level_Message = "";
    public static Android_Scene Current_Scene;
    public static GangBO CachedServerData_GangBO = new GangBO();
    /// <summary>The promo weapon, null until one is set.</summary>
    public static WeaponInfo discountedWeaponInfo;

    /// <summary>
    /// Clears the level's state for the next play. Callers clear dragons, wing and head shots.
    /// </summary>
    public static void reset()
    {
        isGameOver = false;
        revive_game_over = false;
        IsLevelOver = false;
        isDeadByBite = false;
        BeginPressed = false;
        LMC.gameplayOver = false;
        kill_count_soldier = 0;
        BonusCount = 0;
        Bullet_Fired = 0;
    }

    public static int getLevelCash()
    {
        return kill_count_soldier * CashPerKill;
    }

    /// <summary>0 when nothing was killed, which SetValues reads as a failed mission.</summary>
    public static int getLevelKP()
    {
        return kill_count_soldier * KillPointsPerKill;
    }

    public static void LogGAEvent(string e)
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent(e);
    }

    public static void ReportEventFlowString()
    {
        LogGAEvent(EventFlowString);
    }

    /// <summary>Appends suffix and logs the result only when target holds mark.</summary>
    public static void AppendIfContainsAndLog(ref string target, string suffix, string mark)
    {
        if (target.Contains(mark))
        {
            target += suffix;
            LogGAEvent(target);
        }
    }

    /// <summary>Counts label from one number to another over the seconds, ending on the last.</summary>
    public static void AnimateText(MonoBehaviour host, TextMesh label, int from, int to, float seconds)
    {
        host.StartCoroutine(CountText(label, from, to, seconds));
    }

    static IEnumerator CountText(TextMesh label, int from, int to, float seconds)
    {
        for (float elapsed = 0; elapsed < seconds; elapsed += Time.deltaTime)
        {
            label.text = ((int)(from + (to - from) * elapsed / seconds)).ToString();
            yield return null;
        }
        label.text = to.ToString();
    }

    public static bool getIsGunUnLocked(int id)
    {
        return PlayerPrefs.GetInt("GunUnLocked" + id) == 1;
    }

    public static void incrementPlayerCoins(int coins)
    {
        PlayerPrefs.SetInt("PlayerCoins", PlayerPrefs.GetInt("PlayerCoins") + coins);
    }
}
