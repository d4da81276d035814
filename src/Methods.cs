using UnityEngine;

public static class Methods
{
    /// <summary>Lets game time run again after a pause.</summary>
    public static void resumeGame()
    {
        Time.timeScale = 1;
    }
}
