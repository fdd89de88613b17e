/*
 * Holds a store product's IDs and the action to run when it is bought, with the price read from
 * the Google SKU info once that is attached.
 */
using UnityEngine;

public class IAPInfo
{
    private string productIdIOS;
    private string productIdAndroid;
    private IAPDelegate purchaseAction;
    public delegate void IAPDelegate(IAPInfo iapInfo);

    public IAPInfo(string productIdIOS, string productIdAndroid, IAPDelegate purchaseAction)
    {
        this.productIdIOS = productIdIOS;
        this.productIdAndroid = productIdAndroid;
        this.purchaseAction = purchaseAction;
    }

	/// <summary>
	/// Returns the Android product ID.
	/// </summary>
	public string ProductID{
		get{
			return productIdAndroid;
		}
	}

    public GoogleSkuInfo SKUInfo { get; set; }

    /// <summary>
    /// Falls back to "0" while no SKU info is attached.
    /// </summary>
    public string Price { 
        get 
        {
            if(SKUInfo != null)
                return SKUInfo.price;
            return "0";
        }
    }


    /// <summary>
    /// Passes this product to the stored delegate.
    /// </summary>
    public void PurchaseAction()
    {
        purchaseAction(this);
    }

    public override string ToString ()
    {
        return "ProductID: " + ProductID + "\r\n" + "Price: " + Price;
    }
}
