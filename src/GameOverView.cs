/*
 * Sets up the screen shown after a lost run. Start fills the score and earned-coin labels from the
 * player's scores, picks title sprites and panels by game mode and by whether campaign lives are
 * used up, and wires each button either to a stats overlay toggle or to a scene load. Shop,
 * inventory and map buttons set flags on the PlayerInfo singleton before loading the Menu scene.
 * In campaign mode a failure is reported to analytics, and the level is marked and saved on its
 * first failure. OnEnable shows line progress in survival and random modes.
 */
using UnityEngine;

public class GameOverView : MonoBehaviour 
{
	[SerializeField] tk2dButton restartButton;
	[SerializeField] tk2dButton menuButton;
	[SerializeField] tk2dButton shopButton;
	[SerializeField] tk2dButton statButton;
	[SerializeField] tk2dButton inventoryButton;
	[SerializeField] tk2dButton achievButton;
	[SerializeField] tk2dButton closeStat;
	[SerializeField] tk2dTextMesh scoreText;
	[SerializeField] tk2dTextMesh statScoreText;
	[SerializeField] GameObject statCamera;
	[SerializeField] GameObject stats;
	[SerializeField] GameObject waitBack;
	[SerializeField] tk2dSprite mainText;

	[SerializeField] tk2dSprite survMainText;
	[SerializeField] tk2dTextMesh earnedCoinsText;
	[SerializeField] GameObject restart;
	[SerializeField] tk2dSprite restartButtonIcon;
	[SerializeField] GameObject tv;
	[SerializeField] GameObject goblet;

	[SerializeField] GameObject encourageText;

	[SerializeField] tk2dTextMesh survivalScore;
	[SerializeField] tk2dTextMesh survivalHighScore;

	[SerializeField] GameObject _lineProgress;
	[SerializeField] tk2dTextMesh _lineProgressText;

	void Start () 
	{
		// Hides the in-game panel so it does not sit over the results.
		UIGamePanel.Instance.Hide ();

		// The label is the localized KEY_SCORE prefix followed by the total, e.g. the prefix then
		// "1200".
		scoreText.text = Localizator.node["KEY_SCORE"].Value + GameFacade.instance.player.getTotalScore().ToString();
		scoreText.Commit();

		earnedCoinsText.text = GameFacade.instance.player.getScore(Player.ScoreType.eLevelCoin).ToString();
		earnedCoinsText.Commit();

		// Survival hides the shared title sprite and shows its own title, score and high score,
		// and switches the restart icon and the tv/goblet decoration.
		if(PlayerInfo.instance.gameMode == GameMode.eSurvival)
		{
			mainText.gameObject.SetActive(false);
			// A record needs a total strictly above prevSurviveScore, so tying the old best shows
			// the "your score" title. Both branches fill the same two labels; only the title
			// sprite differs.
			if(GameFacade.instance.player.getTotalScore() > PlayerInfo.instance.prevSurviveScore)
			{
				survMainText.spriteId = mainText.GetSpriteIdByName("UINewRecord");
				survivalScore.text =  GameFacade.instance.player.getTotalScore().ToString();
				survivalScore.Commit();
				survivalHighScore.text = Localizator.node["KEY_HighScore"].Value + PlayerInfo.instance.surviveScore.ToString();
				survivalHighScore.Commit();
			}
			else
			{
				survMainText.spriteId = mainText.GetSpriteIdByName("UIYourScore");
				survivalScore.text =  GameFacade.instance.player.getTotalScore().ToString();
				survivalScore.Commit();
				survivalHighScore.text = Localizator.node["KEY_HighScore"].Value + PlayerInfo.instance.surviveScore.ToString();
				survivalHighScore.Commit();
			}

			restartButtonIcon.spriteId = restartButtonIcon.GetSpriteIdByName("UiButtonIconRestart");

			tv.SetActive(false);
			goblet.SetActive(true);
		}
		else if(PlayerInfo.instance.gameMode == GameMode.eRandom)
		{
			mainText.spriteId = mainText.GetSpriteIdByName("dead_title");

			restartButtonIcon.spriteId = restartButtonIcon.GetSpriteIdByName("UiButtonIconRestart");
		}
		// This runs after the mode branches, so with globalHp at 0 it overrides any title chosen
		// above, including the random-mode one.
		if(PlayerInfo.instance.globalHp == 0)
		{
			mainText.spriteId = mainText.GetSpriteIdByName("UiCampaignFailed");
		}

		// The encouragement text appears only in campaign and random modes and is hidden in every
		// other mode.
		if(PlayerInfo.instance.gameMode == GameMode.eCampaign || PlayerInfo.instance.gameMode == GameMode.eRandom)
		{
			encourageText.SetActive(true);
		}
		else
		{
			encourageText.SetActive(false);
		}

		// Undoes what the stats button does: re-enables the same five buttons and hides the
		// overlay and its camera. achievButton is left enabled by both handlers.
		closeStat.ButtonPressedEvent += delegate
		{
			restartButton.enabled = true;
			menuButton.enabled = true;
			shopButton.enabled = true;
			statButton.enabled = true;
			inventoryButton.enabled = true;
			stats.SetActive(false);
			statCamera.SetActive(false);
		};
		
		// The other buttons are disabled while the overlay is up, and the overlay score is
		// refreshed from the current total each time it opens.
		statButton.ButtonPressedEvent += delegate {
			restartButton.enabled = false;
			menuButton.enabled = false;
			shopButton.enabled = false;
			statButton.enabled = false;
			inventoryButton.enabled = false;
			statScoreText.text = Localizator.node["KEY_SCORE"].Value + GameFacade.instance.player.getTotalScore().ToString();
			statScoreText.Commit();
			stats.SetActive(true);
			statCamera.SetActive(true);
		};		
		
		menuButton.ButtonPressedEvent += delegate 
		{
			UnityEngine.Application.LoadLevel("Menu");
		};

		restartButton.ButtonPressedEvent += delegate
		{
			RestartLevelClicked();
		};
		
		shopButton.ButtonPressedEvent += delegate {
			// isReturnFromMenu is false only for campaign and true for every other mode; it is set
			// before the flag and scene load.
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
			PlayerInfo.instance.isMap = true;
			UnityEngine.Application.LoadLevel("Menu");
		};
		
		// LevelFailedSecondTime is set and saved on the first failure, so each later failure of
		// the same level sends the not-first-time event instead.
		if(PlayerInfo.instance.gameMode == GameMode.eCampaign)
		{
			Level l = PlayerInfo.instance.GetLevel( PlayerInfo.instance.currentLevel );
			if( !l.LevelFailedSecondTime )
			{
				// first time fail on this level
				// send statistic
				Analytics.SendFailLevelFirstTime( (l.levelNumber) );
				l.LevelFailedSecondTime = true;
				PlayerInfo.instance.Save();
			}
			else
			{
				// any other failing 
				// send statistic
				Analytics.SendFailLevelNotFirstTime( (l.levelNumber) );
			}
		}

		#region Thumzap
		Debug.Log ("start");
		ThumzapSDK.track("matchLost");
		#endregion

	}

	/// <summary>
	/// Unity runs OnEnable before Start, so this can read UIGamePanel before Start hides it. Modes
	/// other than survival and random leave _lineProgress as the scene set it.
	/// </summary>
	void OnEnable()
	{
		Debug.Log ("enable");
		if(PlayerInfo.instance.gameMode == GameMode.eSurvival || PlayerInfo.instance.gameMode == GameMode.eRandom)
		{
			_lineProgress.SetActive(true);
			_lineProgressText.text = UIGamePanel.Instance.LineProgress.ToString();
			_lineProgressText.Commit();
		}
	}

	/// <summary>
	/// Campaign reloads "Game2" only while lives remain and otherwise opens the bonus popup with a
	/// GlobalHpBonus. Random and survival reassign their mode and load "GAME2". Survival first
	/// calls OnWaitBack with "UICamera". Any other mode does nothing.
	/// </summary>
	private void RestartLevelClicked()
	{
		switch(PlayerInfo.instance.gameMode)
		{
			case GameMode.eCampaign:
				if(PlayerInfo.instance.globalHp > 0)
				{
					UnityEngine.Application.LoadLevel("Game2");
				}
				else
				{
					UIManager.Instance.BonusPopup.Show(new GlobalHpBonus());
				}
				break;
			case GameMode.eRandom:
				PlayerInfo.instance.gameMode = GameMode.eRandom;
				UnityEngine.Application.LoadLevel("GAME2");
				break;
			case GameMode.eSurvival://survival
				UiBuilder.instance.OnWaitBack("UICamera");
				PlayerInfo.instance.gameMode = GameMode.eSurvival;
				UnityEngine.Application.LoadLevel("GAME2");
				break;
		}
	}
}
