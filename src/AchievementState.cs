/// <summary>
/// Visibility stages of an achievement, from closed through three open levels.
/// </summary>
public enum AchievementState
{
	eClosed,
	eOpenFirst,
	eOpenSecond,
	eOpenThird
}
