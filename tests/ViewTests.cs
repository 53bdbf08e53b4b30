/*
 * Drives the game's screens through play: the win and game-over views, the HUD, the Facebook
 * leaderboard and the rate prompt. Each test starts a level with StartGame and triggers an
 * outcome, such as showWin or a hit of 3 that ends the run. It then steps a frame so the views
 * appear and reads their private fields by name through Field to check text, sprites and active
 * objects. Analytics and platform stubs keep what they were sent, so assertions cover those
 * recorded strings as well as PlayerInfo and PlayerPrefs.
 */
using System.IO;
using SyroLio.UI.Controls;
using UnityEngine;
using Xunit;

public class ViewTests : GameTest
{
	private static tk2dButton Button(Component view, string name)
	{
		return Field<tk2dButton>(view, name);
	}

	/// <summary>
	/// Marks indexes 0 through levels-1 as passed, so Pass(9) passes indexes 0 to 8.
	/// </summary>
	private static void Pass(int levels)
	{
		for (int i = 0; i < levels; i++)
		{
			PlayerInfo.instance.GetLevel(i).state = LevelState.ePassed;
		}
	}

	[Fact]
	public void WinView_RecordsTheWinOpensTheNextLevelAndItsButtonsLoadScenes()
	{
		// Winning index 1 marks it passed, opens index 2 and sets lastComplete to 1. The analytics
		// event names it level 2 and the level-up tracker reports 3, so each reported number is
		// offset from the index.
		GameFacade game = StartGame(1);
		game.showWin();
		Host.Step(Frame);

		Assert.Equal(LevelState.ePassed, PlayerInfo.instance.GetLevel(1).state);
		Assert.Equal(LevelState.eOpen, PlayerInfo.instance.GetLevel(2).state);
		Assert.Equal(1, PlayerInfo.instance.lastComplete);
		Assert.Contains("FINISH_LEVEL_FIRST_TIME_2", FlurryAgent.Instance.events);
		Assert.Contains("levelUp {'current_level':\"3\"}", ThumzapSDK.tracked);
		Assert.Equal((int)LevelState.ePassed, PlayerPrefs.GetInt("levelState1"));
		// No rate alert is shown with only one level passed.
		Assert.Null(EtceteraBinding.lastAlertButtons);
		WinView view = Find<WinView>();
		// The in-game panel is hidden while the win view is up.
		Assert.False(UIGamePanel.Instance.gameObject.activeSelf);

		// The shop button loads the Menu scene and shows the shop panel there, and isShop reads
		// false afterward.
		Click(Button(view, "shopButton"));
		Host.Step(Frame);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(PlayerInfo.instance.isShop);
		Assert.True(Field<GameObject>(UiMenuController.instance, "shop").activeSelf);
	}

	[Fact]
	public void WinView_TheLastLevelOpensNothingAndTutorialsShowAtElevenPassed()
	{
		// Winning index 29 still records the pass and reports level 30, and no tutorial popup
		// appears with just that pass.
		GameFacade game = StartGame(29);
		game.showWin();
		Host.Step(Frame);
		Assert.Equal(LevelState.ePassed, PlayerInfo.instance.GetLevel(29).state);
		Assert.Contains("levelUp {'current_level':\"30\"}", ThumzapSDK.tracked);
		Assert.False(Field<GameObject>(TutorialPopup.instance, "popup").activeSelf);

		// Indexes 0 to 8 plus the earlier 29, plus the win on 10, make eleven passed levels, which
		// is when the tutorial popup shows.
		Pass(9);
		game = StartGame(10);
		game.showWin();
		Host.Step(Frame);
		Assert.True(Field<GameObject>(TutorialPopup.instance, "popup").activeSelf);

		// Restart reloads Game2, and the old facade is destroyed, so Unity's null check on game
		// turns true. The new player starts on row 0.
		Click(Button(Find<WinView>(), "restartButton"));
		Assert.Equal("Game2", Application.loadedLevelName);
		Assert.True(game == null);
		Assert.Equal(0, GameFacade.instance.playerController.cell.GlobalRow);
	}

	[Fact]
	public void WinView_OutsideTheCampaignNothingIsRecordedAndNextMakesWayForMenu()
	{
		// In random mode the win records nothing: the level stays closed, next is hidden and the
		// down-menu button takes its place.
		GameFacade game = StartGame(1, GameMode.eRandom);
		game.showWin();
		Host.Step(Frame);
		WinView view = Find<WinView>();
		Assert.Equal(LevelState.eClosed, PlayerInfo.instance.GetLevel(1).state);
		Assert.False(Button(view, "nextButton").gameObject.activeSelf);
		Assert.True(Button(view, "downMenuButton").gameObject.activeSelf);
		Click(Button(view, "downMenuButton"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverView_ShowsScoreSpendsALifeSendsAnalyticsAndRestarts()
	{
		GameFacade game = StartGame(1);
		UIGamePanel.Instance.LineProgress = 4;
		// A hit of 3 ends the run here, and the loss spends one global life, taking globalHp from
		// 3 to 2.
		game.playerController.hit(3);
		Host.Step(Frame);

		GameOverView view = Find<GameOverView>();
		Assert.Equal(2, PlayerInfo.instance.globalHp);
		Assert.Equal("Score: 0", Field<tk2dTextMesh>(view, "scoreText").renderedText);
		// In campaign mode the encourage text shows and the line-progress block stays hidden. The
		// survival test below shows the opposite.
		Assert.True(Field<GameObject>(view, "encourageText").activeSelf);
		Assert.False(Field<GameObject>(view, "_lineProgress").activeSelf);
		Assert.Contains("FAIL_LEVEL_FIRST_TIME_2", FlurryAgent.Instance.events);
		Assert.Contains("matchLost", ThumzapSDK.tracked);
		tk2dSprite title = Field<tk2dSprite>(view, "mainText");
		Assert.Equal(title.GetSpriteIdByName("dead_title"), title.spriteId);
		Assert.True(title.gameObject.activeInHierarchy);
		Assert.False(Field<tk2dSprite>(view, "survMainText").gameObject.activeInHierarchy);
		Assert.False(Field<tk2dTextMesh>(view, "survivalScore").gameObject.activeInHierarchy);
		Assert.False(Field<tk2dTextMesh>(view, "survivalHighScore").gameObject.activeInHierarchy);

		Click(Button(view, "restartButton"));
		Assert.Equal("Game2", Application.loadedLevelName);
		Assert.True(game == null);
		// A second loss on the same level counts as not first time and spends another life, taking
		// 2 to 1.
		GameFacade.instance.playerController.hit(3);
		Host.Step(Frame);
		Assert.Contains("FAIL_LEVEL_NOT_FIRST_TIME_2", FlurryAgent.Instance.events);
		Assert.Equal(1, PlayerInfo.instance.globalHp);
	}

	[Fact]
	public void GameOverView_TitlesFollowTheModeAndTheLastLifeOffersTheHpBonus()
	{
		// The stored best is 20 and the run scores 30. That beats it, so the title uses the
		// new-record sprite, the high score reads 30 and prevSurviveScore keeps 20.
		PlayerInfo.instance.surviveScore = 20;
		GameFacade game = StartGame(1, GameMode.eSurvival);
		UIGamePanel.Instance.LineProgress = 4;
		game.player.addScore(Player.ScoreType.eDestroyed, 30);
		game.playerController.hit(3);
		Host.Step(Frame);
		GameOverView view = Find<GameOverView>();
		tk2dSprite survivalTitle = Field<tk2dSprite>(view, "survMainText");
		Assert.Equal(survivalTitle.GetSpriteIdByName("UINewRecord"), survivalTitle.spriteId);
		Assert.True(survivalTitle.gameObject.activeInHierarchy);
		Assert.Equal("High score: 30", Field<tk2dTextMesh>(view, "survivalHighScore").renderedText);
		Assert.Equal("4", Field<tk2dTextMesh>(view, "_lineProgressText").renderedText);
		Assert.Equal(20, PlayerInfo.instance.prevSurviveScore);
		Assert.False(Field<GameObject>(view, "encourageText").activeSelf);

		// A second survival run adds no score and stays below the stored 30. The title falls back
		// to the your-score sprite and surviveScore stays 30.
		game = StartGame(1, GameMode.eSurvival);
		game.playerController.hit(3);
		Host.Step(Frame);
		survivalTitle = Field<tk2dSprite>(Find<GameOverView>(), "survMainText");
		Assert.Equal(survivalTitle.GetSpriteIdByName("UIYourScore"), survivalTitle.spriteId);
		Assert.Equal(30, PlayerInfo.instance.surviveScore);

		// On the last global life the campaign title switches to the failed sprite, and restart
		// opens the bonus popup holding a GlobalHpBonus.
		PlayerInfo.instance.globalHp = 1;
		game = StartGame(1);
		game.playerController.hit(3);
		Host.Step(Frame);
		view = Find<GameOverView>();
		tk2dSprite title = Field<tk2dSprite>(view, "mainText");
		Assert.Equal(title.GetSpriteIdByName("UiCampaignFailed"), title.spriteId);
		Click(Button(view, "restartButton"));
		Assert.True(UIManager.Instance.BonusPopup.gameObject.activeSelf);
		Assert.IsType<GlobalHpBonus>(UIManager.Instance.BonusPopup.bonus);
	}

	[Fact]
	public void Hud_ShowsHpAndCoinsAndTheMenuHandlesFailedPurchases()
	{
		StartGame(1);
		InfoView hud = Find<InfoView>();
		Assert.Equal("3", Field<tk2dTextMesh>(hud, "hp").renderedText);
		// The HUD texts are checked without a frame step, so they must follow coin and globalHp as
		// soon as these are assigned.
		PlayerInfo.instance.coin += 7;
		PlayerInfo.instance.globalHp = 5;
		Assert.Equal("7", Field<tk2dTextMesh>(hud, "dollar").renderedText);
		Assert.Equal("5", Field<tk2dTextMesh>(hud, "hp").renderedText);

		Application.LoadLevel("Menu");
		Host.Step(Frame);
		PlayerInfo.instance.coin += 1;
		Click(Field<tk2dButton>(Find<InfoController>(), "openSuperShop"));
		Assert.True(Field<GameObject>(UiMenuController.instance, "superShop").activeSelf);
		GameObject waitBack = Field<GameObject>(UiBuilder.instance, "waitBack");
		// OnWaitBack shows the waiting overlay. A failed or cancelled purchase hides it only while
		// InfoController is enabled, and with the controller disabled the overlay stays up.
		UiBuilder.instance.OnWaitBack("UICamera");
		AmazonIAPManager.RaisePurchaseFailed("declined");
		Assert.False(waitBack.activeSelf);
		UiBuilder.instance.OnWaitBack("UICamera");
		AmazonIAPManager.RaisePurchaseCancelled("cancelled");
		Assert.False(waitBack.activeSelf);
		Find<InfoController>().enabled = false;
		UiBuilder.instance.OnWaitBack("UICamera");
		AmazonIAPManager.RaisePurchaseFailed("declined");
		Assert.True(waitBack.activeSelf);
	}

	[Fact]
	public void Leaderboard_ListsFriendsInvitesAndLoadsPictures()
	{
		// Friend pictures are written as local files. The first file must load into an avatar, and
		// the .gif must leave the avatar null.
		string picture = Path.Combine(Application.persistentDataPath, "friend.png");
		File.WriteAllBytes(picture, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
		string gif = Path.Combine(Application.persistentDataPath, "friend.gif");
		File.WriteAllBytes(gif, new byte[] { 71, 73, 70, 56 });
		FB.friends.Add(new FBFriend { id = "11", name = "Ann", installed = true, score = 120 });
		FB.friends.Add(new FBFriend { id = "22", name = "Bob", pictureUrl = picture });
		FB.friends.Add(new FBFriend { id = "33", name = "Cid", pictureUrl = gif });
		Scenes.BuildPersistent();
		Host.Step(Frame);
		Application.LoadLevel("Menu");
		Host.Step(Frame);
		Host.Step(Frame);

		MGList list = Field<MGList>(Find<LeaderboardListController>(), "facebookList");
		// The installed friend with a score takes position 1, shows the score, hides the invite
		// and has a background. A friend who has not installed has no background.
		Assert.Equal(3, list.rows.Count);
		LeaderboardItemView ann = (LeaderboardItemView)list.rows[0];
		Assert.Equal("1", Field<tk2dTextMesh>(ann, "positionText").renderedText);
		Assert.Equal("Ann", Field<tk2dTextMesh>(ann, "nameText").renderedText);
		Assert.Equal("120", Field<tk2dTextMesh>(ann, "scoreText").renderedText);
		Assert.False(Field<GameObject>(ann, "invite").activeSelf);
		Assert.True(Field<tk2dSlicedSprite>(ann, "backgroundSprite").gameObject.activeSelf);
		LeaderboardItemView bob = (LeaderboardItemView)list.rows[1];
		Assert.False(Field<tk2dSlicedSprite>(bob, "backgroundSprite").gameObject.activeSelf);
		Assert.NotNull(FacebookController.friends[1].avatar);
		Assert.NotSame(Field<Texture>(bob, "defaultAvatar"), Field<GameObject>(bob, "photoSprite").renderer.material.mainTexture);
		Assert.Null(FacebookController.friends[2].avatar);

		// Inviting sends an app request with that friend's id and hides the invite control.
		Click(Field<tk2dButton>(bob, "inviteButton"));
		Assert.Equal(new[] { "22" }, FB.appRequests);
		Assert.False(Field<GameObject>(bob, "invite").activeSelf);
		LeaderboardItemView.instance.ReturnButton();
		// Assigning PlayerInfo.friends rebuilds the list in place. The first row object is reused
		// for the new friend, which shows an empty score and an invite.
		PlayerInfo.instance.friends = new System.Collections.Generic.List<FriendInfo> { FacebookController.friends[1] };
		Assert.Same(ann, list.rows[0]);
		Assert.Equal("", Field<tk2dTextMesh>(ann, "scoreText").renderedText);
		Assert.True(Field<GameObject>(ann, "invite").activeSelf);

		// The friend with no Facebook id produces no row, so only the .gif friend is listed.
		FriendInfo anonymous = new FriendInfo();
		anonymous.facebookId = "";
		PlayerInfo.instance.friends = new System.Collections.Generic.List<FriendInfo> { FacebookController.friends[2], anonymous };
		Assert.Single(list.rows);
		Assert.Equal("Cid", Field<tk2dTextMesh>(list.rows[0], "nameText").renderedText);
	}

	[Fact]
	public void Review_FromThreePassedLevelsAWinAsksAndRatingGivesTenCoinsOnce()
	{
		// Passing indexes 0 and 1 and then winning index 2 gives three passed levels, which
		// triggers the rate alert.
		StartGame(2);
		Scenes.BuildPersistent();
		Host.Step(Frame);
		Pass(2);
		GameFacade.instance.showWin();
		Host.Step(Frame);
		Assert.Equal(new[] { "Yes, rate it!", "Don't ask again", "Remind me later" }, EtceteraBinding.lastAlertButtons);
		Assert.Equal("Rate the game", EtceteraBinding.lastAlertTitle);

		// Choosing rate twice still gives only 10 coins, so the reward is granted once.
		EtceteraManager.ClickAlertButton("Yes, rate it!");
		EtceteraManager.ClickAlertButton("Yes, rate it!");
		Assert.Equal(10, PlayerInfo.instance.coin);
		Assert.Equal(10, PlayerPrefs.GetInt("coin"));

		// After rating, Ask shows no alert again.
		EtceteraBinding.lastAlertButtons = null;
		AskForReview.Instance.Ask();
		Assert.Null(EtceteraBinding.lastAlertButtons);
	}
}
