using UnityEngine;

/// <summary>The player's saved energy: each play costs some, and it starts full.</summary>
public static class EnergyManager
{
    const int MaxEnergy = 5;
    const int EnergyPerPlay = 1;

    public static int EnergyValue
    {
        get { return PlayerPrefs.GetInt("EnergyValue", MaxEnergy); }
        set { PlayerPrefs.SetInt("EnergyValue", value); }
    }

    public static bool HasEnoughEnergyToPlay()
    {
        return EnergyValue >= EnergyPerPlay;
    }

    public static void UseEnergy()
    {
        EnergyValue -= EnergyPerPlay;
    }
}
