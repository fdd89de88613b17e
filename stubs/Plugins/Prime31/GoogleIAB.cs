// Stands in for Prime31's Google In-App Billing plugin (GoogleIAB): billing answers unpaid; only a test can pay.
using System.Collections.Generic;

public class GoogleIAB
{
    static string paidProduct;

    static int orders;

    /// <summary>Purchased products not yet consumed.</summary>
    public static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    /// <summary>For tests only: the next purchaseProduct of this product is paid and succeeds.</summary>
    public static void SucceedNextPurchase(string productId)
    {
        paidProduct = productId;
    }

    public static void init(string publicKey)
    {
        GoogleIABManager.BillingSupported();
    }

    /// <summary>Answers with what is owned (nothing unless a test paid) and no catalogue: no prices.</summary>
    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.InventoryQueried(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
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
