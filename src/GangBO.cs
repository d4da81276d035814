/// <summary>The player's record as the server last sent it.</summary>
public class GangBO
{
    public int killPoints;
    public int experiencePoints;
}
