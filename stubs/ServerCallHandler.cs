// Stand-in for the game's server: logs what each call sends and works its answer out from it.
using System;
using UnityEngine;

public static class ServerCallHandler
{
    /// <summary>False makes every call answer a connection error.</summary>
    public static bool Reachable = true;

    public static void SyncMissionStart(MonoBehaviour caller, int energy, int health, float timeout, int cost, int level, Action<ServerConstants.ResponceStatusCodes, string> callback)
    {
        Debug.Log(string.Format("ServerCallHandler.SyncMissionStart energy={0} cost={1} level={2}", energy, cost, level));
        if (!Reachable)
            callback(ServerConstants.ResponceStatusCodes.ConnectionError, "Could not reach the server");
        else if (energy < cost)
            callback(ServerConstants.ResponceStatusCodes.NotEnoughEnergy, "Not enough energy");
        else
            callback(ServerConstants.ResponceStatusCodes.Success, "");
    }

    /// <summary>Adds the kill points and XP to the player's server record.</summary>
    public static void SyncMissionComplete(MonoBehaviour caller, int energy, int health, float timeout, int killPoints, int xp, int gold, int cash, int cost, int level, Action<ServerConstants.ResponceStatusCodes, string> callback)
    {
        Debug.Log(string.Format("ServerCallHandler.SyncMissionComplete killPoints={0} xp={1} gold={2} cash={3} level={4}", killPoints, xp, gold, cash, level));
        if (!Reachable)
        {
            callback(ServerConstants.ResponceStatusCodes.ConnectionError, "Could not reach the server");
            return;
        }
        Constants.CachedServerData_GangBO.killPoints += killPoints;
        Constants.CachedServerData_GangBO.experiencePoints += xp;
        callback(ServerConstants.ResponceStatusCodes.Success, "");
    }
}
