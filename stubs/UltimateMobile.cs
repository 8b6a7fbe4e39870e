// Plain stand-ins for the mobile plug-in's billing and ads (UM_InAppPurchaseManager, UM_AdManager).
// Billing connects and answers unpaid: nothing is owned, and purchases and restores finish without
// success. Only the tests, through the internal owned set, can make a product owned.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("tests")]

public class UM_BaseResult
{
    public bool isSuccess;
}

public class UM_BillingConnectionResult : UM_BaseResult { }

public class UM_InAppProductTemplate
{
    public string id;
}

public class UM_PurchaseResult : UM_BaseResult
{
    public UM_InAppProductTemplate product = new UM_InAppProductTemplate();
}

public class UM_BillingClient
{
    internal readonly HashSet<string> owned = new HashSet<string>();

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BaseResult> OnRestoreFinished;

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
    }

    public bool IsProductPurchased(string productId) { return owned.Contains(productId); }

    public void Purchase(string productId)
    {
        bool paid = owned.Contains(productId);
        Debug.Log("Billing: purchase of " + productId + (paid ? " done" : " refused"));
        UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = paid };
        result.product.id = productId;
        OnPurchaseFinished?.Invoke(result);
    }

    public void RestorePurchases()
    {
        foreach (string id in owned)
        {
            UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = true };
            result.product.id = id;
            OnPurchaseFinished?.Invoke(result);
        }
        Debug.Log("Billing: restore found " + owned.Count + " products");
        OnRestoreFinished?.Invoke(new UM_BaseResult { isSuccess = owned.Count > 0 });
    }
}

public static class UM_InAppPurchaseManager
{
    public static readonly UM_BillingClient Client = new UM_BillingClient();
}

public static class UM_AdManager
{
    public static void LoadInterstitialAd() { Debug.Log("UM: interstitial requested"); }
}
