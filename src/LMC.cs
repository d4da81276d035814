/// <summary>The level's gameplay state that the result screen reads and ends.</summary>
public static class LMC
{
    public static bool gameplayOver;
    public static int g_enemyUnitsRemaining;
}
