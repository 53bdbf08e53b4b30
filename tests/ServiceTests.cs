/*
 * Checks how the persistent scene connects outside services: Play Games sign-in, Tapjoy points
 * turned into coins, Amazon and Fortumo purchases adding coins or lives, and ads on alternate
 * starts. The constructor builds the persistent objects and steps one frame, so each test begins
 * after their startup calls. Service stubs record the calls they receive in lists such as asked,
 * and the assertions read those lists. Several tests rebuild the persistent scene partway through
 * to check that handlers and balances carry over.
 */
using mp;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	public ServiceTests()
	{
		Scenes.BuildPersistent();
		Host.Step(Frame);
	}

	[Fact]
	public void PlayGames_SignsInAtStart()
	{
		Assert.Contains("authenticate", PlayGameServices.asked);
		Assert.Contains("enableDebugLog True", PlayGameServices.asked);
	}

	[Fact]
	public void Tapjoy_ConnectsAndTurnsEarnedPointsIntoCoins()
	{
		Assert.Contains("RequestTapjoyConnect YOUR_TAPJOY_APP_ID", TapjoyPlugin.asked);
		Assert.Contains("SetCallbackHandler TapJoyController", TapjoyPlugin.asked);
		// A second passing with no points earned adds no coins, because coins come only from the
		// earned-points callback.
		Seconds(1f);
		Assert.Equal(0, PlayerInfo.instance.coin);

		// Earned points are added to coin, saved to PlayerPrefs and then spent back on the
		// service, so the same 15 points are not counted again.
		TapjoyPlugin.EarnTapPoints(15);
		Assert.Equal(15, PlayerInfo.instance.coin);
		Assert.Equal(15, PlayerPrefs.GetInt("coin"));
		Assert.Contains("SpendTapPoints 15", TapjoyPlugin.asked);

		// Rebuilding the persistent scene must keep the balance and register the handler only
		// once: 15 more points give 30.
		Scenes.BuildPersistent();
		Host.Step(Frame);
		TapjoyPlugin.EarnTapPoints(15);
		Assert.Equal(30, PlayerInfo.instance.coin);
	}

	[Fact]
	public void Amazon_AReceiptAddsTheCoinsOrLivesOfItsSku()
	{
		// A second build here checks that each receipt is still applied once after a rebuild, so
		// 375 coins arrive as 375 and not double.
		Scenes.BuildPersistent();
		Host.Step(Frame);
		AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt("com.zalderex.crazysapperfree.375money"));
		Assert.Equal(375, PlayerInfo.instance.coin);
		Assert.Equal(375, PlayerInfo.instance.PurchasedCoins);
		AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt("com.zalderex.crazysapperfree.10lifes"));
		// globalHp starts at 3, so ten purchased lives give 13, while PurchaseLife counts only the
		// 10 bought.
		Assert.Equal(13, PlayerInfo.instance.globalHp);
		Assert.Equal(10, PlayerInfo.instance.PurchaseLife);
		// An unknown SKU changes neither coins nor lives.
		AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt("unknown"));
		Assert.Equal(375, PlayerInfo.instance.coin);
		Assert.Equal(13, PlayerPrefs.GetInt("globalHp"));
		Assert.Contains("BUY_ITEM_IN_SUPER_SHOP - com.zalderex.crazysapperfree.10lifes", FlurryAgent.Instance.events);
	}

	[Fact]
	public void Fortumo_PayRequestsTheSkuAndOnlyABilledResponseAddsGoods()
	{
		// Pay maps the SKU to a product name and a service id before it sends the request.
		FortumoMAnager.instance.Pay("com.zalderex.crazysapperfree.3lifes");
		PaymentRequest request = MpUtils.requests[0];
		Assert.Equal("Life3", request.productName);
		Assert.Equal("YOUR_SERVICE_ID_3_LIFES", request.serviceId);
		// Sending the request grants nothing by itself, and lives stay at the starting 3 until a
		// response arrives.
		Seconds(1f);
		Assert.Equal(3, PlayerInfo.instance.globalHp);

		// A Pending response is ignored. Only Billed adds the three lives, taking 3 to 6 and
		// saving the result.
		MpUtils.QueueResponse(new PaymentResponse { productName = "Life3", billingStatus = MessageStatus.Pending });
		Host.Step(Frame);
		Assert.Equal(3, PlayerInfo.instance.globalHp);
		MpUtils.QueueResponse(new PaymentResponse { productName = "Life3", billingStatus = MessageStatus.Billed });
		Host.Step(Frame);
		Assert.Equal(6, PlayerInfo.instance.globalHp);
		Assert.Equal(3, PlayerInfo.instance.PurchaseLife);
		Assert.Equal(6, PlayerPrefs.GetInt("globalHp"));
	}

	[Fact]
	public void Ads_EverySecondStartRunsAnAd()
	{
		// Each start creates a fresh invoker. Four starts giving 2 runs means the ad fires on
		// every second start.
		for (int start = 0; start < 4; start++)
		{
			new GameObject("ads").AddComponent<TokenADSInvoker>();
			Host.Step(Frame);
		}
		Assert.Equal(2, TokenAdsController.instance.runs);
	}
}
