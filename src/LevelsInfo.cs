using System.Collections;
using System.Collections.Generic;

public class LevelsInfo
{
	public static LevelsInfo instance = new LevelsInfo();

	public List<LevelInfo> levels = new List<LevelInfo>();

	/// <summary>
	/// Replaces the levels with those of the config, in its order.
	/// </summary>
	public void parseSettings(ArrayList levelsList)
	{
		levels.Clear();
		foreach (Hashtable levelHashtable in levelsList)
		{
			LevelInfo levelInfo = new LevelInfo();
			levelInfo.parse(levelHashtable);
			levels.Add(levelInfo);
		}
	}
}
