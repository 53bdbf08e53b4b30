// Stand-in helper for tests: clears what the SDK stand-ins keep, so each test starts clean.
public static class StubRecords
{
    public static void Clear()
    {
        PlayGameServices.asked.Clear();
        TapjoyPlugin.Reset();
        AmazonIAPManager.Reset();
        AmazonIAP.logged.Clear();
        mp.MpUtils.Reset();
        FlurryAgent.Instance.events.Clear();
        ThumzapSDK.tracked.Clear();
        TokenAdsController.instance.runs = 0;
        EtceteraManager.Reset();
        EtceteraBinding.Reset();
        FB.friends.Clear();
        FB.appRequests.Clear();
        FingerGestures.Reset();
    }
}
