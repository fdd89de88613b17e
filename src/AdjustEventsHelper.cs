using System.Collections.Generic;

/// <summary>
/// Reports consumed purchases to Adjust as one event carrying the product and order ids.
/// </summary>
public static class AdjustEventsHelper {

	private const string PurchaseEventToken = "purchase";

	public static void SendPurchaseEvent (string productId, string orderId) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("productId", productId);
		parameters.Add("orderId", orderId);
		Adjust.trackEvent(PurchaseEventToken, parameters);
	}
}
