using System;
using System.Collections.Generic;

public class GameConstants
{
	public static bool IsDebug = false;

	/// <summary>
	/// One row per AchievementType: its name, then the ids of its second and third tiers.
	/// </summary>
	public static string[,] ACHIEVEMENTS = CreateAchievements();

	public static Dictionary<Player.ScoreType, int> ScoreTypeToInt = new Dictionary<Player.ScoreType, int>()
	{
		{ Player.ScoreType.eFirstAchiev, 50 },
		{ Player.ScoreType.eSecondAchiev, 100 },
		{ Player.ScoreType.eThirdAchiev, 200 },
		{ Player.ScoreType.eDestroyed, 30 }
	};

	private static string[,] CreateAchievements()
	{
		string[] names = Enum.GetNames(typeof(AchievementType));
		string[,] table = new string[names.Length, 3];
		for (int i = 0; i < names.Length; i++)
		{
			table[i, 0] = names[i];
			table[i, 1] = "YOUR_" + names[i] + "_SECOND_ID";
			table[i, 2] = "YOUR_" + names[i] + "_THIRD_ID";
		}
		return table;
	}
}
