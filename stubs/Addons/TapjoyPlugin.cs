// Stand-in for the Tapjoy plugin (TapjoyPlugin): connects at once; points are earned only through EarnTapPoints (a test's call).
using System;
using System.Collections.Generic;

public static class TapjoyPlugin
{
    public static event Action connectCallSucceeded;
    public static event Action<int> getTapPointsSucceeded;
    public static event Action<int> tapPointsEarned;
    public static event Action getFullScreenAdFailed;
    public static event Action videoAdCompleted;
    public static event Action<int> viewOpened;
    public static event Action<int> viewClosed;

    public static List<string> asked = new List<string>();

    public static void SetCallbackHandler(string handlerName) { asked.Add("SetCallbackHandler " + handlerName); }

    /// <summary>
    /// Raises connectCallSucceeded at once, before returning and with no network call, while the
    /// real plugin reports the connection later through its callback.
    /// </summary>
    public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
    {
        asked.Add("RequestTapjoyConnect " + appId);
        if (connectCallSucceeded != null) connectCallSucceeded();
    }

    // The balance is always 0.
    public static void GetTapPoints()
    {
        asked.Add("GetTapPoints");
        if (getTapPointsSucceeded != null) getTapPointsSucceeded(0);
    }

    public static void SpendTapPoints(int amount) { asked.Add("SpendTapPoints " + amount); }

    // Test side: the user earned points.
    public static void EarnTapPoints(int amount)
    {
        if (tapPointsEarned != null) tapPointsEarned(amount);
    }

    internal static void Reset()
    {
        asked.Clear();
        connectCallSucceeded = null; getTapPointsSucceeded = null; tapPointsEarned = null;
        getFullScreenAdFailed = null; videoAdCompleted = null; viewOpened = null; viewClosed = null;
    }
}
