// Stand-in for the Play Games plugin (PlayGameServices): a sign-in service that only keeps what it was asked.
using System.Collections.Generic;

public static class PlayGameServices
{
    public static List<string> asked = new List<string>();

    public static void enableDebugLog(bool on) { asked.Add("enableDebugLog " + on); }
    public static void authenticate() { asked.Add("authenticate"); }
    public static void incrementAchievement(string id, int percent) { asked.Add("incrementAchievement " + id + " " + percent); }
    public static void unlockAchievement(string id, bool showsCompletionNotification) { asked.Add("unlockAchievement " + id); }
}
