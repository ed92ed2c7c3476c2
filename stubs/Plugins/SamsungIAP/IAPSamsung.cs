// Headless stand-in for the Samsung in-app purchase plugin: nothing is ever sold (every purchase answers cancelled).
// IAPSamsung.TestAnswersPaid is set only by test code; when true, purchaseProduct answers with purchasedItemSuccessEvent.
using System;
using UnityEngine;

public static class IAPSamsung
{
    public static bool TestAnswersPaid;
    public static bool ProgressDialogShown;

    public static void initIAP(string itemGroupId, int mode, bool showSuccessDialog)
    {
        Debug.Log("[IAPSamsung] initIAP " + itemGroupId + " " + mode);
    }

    public static void requestProductData(int maxItems)
    {
        Debug.Log("[IAPSamsung] requestProductData " + maxItems);
    }

    public static void showProgressDialog(bool show)
    {
        Debug.Log("[IAPSamsung] showProgressDialog " + show);
        ProgressDialogShown = show;
    }

    public static void purchaseProduct(string itemId)
    {
        Debug.Log("[IAPSamsung] purchaseProduct " + itemId);
        // The answer event fires inside this call, before it returns, whereas the plugin's answer
        // arrives later from the store.
        if (TestAnswersPaid)
            IAPSamsungManager.RaiseSuccess(itemId);
        else
            IAPSamsungManager.RaiseFailure("STATUS_CODE_CANCEL " + itemId);
    }
}

public class IAPSamsungManager : MonoBehaviour
{
    public static event Action<string> purchasedItemSuccessEvent;
    public static event Action<string> purchasedItemFailureEvent;

    internal static void RaiseSuccess(string itemId)
    {
        if (purchasedItemSuccessEvent != null) purchasedItemSuccessEvent(itemId);
    }

    internal static void RaiseFailure(string error)
    {
        if (purchasedItemFailureEvent != null) purchasedItemFailureEvent(error);
    }
}

public class IAPSamsungItem
{
}
