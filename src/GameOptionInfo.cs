/*
 * Global options from the settings table; parse overwrites bunkerWaitTime only when present, else
 * three seconds.
 */
using System;
using System.Collections;

public class GameOptionInfo
{
	public static GameOptionInfo instance = new GameOptionInfo();

	public float bunkerWaitTime = 3f;

	public void parse(Hashtable settings)
	{
		if (settings.ContainsKey("bunkerWaitTime"))
		{
			bunkerWaitTime = Convert.ToSingle(settings["bunkerWaitTime"]);
		}
	}
}
