/*
 * Tracks a counter against three ascending thresholds and mirrors tier changes to Play Games.
 * Writing currentValue clamps the value and runs check(). check() recomputes state, awards score,
 * unlocks the tier's achievement through SetAchiev and may show a popup. The setter then reports
 * progress as a percentage of the limit for the state that check() just set, so check() must run
 * before that percentage is computed.
 */
using System.Security.Cryptography;
using UnityEngine;

public class Achievement
{
    private int _currentValue;

    /// <summary>
    /// Defaults to a fixed type with every threshold at zero, so any non-negative write counts as
    /// reaching the third tier.
    /// </summary>
    public Achievement()
    {
        _currentValue = 0;
        state = AchievementState.eClosed;
        type = AchievementType.CgkIouXy1LAcEAIQHA;

        firstLevel = 0;
        secondLevel = 0;
        thirdLevel = 0;
    }

    public Achievement(AchievementType aType, int aFirst, int aSecond, int aThird)
    {
        _currentValue = 0;
        state = AchievementState.eClosed;
        type = aType;

        firstLevel = aFirst;
        secondLevel = aSecond;
        thirdLevel = aThird;
    }

    public int firstLevel { get; set; }

    public int secondLevel { get; set; }

    public int thirdLevel { get; set; }

    public AchievementType type { get; set; }

    public AchievementState state { get; set; }

    public int currentValue
    {
        get
        {
            return _currentValue;
        }
        set
        {
            // A write at or past thirdLevel is stored as thirdLevel.
            if (value >= thirdLevel) _currentValue = thirdLevel;
            else _currentValue = value;
            check();

            // With levels 5, 10 and 20, writing 7 leaves state eOpenFirst, so the limit is
            // secondLevel and per is 7 / 10 * 100 = 70. Writing 25 is stored as 20, state becomes
            // eOpenThird and per is 100.
            float per = (float)_currentValue / GetLimitByState(state) * 100;
            Debug.Log("Set Acivments from ...");
            PlayGameServices.incrementAchievement(type.ToString(), (int)per);
        }
    }

    /// <summary>
    /// Returns the threshold of the next tier, or thirdLevel once that is reached.
    /// </summary>
    private int GetLimitByState(AchievementState state)
    {
        // eClosed maps to the first threshold, and a state outside these four falls through to 1.
        switch (state)
        {
            case AchievementState.eClosed:
                return firstLevel;
            case AchievementState.eOpenFirst:
                return secondLevel;
            case AchievementState.eOpenSecond:
            case AchievementState.eOpenThird:
                return thirdLevel;
        }
        return 1;
    }

    private void SetAchiev(string str, string state)
    {
        Debug.Log(str);
        // Scans the first 15 rows of ACHIEVEMENTS for a row whose column 0 equals the type name.
        // Columns 0, 1 and 2 hold the IDs unlocked for the first, second and third tier, chosen by
        // matching the state's enum name. eClosed unlocks nothing.
        for (int i = 0; i < 15; i++)
        {
            if (str == GameConstants.ACHIEVEMENTS[i, 0])
            {
                if (state == "eOpenFirst") {
                    Debug.Log(GameConstants.ACHIEVEMENTS[i, 0]);
                    PlayGameServices.unlockAchievement(GameConstants.ACHIEVEMENTS[i, 0], false);
                }
                else if (state == "eOpenSecond") { 
                    Debug.Log(GameConstants.ACHIEVEMENTS[i, 1]);
                    PlayGameServices.unlockAchievement(GameConstants.ACHIEVEMENTS[i, 1], false);
                }
                else if (state == "eOpenThird") { 
                    Debug.Log(GameConstants.ACHIEVEMENTS[i, 2]);
                    PlayGameServices.unlockAchievement(GameConstants.ACHIEVEMENTS[i, 2], false);
                }
            }
        }
    }

    /// <summary>
    /// The branches test the highest threshold first, so the levels must ascend for each tier to be
    /// reachable. Score is added only when a GameFacade exists and the state differs.
    /// </summary>
    private void check()
    {
        if (currentValue >= thirdLevel)
        {
            // In the third tier, state, unlock and popup change only on the transition and only
            // when GameFacade.instance exists; without it the state stays as it was.
            if (GameFacade.instance != null && state != AchievementState.eOpenThird)
            {
                GameFacade.instance.player.addScore(Player.ScoreType.eThirdAchiev, GameConstants.ScoreTypeToInt[Player.ScoreType.eThirdAchiev]);
                state = AchievementState.eOpenThird;
                SetAchiev(type.ToString(), state.ToString());
                if (UiController.Instance)
                {
                    UiController.Instance.ShowAchievementPopup(this);
                }
            }
        }
        else if (currentValue >= secondLevel)
        {
            if (GameFacade.instance != null && state != AchievementState.eOpenSecond)
            {
                GameFacade.instance.player.addScore(Player.ScoreType.eSecondAchiev, GameConstants.ScoreTypeToInt[Player.ScoreType.eSecondAchiev]);
            }
            // Unlike the third tier, state and the unlock call are applied on every write in this
            // range. The popup shows only when the value lands exactly on the threshold.
            state = AchievementState.eOpenSecond;
            SetAchiev(type.ToString(), state.ToString());
            if (currentValue == secondLevel)
            {
                if (UiController.Instance)
                {
                    UiController.Instance.ShowAchievementPopup(this);
                }
            }
        }
        else if (currentValue >= firstLevel)
        {
            if (GameFacade.instance != null && state != AchievementState.eOpenFirst)
            {
                GameFacade.instance.player.addScore(Player.ScoreType.eFirstAchiev, GameConstants.ScoreTypeToInt[Player.ScoreType.eFirstAchiev]);
            }
            state = AchievementState.eOpenFirst;
            SetAchiev(type.ToString(), state.ToString());
            if (currentValue == firstLevel)
            {
                if (UiController.Instance)
                {
                    UiController.Instance.ShowAchievementPopup(this);
                }
            }
        }
        else
        {
           // Values below firstLevel, including negative writes that escape the upper clamp, drop
           // the state back to eClosed.
           state = AchievementState.eClosed;
        }
    }
}
