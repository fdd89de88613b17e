// Stands in for Prime31's Google In-App Billing plugin (GoogleIAB): billing answers unpaid; only a test can pay.
using System.Collections.Generic;

public class GoogleIAB
{
    static string paidProduct;

    static int orders;

    /// <summary>Purchased products not yet consumed.</summary>
    public static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    /// <summary>Store listings a test gave; none otherwise.</summary>
    static readonly List<GoogleSkuInfo> listed = new List<GoogleSkuInfo>();

    /// <summary>For tests only: the next purchaseProduct of this product is paid and succeeds; with a price,
    /// the store also lists the product at that price from the next inventory query on.</summary>
    public static void SucceedNextPurchase(string productId, string price = null)
    {
        paidProduct = productId;
        if (price != null) listed.Add(new GoogleSkuInfo { productId = productId, price = price });
    }

    public static void init(string publicKey)
    {
        GoogleIABManager.BillingSupported();
    }

    /// <summary>Answers a frame later with what is owned (nothing unless a test paid) and no catalogue (no prices) beyond
    /// what a test listed.</summary>
    public static void queryInventory(string[] skus)
    {
        NativeMessages.Send(() => GoogleIABManager.InventoryQueried(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>(listed)));
    }

    public static void purchaseProduct(string sku)
    {
        if (paidProduct == null || sku != paidProduct)
        {
            GoogleIABManager.PurchaseFailed("Purchase not paid: " + sku);
            return;
        }
        paidProduct = null;
        var purchase = new GooglePurchase { productId = sku, orderId = "order-" + ++orders, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
        owned.Add(purchase);
        GoogleIABManager.PurchaseSucceeded(purchase);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase = owned.Find(p => p.productId == sku);
        if (purchase == null)
        {
            GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
            return;
        }
        owned.Remove(purchase);
        GoogleIABManager.ConsumeSucceeded(purchase);
    }
}
