/*
 * Keeps one persistent object that listens for successful in-app purchases and credits coins or
 * lives to the shared player record according to the receipt's SKU. Start destroys later copies
 * before they subscribe, so only the first copy handles purchases. After crediting, the handler
 * logs the SKU to analytics, saves the player and writes a store log line.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmazonContrroler : MonoBehaviour {


    static private Dictionary<string, int> eq;



	// Use this for initialization
	void Start () {
		// As in AskForReview: a later copy leaves the purchase handler to the first one.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		// Keeping the object across scene loads keeps its subscription alive between scenes.
		DontDestroyOnLoad (this);
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
	}

	void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		// An unknown SKU matches no case, so nothing is credited, but the purchase is still logged
		// and the player saved.
		switch(receipt.sku)
		{
		case "com.zalderex.crazysapperfree.225money":
			PlayerInfo.instance.coin +=225;
			PlayerInfo.instance.PurchasedCoins += 225;
			break;
		case "com.zalderex.crazysapperfree.125money":
			PlayerInfo.instance.coin +=125;
			PlayerInfo.instance.PurchasedCoins += 125;
			break;
		case "com.zalderex.crazysapperfree.375money":
			PlayerInfo.instance.coin +=375;
			PlayerInfo.instance.PurchasedCoins += 375;
			break;
		case "com.zalderex.crazysapperfree.600money":
			PlayerPrefs.SetInt("coints",600);
			PlayerInfo.instance.coin +=600;
			PlayerInfo.instance.PurchasedCoins += 600;
			break;
		case "com.zalderex.crazysapperfree.2100money":
			PlayerInfo.instance.coin +=2100;
			PlayerInfo.instance.PurchasedCoins += 2100;
			break;
		case "com.zalderex.crazysapperfree.3lifes":
			PlayerInfo.instance.globalHp +=3;
			PlayerInfo.instance.PurchaseLife += 3;
			break;
		case "com.zalderex.crazysapperfree.10lifes":
			PlayerInfo.instance.globalHp +=10;
			PlayerInfo.instance.PurchaseLife += 10;
			break;
		}

        FlurryAgent.Instance.logEvent("BUY_ITEM_IN_SUPER_SHOP - " + receipt.sku);
        PlayerInfo.instance.Save ();
		AmazonIAP.Log ("YOU BUY ITEM:" + receipt.sku);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
