/*
 * Every value is an int in PlayerPrefs under a fixed key, read and written directly with no cache,
 * so a set is seen by the next get. Flags are stored as 1 for true and 0 for false. Keys never
 * written read as 0, except the campaign, random and special level numbers.
 */
using UnityEngine;

/// <summary>The player's saved progress and flags, kept in PlayerPrefs.</summary>
public static class PreferenceManager
{
    public static int NumberOfTimesGameIsPlayed
    {
        get { return PlayerPrefs.GetInt("NumberOfTimesGameIsPlayed"); }
        set { PlayerPrefs.SetInt("NumberOfTimesGameIsPlayed", value); }
    }

    public static bool HasRatedUs
    {
        // Any stored value other than 1, for example 2, reads as false, and so does an unset key.
        get { return PlayerPrefs.GetInt("HasRatedUs") == 1; }
        set { PlayerPrefs.SetInt("HasRatedUs", value ? 1 : 0); }
    }

    public static int getHuntsNumber()
    {
        return PlayerPrefs.GetInt("HuntsNumber");
    }

    public static void setHuntsNumber(int hunts)
    {
        PlayerPrefs.SetInt("HuntsNumber", hunts);
    }

    public static int getXP()
    {
        return PlayerPrefs.GetInt("XP");
    }

    public static int getKillShots()
    {
        return PlayerPrefs.GetInt("KillShots");
    }

    public static bool getGameTutorialShowin()
    {
        return PlayerPrefs.GetInt("GameTutorialShowin") == 1;
    }

    public static bool GetHasFinishedLevel(int level)
    {
        // The level is appended to the key, so level 3 is kept under HasFinishedLevel3 and each
        // level has its own flag.
        return PlayerPrefs.GetInt("HasFinishedLevel" + level) == 1;
    }

    public static void SetHasFinishedLevel(int level, bool finished)
    {
        PlayerPrefs.SetInt("HasFinishedLevel" + level, finished ? 1 : 0);
    }

    // The campaign level, random hunt and special hunt numbers start at 1: the first win of each
    // stores 2.
    public static int getLevelNumber()
    {
        return PlayerPrefs.GetInt("LevelNumber", 1);
    }

    public static void setLevelNumber(int level)
    {
        PlayerPrefs.SetInt("LevelNumber", level);
    }

    public static int getRandomLevelNumber()
    {
        return PlayerPrefs.GetInt("RandomLevelNumber", 1);
    }

    public static void setRandomLevelNumber(int level)
    {
        PlayerPrefs.SetInt("RandomLevelNumber", level);
    }

    public static int getSpecialLevelNumber()
    {
        return PlayerPrefs.GetInt("SpecialLevelNumber", 1);
    }

    public static void setSpecialLevelNumber(int level)
    {
        PlayerPrefs.SetInt("SpecialLevelNumber", level);
    }

    public static bool getIsPromoShown()
    {
        return PlayerPrefs.GetInt("IsPromoShown") == 1;
    }

    public static void resetIsPromoShown()
    {
        // Stores 0 rather than removing the key, so getIsPromoShown reads false afterwards.
        PlayerPrefs.SetInt("IsPromoShown", 0);
    }

    public static bool getIsPromoShownTwice()
    {
        return PlayerPrefs.GetInt("IsPromoShownTwice") == 1;
    }

    public static void setIsPromoShownTwice()
    {
        // Only ever writes 1, and nothing in this class clears the flag.
        PlayerPrefs.SetInt("IsPromoShownTwice", 1);
    }
}
