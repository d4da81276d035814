// Stand-in for the analytics service: logs each design event it is sent.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        Debug.Log("GAManager.LogDesignEvent " + eventName);
    }
}
