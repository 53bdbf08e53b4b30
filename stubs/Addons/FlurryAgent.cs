// Stand-in for Flurry analytics (FlurryAgent): keeps the events sent.
using System.Collections.Generic;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();
    public List<string> events = new List<string>();

    public void logEvent(string eventName) { events.Add(eventName); }
}
