// Stand-in for Amazon In-App Purchasing (AmazonIAPManager, AmazonReceipt, AmazonIAP): unpaid; only a test's Raise... call raises an event.
using System;
using System.Collections.Generic;

public class AmazonReceipt
{
    public string sku;
    public AmazonReceipt(string sku) { this.sku = sku; }
}

public static class AmazonIAPManager
{
    public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> purchaseCancelledEvent;

    public static void RaisePurchaseSuccessful(AmazonReceipt receipt) { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(receipt); }
    public static void RaisePurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
    public static void RaisePurchaseCancelled(string error) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(error); }

    internal static void Reset() { purchaseSuccessfulEvent = null; purchaseFailedEvent = null; purchaseCancelledEvent = null; }
}

public static class AmazonIAP
{
    public static List<string> logged = new List<string>();

    public static void Log(string message)
    {
        logged.Add(message);
        UnityEngine.Debug.Log(message);
    }
}
