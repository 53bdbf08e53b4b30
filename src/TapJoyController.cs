using System.Collections.Generic;
using UnityEngine;

public class TapJoyController : MonoBehaviour
{
	public static TapJoyController instance ;
	
	void Awake ()
	{
		// A copy made when this object's scene loads again would subscribe every handler twice.
		if (instance != null)
		{
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		instance = this;
	}
	
	void Start ()
	{
		// Native callbacks are routed to this object by its name, so renaming it stops every
		// handler.
		TapjoyPlugin.SetCallbackHandler (gameObject.name);
		// Handlers are attached before connecting so that no early callback is missed.
		Init ();

		Dictionary<string, object> flags = new Dictionary<string, object>();	
		flags.Add ("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
		flags.Add ("TJC_OPTION_ENABLE_LOGGING", true);
		flags.Add ("TJC_OPTION_USER_ID", "A_UNIQUE_USER_ID");
		
		TapjoyPlugin.RequestTapjoyConnect ("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", flags);
	}
	
	private void Init ()
	{
		TapjoyPlugin.connectCallSucceeded		+= () => {
			Debug.Log ("TAPJOY_CONNECTED");
			//the connection call to Tapjoy succeeded
		};
		
		TapjoyPlugin.getTapPointsSucceeded		+= (currencyAmount) => {
			//the countTapPoints call to Tapjoy succeeded
		};
		TapjoyPlugin.tapPointsEarned			+= (amount) => {
			Debug.Log ("TAPJOY_tapPointsEarned = "+amount);
			
			PlayerInfo.instance.coin += amount;
			PlayerInfo.instance.Save ();
			
			// Coins are saved before the points are spent, so the coins are kept even if spending
			// fails.
			TapjoyPlugin.SpendTapPoints (amount);
			//tap points added to local user account
		};

		TapjoyPlugin.getFullScreenAdFailed			+= () => {
			Debug.Log ("TAPJOY_getFullScreenAdFailed");
			//receiving a full screen ad failed
		};
		TapjoyPlugin.videoAdCompleted			+= () => {
			Debug.Log ("TAPJOY_videoAdCompleted");
			//video ad playback completed
		};		
	
		TapjoyPlugin.viewOpened				+= (viewType) => {
			Debug.Log ("TAPJOY_viewOpened");
			//a tapjoy view opened
		};
		TapjoyPlugin.viewClosed				+= (viewType) => {		
			// Each closed view re-checks the balance.
			TapjoyPlugin.GetTapPoints ();

			Debug.Log ("TAPJOY_viewClosed");
			//a tapjoy view closed
		};
		
	}
}
