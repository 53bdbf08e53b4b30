/*
 * Asks the player to rate the game through a native alert and rewards a rating with 10 coins.
 * Awake keeps one instance across scene loads, and Start subscribes to the alert's button event.
 * Ask shows the alert, and the click handler matches the clicked label to set the flags that Ask
 * checks.
 */
using UnityEngine;

public class AskForReview : MonoBehaviour
{
    public static AskForReview Instance { get; private set; }
    private bool _isRateClicked;
    private bool _isDontAskClicked;
    private bool _isReminMeClicked;

    public void Awake()
    {
        // Marked persistent first; if another copy already exists, FindObjectsOfType counts both
        // and this new one is destroyed, so Instance keeps the first.
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    void Start () {
        EtceteraManager.alertButtonClickedEvent += EtceteraManagerOnAlertButtonClickedEvent;
    }
	
    /// <summary>
    /// Shows the native alert with the buttons of the current language, unless the player already
    /// rated or asked not to be asked again.
    /// </summary>
    public void Ask()
    {
        if (_isRateClicked || _isDontAskClicked)
        {
            return;
        }
        // These labels must equal the case strings in the click handler exactly, since the handler
        // identifies buttons by their text.
        string[] buttons = SplashController._language == string.Empty
            ? new string[] { "Yes, rate it!", "Don't ask again", "Remind me later" }
            : new string[] { "Р”Р°, РћС†РµРЅРёС‚СЊ РµРіРѕ!", "РќРµ СЃРїСЂР°С€РёРІР°С‚СЊ Р±РѕР»СЊС€Рµ", "РќР°РїРѕРјРЅРёС‚СЊ РїРѕР·Р¶Рµ" };
        EtceteraBinding.showAlertWithTitleMessageAndButtons(Localizator.node["KEY_RateTitle"].Value, Localizator.node["KEY_RateMessage"].Value, buttons);
    }

	private void EtceteraManagerOnAlertButtonClickedEvent(string s)
	{
		if (SplashController._language == string.Empty)
		{		
			switch (s)
			{
				case "Yes, rate it!":
					// The flag makes the 10-coin reward and save happen at most once per instance.
					if (_isRateClicked)
					{
						return;
					}
					_isRateClicked = true;
					PlayerInfo.instance.coin = PlayerInfo.instance.coin + 10;
		            PlayerInfo.instance.Save();
					break;
				case "Don't ask again":
					if (_isDontAskClicked)
					{
						return;
					}
					_isDontAskClicked = true;
					break;
				case "Remind me later":
					if (_isReminMeClicked)
					{
						return;
					}
					// Remind me later only sets its own flag; Ask does not check it, so the alert
					// can be shown again.
					_isReminMeClicked = true;
					break;
			}
		}
		else
		{
			switch (s)
			{
		        case "Р”Р°, РћС†РµРЅРёС‚СЊ РµРіРѕ!":
		            if (_isRateClicked) {
		                 return;
		            }
		            _isRateClicked = true;
		            PlayerInfo.instance.coin = PlayerInfo.instance.coin + 10;
		            PlayerInfo.instance.Save();
		            break;
		        case "РќРµ СЃРїСЂР°С€РёРІР°С‚СЊ Р±РѕР»СЊС€Рµ":
		            if (_isDontAskClicked) {
		                 return;
		            }
		            _isDontAskClicked = true;
		            break;
		        case "РќР°РїРѕРјРЅРёС‚СЊ РїРѕР·Р¶Рµ":
		            if (_isReminMeClicked) {
		                 return;
		            }
		            _isReminMeClicked = true;
		            break;
			}
		}
	}
}
