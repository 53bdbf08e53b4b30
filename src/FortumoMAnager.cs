/*
 * Sells coin and life packs through MpUtils and credits them to PlayerInfo. Pay maps a product id
 * to a PaymentRequest and starts the payment. Update then checks every frame for a broadcast
 * message id and queries its response. When that response is billed, the matching amount is added
 * to PlayerInfo and saved. The productName strings set in Pay are the keys the crediting switches
 * match on, so the two lists must stay in step. Start registers the static instance and keeps it
 * across scene loads.
 */
using mp;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class FortumoMAnager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it is null until the first Start runs and points to the most recently
	/// started component.
	/// </summary>
	public static FortumoMAnager instance;

	private int[] OldResponse;

	private PaymentRequest nowRequest;

	private int currGoods;

	private bool needCheck;

	private void Start()
	{
		// Reads seven stored ints from the keys goods0 through goods6, and PlayerPrefs.GetInt
		// gives 0 for a key never saved.
		this.OldResponse = new int[7];
		for (int i = 0; i < 7; i++)
		{
			this.OldResponse[i] = PlayerPrefs.GetInt("goods" + i);
		}
		FortumoMAnager.instance = this;
		// Keeps the object alive across scene loads, so Update goes on polling for payment results
		// after a scene change.
		UnityEngine.Object.DontDestroyOnLoad(this);
		MpUtils.SetLoggingEnabled(true);
	}

	public void Pay(string name)
	{
		UnityEngine.Debug.Log (name);
		PaymentRequest paymentRequest = new PaymentRequest();
		// Each case sets currGoods to a code from 1 to 7 in case order and a productName that the
		// crediting switches recognise. A name matching no case still sends a request with default
		// fields and leaves currGoods at its previous value.
		switch (name)
		{
		case "com.zalderex.crazysapperfree.225money":
			paymentRequest.serviceId = "YOUR_SERVICE_ID_25_MONEY";
			paymentRequest.appSecret = "YOUR_APP_SECRET_25_MONEY";
			paymentRequest.productName = "25Dollars";
			paymentRequest.displayString = "25 Money";
			paymentRequest.consumable = new bool?(true);
			this.currGoods = 1;
			break;
		case "com.zalderex.crazysapperfree.125money":
			this.currGoods = 2;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_125_MONEY";
			paymentRequest.appSecret = "YOUR_APP_SECRET_125_MONEY";
			paymentRequest.productName = "125Money";
			paymentRequest.displayString = "125 Money";
			paymentRequest.consumable = new bool?(true);
			break;
		case "com.zalderex.crazysapperfree.375money":
			this.currGoods = 3;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_375_MONEY";
			paymentRequest.appSecret = "YOUR_APP_SECRET_375_MONEY";
			paymentRequest.productName = "Money375";
			paymentRequest.displayString = "375 Money";
			paymentRequest.consumable = new bool?(true);
			break;
		case "com.zalderex.crazysapperfree.600money":
			this.currGoods = 4;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_600_MONEY";
			paymentRequest.appSecret = "YOUR_APP_SECRET_600_MONEY";
			paymentRequest.productName = "Money600";
			paymentRequest.displayString = "600 Money";
			paymentRequest.consumable = new bool?(true);
			break;
		case "com.zalderex.crazysapperfree.2100money":
			this.currGoods = 5;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_2100_MONEY";
			paymentRequest.appSecret = "YOUR_APP_SECRET_2100_MONEY";
			paymentRequest.productName = "Money2100";
			paymentRequest.displayString = "2100 Money";
			paymentRequest.consumable = new bool?(true);
			break;
		case "com.zalderex.crazysapperfree.3lifes":
			this.currGoods = 6;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_3_LIFES";
			paymentRequest.appSecret = "YOUR_APP_SECRET_3_LIFES";
			paymentRequest.productName = "Life3";
			paymentRequest.displayString = "3 Life";
			paymentRequest.consumable = new bool?(true);
			break;
		case "com.zalderex.crazysapperfree.10lifes":
			this.currGoods = 7;
			paymentRequest.serviceId = "YOUR_SERVICE_ID_10_LIFES";
			paymentRequest.appSecret = "YOUR_APP_SECRET_10_LIFES";
			paymentRequest.productName = "10Lifes";
			paymentRequest.displayString = "10 Life";
			paymentRequest.consumable = new bool?(true);
			break;
		}
		// Records the pending purchase on the component before the payment call is made.
		this.needCheck = true;
		this.nowRequest = paymentRequest;
		MpUtils.MakePayment(paymentRequest);
	}

	private void PollBroadcastMessages()
	{
		long num = MpUtils.PullBroadcastMessageId();
		// An id of zero or less means no message is waiting, so nothing is queried this frame.
		if (num > 0L)
		{
			Action<PaymentResponse> callback = delegate(PaymentResponse response)
			{
				// Only a non-null Billed response credits anything, and other responses return
				// without saving. For example, Money375 adds 375 to both coin and PurchasedCoins,
				// then Save runs.
				if (response != null && response.billingStatus == MessageStatus.Billed)
				{
					switch (response.productName)
					{
					case "25Dollars":
						PlayerInfo.instance.coin += 25;
						PlayerInfo.instance.PurchasedCoins += 25;
						break;
					case "125Money":
						PlayerInfo.instance.coin += 125;
						PlayerInfo.instance.PurchasedCoins += 125;
						break;
					case "Money375":
						PlayerInfo.instance.coin += 375;
						PlayerInfo.instance.PurchasedCoins += 375;
						break;
					case "Money600":
						PlayerInfo.instance.coin += 600;
						PlayerInfo.instance.PurchasedCoins += 600;
						break;
					case "Money2100":
						PlayerInfo.instance.coin += 2100;
						PlayerInfo.instance.PurchasedCoins += 2100;
						break;
					case "Life3":
						PlayerInfo.instance.globalHp += 3;
						PlayerInfo.instance.PurchaseLife += 3;
						break;
					case "10Lifes":
						PlayerInfo.instance.globalHp += 10;
						PlayerInfo.instance.PurchaseLife += 10;
						break;
					// A billed product name that no case lists still grants one coin.
					default:
						PlayerInfo.instance.coin++;
						PlayerInfo.instance.PurchasedCoins++;
						break;
					}
					PlayerInfo.instance.Save();
				}
			};
			MpUtils.QueryPaymentResponse(num, callback);
		}
	}

	/// <summary>
	/// Applies the same product-name-to-reward mapping as the callback in PollBroadcastMessages,
	/// but without any billing status check, then saves.
	/// </summary>
	private void GoodREsponse(string name)
	{
		switch (name)
		{
		case "25Dollars":
			PlayerInfo.instance.coin += 25;
			PlayerInfo.instance.PurchasedCoins += 25;
			break;
		case "125Money":
			PlayerInfo.instance.coin += 125;
			PlayerInfo.instance.PurchasedCoins += 125;
			break;
		case "Money375":
			PlayerInfo.instance.coin += 375;
			PlayerInfo.instance.PurchasedCoins += 375;
			break;
		case "Money600":
			PlayerInfo.instance.coin += 600;
			PlayerInfo.instance.PurchasedCoins += 600;
			break;
		case "Money2100":
			PlayerInfo.instance.coin += 2100;
			PlayerInfo.instance.PurchasedCoins += 2100;
			break;
		case "Life3":
			PlayerInfo.instance.globalHp += 3;
			PlayerInfo.instance.PurchaseLife += 3;
			break;
		case "10Lifes":
			PlayerInfo.instance.globalHp += 10;
			PlayerInfo.instance.PurchaseLife += 10;
			break;
		default:
			PlayerInfo.instance.coin++;
			PlayerInfo.instance.PurchasedCoins++;
			break;
		}
		PlayerInfo.instance.Save();
	}

	private void Update()
	{
		// Asks for one broadcast message id per frame.
		this.PollBroadcastMessages();
	}
}
