// Stand-in for the AppsFlyer analytics SDK, which is not rebuilt: each tracked event is written to
// the player log instead of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackEvent(string eventName, string eventValue) { Debug.Log("AppsFlyer: " + eventName + " = " + eventValue); }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer: " + eventName + " " + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)));
    }
}
