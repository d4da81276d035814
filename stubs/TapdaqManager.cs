// Stand-in for the Tapdaq ads plug-in's scene object: logs each ad it is asked to show.
using UnityEngine;

public class TapdaqManager : MonoBehaviour
{
    public void showPlayHaven2()
    {
        Debug.Log("TapdaqManager.showPlayHaven2");
    }

    public static void showVidAd()
    {
        Debug.Log("TapdaqManager.showVidAd");
    }

    public static void ShowInterstatialAd()
    {
        Debug.Log("TapdaqManager.ShowInterstatialAd");
    }

    public static void RequestAd()
    {
        Debug.Log("TapdaqManager.RequestAd");
    }
}
