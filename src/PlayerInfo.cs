/*
 * Holds the player's progress as one shared object built on first read of instance, which loads
 * coins, hp (default 3), skin, level and score fields from PlayerPrefs. The coin, globalHp,
 * currentSkin and friends setters store the value and then raise their event so listeners can
 * redraw, while the plain public fields raise nothing. The levels getter builds per-level state
 * from LevelsInfo as the config grows. Save writes those values back under the same keys, but the
 * menu flags, friends and achievements are kept only in memory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress across scenes: read from PlayerPrefs when first used, written by Save.
/// </summary>
public class PlayerInfo
{
	private static PlayerInfo _instance;

	public static PlayerInfo instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PlayerInfo();
			}
			return _instance;
		}
	}

	public event System.Action coinEvent;
	public event System.Action<PlayerInfo> hpEvent;
	public event System.Action skinEvent;
	public event System.Action faceboolEvent;

	public GameMode gameMode = GameMode.eCampaign;
	public int currentLevel;
	public int lastComplete;
	public int PurchasedCoins;
	public int PurchaseLife;
	public int prevSurviveScore;
	public int surviveScore;
	public bool isReturnFromMenu;
	public bool isShop;
	public bool isInventory;
	public bool isMap;

	private int _coin;
	private int _globalHp;
	private SkinType _currentSkin;
	private List<FriendInfo> _friends = new List<FriendInfo>();
	private List<Level> _levels = new List<Level>();
	private Dictionary<AchievementType, Achievement> _achievements = new Dictionary<AchievementType, Achievement>();

	private PlayerInfo()
	{
		_coin = PlayerPrefs.GetInt("coin", 0);
		_globalHp = PlayerPrefs.GetInt("globalHp", 3);
		_currentSkin = (SkinType)PlayerPrefs.GetInt("currentSkin", 0);
		currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
		lastComplete = PlayerPrefs.GetInt("lastComplete", 0);
		PurchasedCoins = PlayerPrefs.GetInt("PurchasedCoins", 0);
		PurchaseLife = PlayerPrefs.GetInt("PurchaseLife", 0);
		prevSurviveScore = PlayerPrefs.GetInt("prevSurviveScore", 0);
		surviveScore = PlayerPrefs.GetInt("surviveScore", 0);

		foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
		{
			// Every AchievementType starts from the same arguments on each run; achievement
			// progress is never read from or written to PlayerPrefs.
			_achievements[type] = new Achievement(type, 1, 10, 25);
		}
	}

	public int coin
	{
		get { return _coin; }
		set
		{
			_coin = value;
			// Raised after the field is stored, so a handler reading coin sees the new value;
			// assigning an unchanged value still raises it.
			if (coinEvent != null) coinEvent();
		}
	}

	public int globalHp
	{
		get { return _globalHp; }
		set
		{
			_globalHp = value;
			// Unlike the other events, this one passes the PlayerInfo itself to its handlers.
			if (hpEvent != null) hpEvent(this);
		}
	}

	public SkinType currentSkin
	{
		get { return _currentSkin; }
		set
		{
			_currentSkin = value;
			if (skinEvent != null) skinEvent();
		}
	}

	/// <summary>
	/// The first campaign level teaches the game.
	/// </summary>
	public bool isTutorialLevel
	{
		get { return gameMode == GameMode.eCampaign && currentLevel == 0; }
	}

	public List<FriendInfo> friends
	{
		get { return _friends; }
		set
		{
			_friends = value;
			if (faceboolEvent != null) faceboolEvent();
		}
	}

	/// <summary>
	/// One Level per level of the config, read when the config has them; the first is open.
	/// </summary>
	public List<Level> levels
	{
		get
		{
			// Starts at the count already built, so each read only appends levels the config has
			// gained, and existing Level objects keep their changes. Example: 2 built and 5 in the
			// config gives levels 3 to 5, read from keys levelState2 to levelState4.
			for (int i = _levels.Count; i < LevelsInfo.instance.levels.Count; i++)
			{
				Level level = new Level();
				level.levelNumber = i + 1;
				// Keys are zero-based while levelNumber is one-based; with no saved value, index 0
				// is open and every other level closed.
				level.state = (LevelState)PlayerPrefs.GetInt("levelState" + i, i == 0 ? (int)LevelState.eOpen : (int)LevelState.eClosed);
				level.LevelFailedSecondTime = PlayerPrefs.GetInt("levelFailed" + i, 0) == 1;
				_levels.Add(level);
			}
			return _levels;
		}
	}

	public Level GetLevel(int index)
	{
		// An out-of-range index, or any index when the config has no levels, gives null instead of
		// throwing.
		if (index < 0 || index >= levels.Count)
		{
			return null;
		}
		return levels[index];
	}

	public int GetNumberOfPassedLevels()
	{
		return levels.FindAll(level => level.state == LevelState.ePassed).Count;
	}

	public void addAchievProgress(AchievementType type, int progress)
	{
		// Only raises the in-memory counter; nothing here checks thresholds, and Save does not
		// store it.
		_achievements[type].currentValue += progress;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("coin", _coin);
		PlayerPrefs.SetInt("globalHp", _globalHp);
		PlayerPrefs.SetInt("currentSkin", (int)_currentSkin);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("lastComplete", lastComplete);
		PlayerPrefs.SetInt("PurchasedCoins", PurchasedCoins);
		PlayerPrefs.SetInt("PurchaseLife", PurchaseLife);
		PlayerPrefs.SetInt("prevSurviveScore", prevSurviveScore);
		PlayerPrefs.SetInt("surviveScore", surviveScore);
		// Goes through the levels getter, so config levels not yet built are created and saved
		// with their default state.
		for (int i = 0; i < levels.Count; i++)
		{
			PlayerPrefs.SetInt("levelState" + i, (int)levels[i].state);
			PlayerPrefs.SetInt("levelFailed" + i, levels[i].LevelFailedSecondTime ? 1 : 0);
		}
	}
}
