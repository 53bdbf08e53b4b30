using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void Achievements_ProgressRaisesATierWithScoreUnlockAndPopup()
	{
		GameFacade game = StartGame();

		// One progress step reaches the first tier of this achievement. It scores 50 as
		// eFirstAchiev, asks Play Games for both an unlock and an increment, and shows the popup
		// with that tier's icon, name and colour.
		PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQHA, 1);

		Assert.Equal(50, game.player.getScore(Player.ScoreType.eFirstAchiev));
		Assert.Contains("unlockAchievement CgkIouXy1LAcEAIQHA", string.Join("|", PlayGameServices.asked));
		Assert.Contains(PlayGameServices.asked, s => s.StartsWith("incrementAchievement CgkIouXy1LAcEAIQHA"));
		AchievementPopupView popup = Find<AchievementPopupView>();
		tk2dSprite icon = Field<tk2dSprite>(popup, "_icon");
		Assert.Equal(icon.GetSpriteIdByName("CgkIouXy1LAcEAIQHA"), icon.spriteId);
		Assert.True(icon.spriteId >= 0);
		Assert.Equal("Neat Sapper", Field<tk2dTextMesh>(popup, "_name").renderedText);
		Assert.Equal(new Color(1.0f, 0.6392157f, 0.30588236f, 1.0f), icon.color);
		Assert.True(popup.animation.isPlaying);
	}

	[Fact]
	public void Achievements_TiersScoreOnceEachAndThePopupShowsOnlyOnTheThreshold()
	{
		GameFacade game = StartGame();
		AchievementType type = AchievementType.CgkIouXy1LAcEAIQJQ;
		tk2dTextMesh name = Field<tk2dTextMesh>(Find<AchievementPopupView>(), "_name");

		PlayerInfo.instance.addAchievProgress(type, 1);
		// Blanking the popup name lets the next assertion tell whether a second popup appeared. A
		// step below the next threshold must leave the name empty and must not score the tier
		// again.
		name.text = "";
		name.Commit();
		PlayerInfo.instance.addAchievProgress(type, 1);
		Assert.Equal(50, game.player.getScore(Player.ScoreType.eFirstAchiev));
		Assert.Equal("", name.renderedText);

		// The total is now 1 + 1 + 8 = 10, which reaches the second tier: 100 points and its own
		// unlock id.
		PlayerInfo.instance.addAchievProgress(type, 8);
		Assert.Equal(100, game.player.getScore(Player.ScoreType.eSecondAchiev));
		Assert.Equal("Intuition", name.renderedText);
		Assert.Contains("unlockAchievement YOUR_CgkIouXy1LAcEAIQJQ_SECOND_ID", string.Join("|", PlayGameServices.asked));

		// The total is 30 and then 31, so the third tier (200 points, another icon colour) is
		// reached by 31 at the latest.
		PlayerInfo.instance.addAchievProgress(type, 20);
		PlayerInfo.instance.addAchievProgress(type, 1);
		Assert.Equal(200, game.player.getScore(Player.ScoreType.eThirdAchiev));
		Assert.Contains("unlockAchievement YOUR_CgkIouXy1LAcEAIQJQ_THIRD_ID", string.Join("|", PlayGameServices.asked));
		Assert.Equal(new Color(1.0f, 0.8980392f, 0f, 1.0f), Field<tk2dSprite>(Find<AchievementPopupView>(), "_icon").color);
	}

	[Fact]
	public void Achievements_WithoutAGameSceneProgressScoresNothing()
	{
		Scenes.BuildPersistent();
		Host.Step(Frame);
		// With only the persistent scene, the unlock is still asked for, but nothing scores and no
		// hit-text popup is made.
		PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQHA, 1);
		Assert.Contains(PlayGameServices.asked, s => s.StartsWith("unlockAchievement CgkIouXy1LAcEAIQHA"));
		Assert.Empty(Object.FindObjectsOfType(typeof(HitTextController)));
	}
}
