// Stand-in for Google Play Games services: logs each achievement and score it is sent.
using UnityEngine;

public static class PlayServicesManager
{
    public static void UnlockAchievement(string id)
    {
        Debug.Log("PlayServicesManager.UnlockAchievement " + id);
    }

    public static void SubmitScoreXP(int score)
    {
        Debug.Log("PlayServicesManager.SubmitScoreXP " + score);
    }

    public static void SubmitScoreKILLS(int score)
    {
        Debug.Log("PlayServicesManager.SubmitScoreKILLS " + score);
    }

    public static void SubmitScoreHUNTS(int score)
    {
        Debug.Log("PlayServicesManager.SubmitScoreHUNTS " + score);
    }
}
