// Stand-in for the promo content service: logs each placement it is asked to show.
using UnityEngine;

public static class AdManager
{
    public static void ShowPHContent(string placement)
    {
        Debug.Log("AdManager.ShowPHContent " + placement);
    }
}
