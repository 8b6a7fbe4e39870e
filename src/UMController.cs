/*
 * Keeps one persistent instance that connects to the UM_InAppPurchaseManager client in Awake and
 * sets DataGame.isNoAds when a successful purchase result names ProID. The purchase-finished
 * handler removes one subscription each time it runs, so BuyPro and RestorePurchase subscribe
 * again before they start their flow.
 */
using UnityEngine;

public class UMController : MonoBehaviour
{
    public static UMController Instance { get; set; }

    [SerializeField]
    private string ProID = string.Empty;

    void Awake()
    {
        // A second copy destroys itself and returns before subscribing, so only the surviving
        // instance attaches handlers.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
        DontDestroyOnLoad(gameObject);
    }

    public void BuyPro()
    {
        // An already-owned product just sets the flag and skips the purchase flow.
        if (UM_InAppPurchaseManager.Client.IsProductPurchased(ProID))
        {
            DataGame.isNoAds = true;
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ProID);
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        // Unsubscribes before checking the result, so failed results consume a subscription too.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        if (result.isSuccess)
        {
            if (result.product.id == ProID)
            {
                DataGame.isNoAds = true;
            }
        }
    }

    public bool IsIAPConnected()
    {
        return UM_InAppPurchaseManager.Client.IsConnected;
    }

    public void RestorePurchase()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinished;
        UM_InAppPurchaseManager.Client.RestorePurchases();
    }

    void OnRestoreFinished(UM_BaseResult result)
    {
    }
}
