// Headless stand-in for the Android billing plugin: billing is supported, nothing is ever sold, restore finds nothing.
// IABAndroid.TestAnswersPaid is set only by test code; when true, purchaseProduct answers with purchaseSucceededEvent.
using System;
using UnityEngine;

public static class IABAndroid
{
    public static bool TestAnswersPaid;

    public static void init(string publicKey)
    {
        Debug.Log("[IABAndroid] init");
        // Reports billing support as true at once, within init; the real plugin reports it later
        // through billingSupportedEvent, once the device's billing service answers.
        IABAndroidManager.RaiseBillingSupported(true);
    }

    public static void purchaseProduct(string productId)
    {
        Debug.Log("[IABAndroid] purchaseProduct " + productId);
        if (TestAnswersPaid)
            IABAndroidManager.RaisePurchaseSucceeded(productId, "");
        else
            IABAndroidManager.RaisePurchaseCancelled(productId, "");
    }

    public static void restoreTransactions()
    {
        Debug.Log("[IABAndroid] restoreTransactions (none found)");
    }
}

public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string, string> purchaseSucceededEvent;
    public static event Action<string, string> purchaseCancelledEvent;
    public static event Action<string, string> purchaseFailedEvent;

    internal static void RaiseBillingSupported(bool supported)
    {
        if (billingSupportedEvent != null) billingSupportedEvent(supported);
    }

    internal static void RaisePurchaseSucceeded(string productId, string payload)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId, payload);
    }

    internal static void RaisePurchaseCancelled(string productId, string payload)
    {
        if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId, payload);
    }
}
