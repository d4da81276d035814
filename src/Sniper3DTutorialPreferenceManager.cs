/*
 * Saves each tutorial flag to PlayerPrefs as 1 or 0, and reading treats an unset key as not done.
 */
using UnityEngine;

/// <summary>Which tutorials the player has been through, kept in PlayerPrefs.</summary>
public static class Sniper3DTutorialPreferenceManager
{
    public static bool GetHasBeenThroughGamePlayTutorial()
    {
        return PlayerPrefs.GetInt("HasBeenThroughGamePlayTutorial") == 1;
    }

    public static void SetHasBeenThroughGamePlayTutorial(bool done)
    {
        PlayerPrefs.SetInt("HasBeenThroughGamePlayTutorial", done ? 1 : 0);
    }

    public static void SetHasBeenThroughMenuTutorial(bool done)
    {
        PlayerPrefs.SetInt("HasBeenThroughMenuTutorial", done ? 1 : 0);
    }
}
