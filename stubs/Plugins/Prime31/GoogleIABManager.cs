// Stands in for Prime31's GoogleIABManager: billing events, raised a frame after the call as the device answers.
using System;
using System.Collections.Generic;

public class GoogleIABManager
{
    public static event Action billingSupportedEvent;

    /// <summary>
    /// The plugin raises billingNotSupportedEvent when the device has no billing; no call in this
    /// stub raises it, so init always leads to billingSupportedEvent a frame later.
    /// </summary>
    public static event Action<string> billingNotSupportedEvent;

    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

    public static event Action<string> queryInventoryFailedEvent;

    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;

    public static event Action<GooglePurchase> purchaseSucceededEvent;

    public static event Action<string> purchaseFailedEvent;

    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported()
    {
        NativeMessages.Send(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
    }

    internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        NativeMessages.Send(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); });
    }

    internal static void PurchaseSucceeded(GooglePurchase purchase)
    {
        NativeMessages.Send(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); });
    }

    internal static void PurchaseFailed(string error)
    {
        NativeMessages.Send(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error); });
    }

    internal static void ConsumeSucceeded(GooglePurchase purchase)
    {
        NativeMessages.Send(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); });
    }

    internal static void ConsumeFailed(string error)
    {
        NativeMessages.Send(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); });
    }
}
