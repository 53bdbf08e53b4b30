// Stand-in for Thumzap analytics (ThumzapSDK): keeps what was tracked, "name" or "name json".
using System.Collections.Generic;

public static class ThumzapSDK
{
    public static List<string> tracked = new List<string>();

    public static void track(string eventName) { tracked.Add(eventName); }
    public static void track(string eventName, string json) { tracked.Add(eventName + " " + json); }
}
