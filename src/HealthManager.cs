/// <summary>The player's health, starting full.</summary>
public static class HealthManager
{
    public static int HealthValue = 100;
}
