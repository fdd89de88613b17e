// Stands in for Prime31's GooglePurchase and GoogleSkuInfo (Google In-App Billing records).
public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased,
    }

    public string productId;

    public string orderId;

    public string developerPayload;

    public string signature;

    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string productId;

    public string price;

    public string priceCurrencyCode;
}
