/// <summary>
/// Level statistics, sent to Flurry.
/// </summary>
public class Analytics
{
	/// <summary>
	/// Each method logs one event whose name ends with the level, e.g. level 3 gives
	/// FAIL_LEVEL_FIRST_TIME_3; the caller chooses first-time or repeat.
	/// </summary>
	public static void SendFailLevelFirstTime(int level)
	{
		FlurryAgent.Instance.logEvent("FAIL_LEVEL_FIRST_TIME_" + level);
	}

	public static void SendFailLevelNotFirstTime(int level)
	{
		FlurryAgent.Instance.logEvent("FAIL_LEVEL_NOT_FIRST_TIME_" + level);
	}

	public static void SendFinishLevelFirstTime(int level)
	{
		FlurryAgent.Instance.logEvent("FINISH_LEVEL_FIRST_TIME_" + level);
	}

	public static void SendFinishLevelNotFirstTime(int level)
	{
		FlurryAgent.Instance.logEvent("FINISH_LEVEL_NOT_FIRST_TIME_" + level);
	}
}
