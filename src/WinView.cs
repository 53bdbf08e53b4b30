/*
 * Sets up the level-complete screen. Start fills score and coin labels, lights the shop glow when
 * coins were earned in campaign, adjusts the title and buttons for random mode, and wires buttons
 * that mostly save PlayerInfo and then load a scene. OnEnable, which Unity runs before Start,
 * sends a tracking event. It also calls CalculateLevel to mark a campaign level passed and open
 * the next one. Then it shows tutorial popups and a review request depending on how many levels
 * are passed.
 */
using UnityEngine;

public class WinView : MonoBehaviour 
{
	[SerializeField] tk2dButton restartButton;
	[SerializeField] tk2dButton nextButton;
	[SerializeField] tk2dButton menuButton;

	[SerializeField] tk2dButton downMenuButton;

	[SerializeField] tk2dButton shopButton;
	[SerializeField] tk2dButton statButton;
	[SerializeField] tk2dButton inventoryButton;
	[SerializeField] tk2dButton achievButton;
	[SerializeField] tk2dButton closeStat;
	[SerializeField] GameObject glowShop;
	[SerializeField] tk2dTextMesh scoreText;
	[SerializeField] tk2dTextMesh earnedCoinsText;
	[SerializeField] tk2dTextMesh statScoreText;
	[SerializeField] GameObject statCamera;
	[SerializeField] GameObject stats;
	[SerializeField] GameObject waitBack;
	[SerializeField] tk2dSprite winText;

	[SerializeField] tk2dSprite restartButtonSprite;
	[SerializeField] tk2dSprite restartButtonIcon;

	[SerializeField] GameObject notUsedBonusesPopup;

	void Start () 
	{
		UIGamePanel.Instance.Hide ();

		// Glow needs campaign mode and at least one level coin or found coin. For example, 0 level
		// coins and 2 found coins glow in campaign but not in random.
		if ((GameFacade.instance.player.getScore (Player.ScoreType.eLevelCoin) >= 1) || (GameFacade.instance.player.getScore (Player.ScoreType.eFindCoin) >= 1)) {
			if (PlayerInfo.instance.gameMode == GameMode.eCampaign) {
				glowShop.SetActive (true);
			} else {
				glowShop.SetActive (false);
			}
		} else {
			glowShop.SetActive (false);
		}

		scoreText.text = Localizator.node["KEY_SCORE"].Value + GameFacade.instance.player.getTotalScore().ToString();
		scoreText.Commit();

		earnedCoinsText.text = GameFacade.instance.player.getScore(Player.ScoreType.eLevelCoin).ToString();
		earnedCoinsText.Commit();

		// Random mode swaps the title, hides Next and shows the lower menu button in its place.
		if(PlayerInfo.instance.gameMode == GameMode.eRandom)
		{
			winText.spriteId = winText.GetSpriteIdByName("UiWinText");
			nextButton.gameObject.SetActive(false);

			downMenuButton.gameObject.SetActive(true);
		}

		// Re-enables the six buttons the stats handler disabled. downMenuButton and achievButton
		// are never disabled, so they are left alone.
		closeStat.ButtonPressedEvent += delegate
		{
			restartButton.enabled = true;
			nextButton.enabled = true;
			menuButton.enabled = true;
			shopButton.enabled = true;
			statButton.enabled = true;
			inventoryButton.enabled = true;
			stats.SetActive(false);
			statCamera.SetActive(false);
		};
		
		statButton.ButtonPressedEvent += delegate {
			restartButton.enabled = false;
			nextButton.enabled = false;
			menuButton.enabled = false;
			shopButton.enabled = false;
			statButton.enabled = false;
			inventoryButton.enabled = false;
			statScoreText.text = Localizator.node["KEY_SCORE"].Value + GameFacade.instance.player.getTotalScore().ToString();
			statScoreText.Commit();
			stats.SetActive(true);
			statCamera.SetActive(true);
		};
		
		
		// OnWaitBack runs first in every mode. Campaign loads nothing while out of lives and opens
		// the lives bonus popup instead. The campaign path does not save here because
		// CalculateLevel already saved on enable.
		restartButton.ButtonPressedEvent += delegate 
		{
			UiBuilder.instance.OnWaitBack("UICamera");
			if(PlayerInfo.instance.gameMode == GameMode.eCampaign)
			{
				if(PlayerInfo.instance.globalHp > 0)
				{
					UnityEngine.Application.LoadLevel("Game2");
				}
				else
				{
					UIManager.Instance.BonusPopup.Show(new GlobalHpBonus());
				}
			}
			else if(PlayerInfo.instance.gameMode == GameMode.eRandom)
			{
				PlayerInfo.instance.Save();
				PlayerInfo.instance.gameMode = GameMode.eRandom;
				UnityEngine.Application.LoadLevel("GAME2");
			}
			else
			{
				PlayerInfo.instance.Save();
				UnityEngine.Application.LoadLevel("Game2");
			}
		};
		
		// Sets the map flag and loads Menu without saving.
		nextButton.ButtonPressedEvent += delegate
		{
			PlayerInfo.instance.isMap = true;
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		menuButton.ButtonPressedEvent += delegate 
		{
			PlayerInfo.instance.Save();
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		downMenuButton.ButtonPressedEvent += delegate 
		{
			PlayerInfo.instance.Save();
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		shopButton.ButtonPressedEvent += delegate {
			PlayerInfo.instance.Save();
			if(PlayerInfo.instance.gameMode == GameMode.eCampaign)
			{
				PlayerInfo.instance.isReturnFromMenu = false;
			}
			else
			{
				PlayerInfo.instance.isReturnFromMenu = true;
			}
			PlayerInfo.instance.isShop = true;
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		inventoryButton.ButtonPressedEvent += delegate {
			PlayerInfo.instance.Save();
			if(PlayerInfo.instance.gameMode == GameMode.eCampaign)
			{
				PlayerInfo.instance.isReturnFromMenu = false;
			}
			else
			{
				PlayerInfo.instance.isReturnFromMenu = true;
			}
			PlayerInfo.instance.isInventory = true;
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		achievButton.ButtonPressedEvent += delegate {
			PlayerInfo.instance.Save();
			PlayerInfo.instance.isMap = true;
			UnityEngine.Application.LoadLevel("Menu");
		};
	}
	
	/// <summary>
	/// Acts only in campaign mode. It records lastComplete, sends the first-time or repeat finish
	/// event, marks the level passed and opens the following level if it is closed. An open or
	/// passed next level, or none after the last, is left as is. Then it saves.
	/// </summary>
	private static void CalculateLevel()
	{
		UnityEngine.Debug.Log ("CURRENT_LEVEL_PASSED_1");
		if( PlayerInfo.instance.gameMode != GameMode.eCampaign )
		{
			return;
		}
		UnityEngine.Debug.Log ("CURRENT_LEVEL_PASSED_2");

		PlayerInfo.instance.lastComplete = PlayerInfo.instance.currentLevel;

		Level level = PlayerInfo.instance.GetLevel( PlayerInfo.instance.currentLevel );
		// Send level passing statistic
		if( level.state != LevelState.ePassed )
		{
			// passed first time
			Analytics.SendFinishLevelFirstTime( (level.levelNumber) );
		}
		else
		{
			// passed not first time
			Analytics.SendFinishLevelNotFirstTime( (level.levelNumber) );
		}
		UnityEngine.Debug.Log ("CURRENT_LEVEL_PASSED_3 : " + level.levelNumber);
		level.state = LevelState.ePassed;
		Level nextLevel = PlayerInfo.instance.GetLevel( PlayerInfo.instance.currentLevel + 1 );
		if( nextLevel != null )
		{
			if( nextLevel.state == LevelState.eClosed )
			{
				nextLevel.state = LevelState.eOpen;
			}
		}
		PlayerInfo.instance.Save();

	}

	#region Thumzap
	void OnEnable()
	{
		// The tracked level is currentLevel + 2, capped at 30. For example, 5 gives 7 and 29 gives
		// 30.
		int trackedLevel = PlayerInfo.instance.currentLevel + 2;

		if(trackedLevel > 30)
			trackedLevel = 30;

		Debug.Log("!!!!" + PlayerInfo.instance.levels.Count);
		
		// The payload is concatenated by hand, e.g. {'current_level':"7"} for level 7.
		ThumzapSDK.track("levelUp", "{'current_level':\"" + trackedLevel + "\"}");
		Debug.Log("{'current_level':\"" + trackedLevel + "\"}");

		// Runs on every enable in every mode; CalculateLevel itself returns early outside
		// campaign.
		CalculateLevel ();

		// Read after CalculateLevel marks this level passed. The popups need exactly 11 or 21
		// passed levels.
		if(PlayerInfo.instance.GetNumberOfPassedLevels() == 11)
		{
			TutorialPopup.instance.showPopup(TutorialType.eExtraHP1);
		}
		
		if(PlayerInfo.instance.GetNumberOfPassedLevels() == 21)
		{
			TutorialPopup.instance.showPopup(TutorialType.eExtraHP2);
		}

		// Asked on every enable once 3 or more levels are passed.
		if(PlayerInfo.instance.GetNumberOfPassedLevels() >= 3)
		{
			AskForReview.Instance.Ask();
		}
	}
	#endregion
}
