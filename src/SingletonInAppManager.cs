/*
 * Sells and restores in-app products through the GoogleIAB billing plugin and keeps the local
 * record of what the player owns. InitializeInapps builds the product table from two JSON
 * resources, subscribes to the GoogleIABManager callbacks and asks for the inventory. The
 * inventory callback restores permanent unlocks, attaches store prices and queues leftover
 * consumables to consume one at a time. Purchase starts a buy and sets the Purchasing flag; the
 * first success or failure callback clears it. Unlocks and the paid flag are persisted through
 * EncryptedPlayerPrefs, and outcomes are announced through the public events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;


public class SingletonInAppManager : Singleton<SingletonInAppManager>
{
    #region Delegates

    public delegate void PurchasesInfoReceivedDelegate();

    public delegate void PurchaseCurrencySucessfulDelegate(IAPCurrency iapInfo);

    public delegate void PurchaseFailedOrCancelDelegate(IAPInfo iapInfo);

    public delegate void AnyItemBoughtDelegate();

    public delegate void DoubleCoinsBoughtDelegate();

    public delegate void NoAdsBoughtDelegate();

    #endregion

    public const string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Set true only in QueryInventorySucceededEvent, so it stays false if the inventory query
    /// fails, and InitializeInapps can then run again.
    /// </summary>
    public bool initializedInApps;

    public int moneySpent;

    /// <summary>
    /// Raised by Purchase(string) and cleared by the first success or failure callback; callbacks
    /// that arrive while it is false are ignored.
    /// </summary>
    private bool _purchasing = false;

    /// <summary>
    /// Only Purchase(IAP) sets this. The failure path reports it, and every purchase and consume
    /// callback resets it to IAP.None.
    /// </summary>
    private IAP currentPurchase;

    private IAP _suggestedIAP;

    /// <summary>
    /// Replaced wholesale by InitializeInapps; GetIAPInfo, FindIAP and the inventory callback all
    /// read from it.
    /// </summary>
    private Dictionary<IAP, IAPInfo> productsInfo = new Dictionary<IAP, IAPInfo>();

    public List<GooglePurchase> googlePurchases = new List<GooglePurchase>();
    public List<GoogleSkuInfo> googleSkuInfos = new List<GoogleSkuInfo>();
    /// <summary>
    /// Product ids waiting to be consumed. Only the head (index 0) is in flight at any time, and
    /// the next one starts when its consume succeeds.
    /// </summary>
    public List<string> googlePurchasesToConsume = new List<string>();

    public event PurchasesInfoReceivedDelegate OnPurchasesInfoReceived;

    public event AnyItemBoughtDelegate OnAnyItemBought;

    public event PurchaseCurrencySucessfulDelegate OnGemsBought;

    public event PurchaseFailedOrCancelDelegate OnPurchaseCancelled;

    public event PurchaseFailedOrCancelDelegate OnPurchaseFailed;

    public event DoubleCoinsBoughtDelegate OnDoubleCoinsBought;

    public event NoAdsBoughtDelegate OnNoAdsBought;

    public bool Purchasing
    {
        get { return _purchasing; }
        set { _purchasing = value; }
    }

    public event Action OnNoAdsPurchaseCompleted;

    public IAP SuggestedIAP
    {
        get { return _suggestedIAP; }
        // The value is stored even when it is IAP.None; the warning is only logged.
        set
        {
            _suggestedIAP = value;
            if (_suggestedIAP == IAP.None)
            {
                Debug.LogWarning("[SINGLETONIAPMANAGER] - SelectedIAP is none, setting SelectedIAPInfo to null");
            }
        }
    }

    #region SingletonExtension

    protected SingletonInAppManager()
    {
    }

    #endregion

    private void Start()
    {
        initializedInApps = false;
    }

    /// <summary>
    /// Calling it again after a successful inventory query does nothing. Until then, each call
    /// subscribes the callbacks again and starts another query.
    /// </summary>
    public void InitializeInapps()
    {
        if (initializedInApps)
        {
            Debug.Log("[SINGLETONIAPMANAGER] - Already initialized.");
            return;
        }

        Debug.Log("[SINGLETONIAPMANAGER] - Initializing.");

        // Each resource must parse as a JSON list of string-to-int objects with at least five
        // entries, because indices 0 to 4 are read below and a shorter list throws.
        TextAsset textassetGems = (TextAsset)Resources.Load("Shop-Gems", typeof(TextAsset));
        List<Dictionary<String, int>> itemInfoGems = (JsonMapper.ToObject<List<Dictionary<String, int>>>(textassetGems.text));
        TextAsset textassetCoins = (TextAsset)Resources.Load("Shop-Coins", typeof(TextAsset));
        List<Dictionary<String, int>> itemInfoCoins = (JsonMapper.ToObject<List<Dictionary<String, int>>>(textassetCoins.text));

        // Twelve entries in all: five gem packs and five coin packs, built as IAPCurrency with
        // AddCurrency as their action, plus NoAds and DoubleCoin as plain IAPInfo with their
        // unlock methods.
        productsInfo = new Dictionary<IAP, IAPInfo>()
        {
            {IAP.Gems1, new IAPCurrency("com.peltara.headsoccerlaliga.gems1", "com.peltara.headsoccerlaliga.gems1_v3", AddCurrency, Currency.Gems, itemInfoGems[0])},
            {IAP.Gems2, new IAPCurrency("com.peltara.headsoccerlaliga.gems2", "com.peltara.headsoccerlaliga.gems2_v3", AddCurrency, Currency.Gems, itemInfoGems[1])},
            {IAP.Gems3, new IAPCurrency("com.peltara.headsoccerlaliga.gems3", "com.peltara.headsoccerlaliga.gems3_v3", AddCurrency, Currency.Gems, itemInfoGems[2])},
            {IAP.Gems4, new IAPCurrency("com.peltara.headsoccerlaliga.gems4", "com.peltara.headsoccerlaliga.gems4_v3", AddCurrency, Currency.Gems, itemInfoGems[3])},
            {IAP.Gems5, new IAPCurrency("com.peltara.headsoccerlaliga.gems5", "com.peltara.headsoccerlaliga.gems5_v3", AddCurrency, Currency.Gems, itemInfoGems[4])},
            {IAP.NoAds, new IAPInfo("com.peltara.headsoccerlaliga.removeads", "com.peltara.headsoccerlaliga.removeads", NoAdsBought)},
            {IAP.DoubleCoin, new IAPInfo("com.peltara.headsoccerlaliga.doublecoins", "com.peltara.headsoccerlaliga.doublecoins_v3", DoubleCoinsBought)},
            {IAP.Coins1, new IAPCurrency("com.peltara.headsoccerlaliga.coins1", "com.peltara.headsoccerlaliga.coins1_v3", AddCurrency, Currency.Coins, itemInfoCoins[0])},
            {IAP.Coins2, new IAPCurrency("com.peltara.headsoccerlaliga.coins2", "com.peltara.headsoccerlaliga.coins2_v3", AddCurrency, Currency.Coins, itemInfoCoins[1])},
            {IAP.Coins3, new IAPCurrency("com.peltara.headsoccerlaliga.coins3", "com.peltara.headsoccerlaliga.coins3_v3", AddCurrency, Currency.Coins, itemInfoCoins[2])},
            {IAP.Coins4, new IAPCurrency("com.peltara.headsoccerlaliga.coins4", "com.peltara.headsoccerlaliga.coins4_v3", AddCurrency, Currency.Coins, itemInfoCoins[3])},
            {IAP.Coins5, new IAPCurrency("com.peltara.headsoccerlaliga.coins5", "com.peltara.headsoccerlaliga.coins5_v3", AddCurrency, Currency.Coins, itemInfoCoins[4])}                                    
        };

        // The ProductID of every entry goes into the inventory query, so a product missing from
        // this table never gets SKU info or restores.
        var sku = productsInfo.Select(x => x.Value.ProductID).ToArray();

        // Subscribes before init and the query, so that no callback from either call is missed.
        SubscribeToPrime31EventsAndroid();
        GoogleIAB.init(base64EncodedPublicKey);
        GoogleIAB.queryInventory(sku);
    }


    private void SubscribeToPrime31EventsAndroid()
    {
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
    }

    private void BillingNotSupportedEvent(string obj)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - BillingNotSupportedEvent: " + obj);
    }

    private void BillingSupportedEvent()
    {
        Debug.Log("[SINGLETONIAPMANAGER] - BillingSupportedEvent");
    }

    /// <summary>
    /// Runs once the inventory query succeeds. Owned purchases come first, then SKU details, then
    /// the consume queue, and only after all of that are listeners notified and the manager marked
    /// initialized.
    /// </summary>
    private void QueryInventorySucceededEvent(List<GooglePurchase> googlePurchasesRecived,
        List<GoogleSkuInfo> googleSkuInfosRecived)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - QueryInventorySucceededEvent: ");
        for (int i = 0; i < googlePurchasesRecived.Count; ++i)
        {
            Debug.Log("[SINGLETONIAPMANAGER] - Received Google Purchase: " + (i + 1) + "/" +
                googlePurchasesRecived.Count.ToString() + ":" + googlePurchasesRecived[i]);

            // An owned NoAds or DoubleCoin purchase sets the matching flag again, which restores
            // the unlock after a reinstall or a cleared save.
            if (googlePurchasesRecived[i].productId == GetIAPInfo(IAP.NoAds).ProductID)
                NoAdsBought();

            if (googlePurchasesRecived[i].productId == GetIAPInfo(IAP.DoubleCoin).ProductID)
                DoubleCoinsBought();
        }

        for (int i = 0; i < googleSkuInfosRecived.Count; ++i)
        {
            Debug.Log("[SINGLETONIAPMANAGER] - Received Google SKU Info: " + (i + 1) + "/" +
                googleSkuInfosRecived.Count.ToString() + ":" + googleSkuInfosRecived[i]);

            // Each SKU info is attached to the entry whose ProductID matches it. An id with no
            // entry yields a default pair whose Value is null, so every SKU the store returns must
            // be in productsInfo.
            productsInfo.Where(p => p.Value.ProductID == googleSkuInfosRecived[i].productId)
                .FirstOrDefault()
                .Value.SKUInfo = googleSkuInfosRecived[i];
        }

        googleSkuInfos = googleSkuInfosRecived;
        googlePurchases = googlePurchasesRecived;

        // Must run after googlePurchases has been replaced, because it builds the consume queue
        // from that list.
        CheckGooglePurchasesToConsume();

        if (OnPurchasesInfoReceived != null)
            OnPurchasesInfoReceived();

        initializedInApps = true;
        Debug.Log("[SINGLETONIAPMANAGER] - Initialized completed");
    }

    private void QueryInventoryFailedEvent(string obj)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - QueryInventoryFailedEvent: " + obj);
    }

    /// <summary>
    /// Gem packs are consumed here straight away so they can be bought again, and each one sends an
    /// attribution event and a premium-currency analytics event with its unit count. Every product
    /// then runs its PurchaseAction. For the table entries that is AddCurrency, NoAdsBought or
    /// DoubleCoinsBought.
    /// </summary>
    private void PurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - PurchaseSucceededEvent: " + purchase);
		if (!Purchasing)
			return;
		Purchasing = false;
        // Cleared for every product, not just NoAds.
        Singleton<Blackboard>.Instance.buyingNoAds = false;
        // The cases match the ids ending in _v3. Coin packs and the two unlocks match no case and
        // go straight to the shared steps below.
        switch (purchase.productId)
        {
            case ("com.peltara.headsoccerlaliga.gems1_v3"):
                GoogleIAB.consumeProduct("com.peltara.headsoccerlaliga.gems1_v3");
                AdjustEventsHelper.SendPurchaseEvent(purchase.productId, purchase.orderId);

                IAPCurrency iapGems1 = GetIAPInfo(purchase.productId) as IAPCurrency;
                Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCurrency(
                    SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iapGems1.TotalUnits, purchase.orderId);
                break;
            case ("com.peltara.headsoccerlaliga.gems2_v3"):
                GoogleIAB.consumeProduct("com.peltara.headsoccerlaliga.gems2_v3");

                AdjustEventsHelper.SendPurchaseEvent(purchase.productId, purchase.orderId);
                IAPCurrency iapGems2 = GetIAPInfo(purchase.productId) as IAPCurrency;
                Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCurrency(
                    SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iapGems2.TotalUnits, purchase.orderId);
                break;
            case ("com.peltara.headsoccerlaliga.gems3_v3"):
                GoogleIAB.consumeProduct("com.peltara.headsoccerlaliga.gems3_v3");
                AdjustEventsHelper.SendPurchaseEvent(purchase.productId, purchase.orderId);

                IAPCurrency iapGems3 = GetIAPInfo(purchase.productId) as IAPCurrency;
                Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCurrency(
                    SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iapGems3.TotalUnits, purchase.orderId);
                break;
            case ("com.peltara.headsoccerlaliga.gems4_v3"):
                GoogleIAB.consumeProduct("com.peltara.headsoccerlaliga.gems4_v3");

                AdjustEventsHelper.SendPurchaseEvent(purchase.productId, purchase.orderId);
                IAPCurrency iapGems4 = GetIAPInfo(purchase.productId) as IAPCurrency;
                Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCurrency(
                    SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iapGems4.TotalUnits, purchase.orderId);
                break;
            case ("com.peltara.headsoccerlaliga.gems5_v3"):
                GoogleIAB.consumeProduct("com.peltara.headsoccerlaliga.gems5_v3");

                AdjustEventsHelper.SendPurchaseEvent(purchase.productId, purchase.orderId);
                IAPCurrency iapGems5 = GetIAPInfo(purchase.productId) as IAPCurrency;
                Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCurrency(
                    SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iapGems5.TotalUnits, purchase.orderId);
                break;
        }

        // GetIAPInfo(string) returns null when no ProductID matches, so purchase.productId must be
        // one of the ids registered in InitializeInapps.
        GetIAPInfo(purchase.productId).PurchaseAction();
        if (OnAnyItemBought != null)
            OnAnyItemBought();

        Singleton<SingletonAnalyticsManager>.Instance.BusinessTransactionCompletedAndroid(purchase,
            GetGoogleSKUInfoFromPurchase(purchase));
        Singleton<SingletonAnalyticsManager>.Instance.DesignIAP(GetCartType(), purchase.productId,
            SingletonAnalyticsManager.PurchaseResult.OK);

        currentPurchase = IAP.None;

        Debug.Log("[SINGLETONIAPMANAGER] - PurchaseLogicCompleted: " + purchase);
    }

    /// <summary>
    /// Runs only while a purchase is pending. A message containing "1005" takes the cancel branch
    /// and raises OnPurchaseCancelled; any other message raises OnPurchaseFailed. Both branches log
    /// the product of currentPurchase to analytics.
    /// </summary>
    private void PurchaseFailedEvent(string obj)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - PurchaseFailedEvent: " + obj);
		if (!Purchasing)
			return;
		Purchasing = false;
        if (obj.Contains("1005"))
        {
            // El  usuario ha cancelado
            if (OnPurchaseCancelled != null)
                OnPurchaseCancelled(GetIAPInfo(currentPurchase));
            Singleton<SingletonAnalyticsManager>.Instance.DesignIAP(GetCartType(), GetIAPInfo(currentPurchase).ProductID,
                SingletonAnalyticsManager.PurchaseResult.Cancel);
        }
        else
        {
            // Ha habido un error en la compra
            if (OnPurchaseFailed != null)
                OnPurchaseFailed(GetIAPInfo(currentPurchase));
            Singleton<SingletonAnalyticsManager>.Instance.DesignIAP(GetCartType(), GetIAPInfo(currentPurchase).ProductID,
                SingletonAnalyticsManager.PurchaseResult.Error);
        }
        currentPurchase = IAP.None;
    }

    private void PurchaseCompleteAwaitingVerificationEvent(string arg1, string arg2)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - PurchaseCompleteAwaitingVerificationEvent: " + arg1 + " : " + arg2);
    }

    /// <summary>
    /// Consumes of ids that are not queued, such as the gem packs consumed in
    /// PurchaseSucceededEvent, only log and reset currentPurchase. A queued id is removed and the
    /// next head is started. For example, [a, b] leads to consume a, then consume b, then an empty
    /// queue.
    /// </summary>
    private void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - ConsumePurchaseSucceededEvent: " + purchase);
        if (googlePurchasesToConsume != null && googlePurchasesToConsume.Count > 0)
            if (googlePurchasesToConsume.Contains(purchase.productId))
            {
                googlePurchasesToConsume.Remove(purchase.productId);
                ConsumeGooglePurchases();
            }
        currentPurchase = IAP.None;
    }

    private void ConsumePurchaseFailedEvent(string obj)
    {
        Debug.Log("[SINGLETONIAPMANAGER] - ConsumePurchaseFailedEvent: " + obj);

        if (googlePurchasesToConsume == null || googlePurchasesToConsume.Count <= 0)
            ConsumeGooglePurchases();
        currentPurchase = IAP.None;
    }

    /// <summary>
    /// Returns null when no SKU info matches, or when no inventory has been received.
    /// </summary>
    public GoogleSkuInfo GetGoogleSKUInfoFromPurchase(GooglePurchase purchase)
    {
        if (googleSkuInfos == null)
        {
            Debug.LogError("[SINGLETONIAPMANAGER] - Not data reicived from Google.");
            return null;
        }

        return googleSkuInfos
            .Where(googleSkuInfo => googleSkuInfo.productId == purchase.productId).FirstOrDefault();
    }

    /// <summary>
    /// Rebuilds the queue from scratch. It holds the id of every purchase in the Purchased state
    /// whose developerPayload is not "nonconsume", and it starts the chain with the first one. An
    /// empty or null purchase list leaves the existing queue untouched.
    /// </summary>
    public void CheckGooglePurchasesToConsume()
    {
        if (googlePurchases == null || googlePurchases.Count <= 0) return;

        googlePurchasesToConsume.Clear();

        for (int i = 0; i < googlePurchases.Count; ++i)
            if (googlePurchases[i].developerPayload != "nonconsume" &&
                googlePurchases[i].purchaseState.ToString() == "Purchased")
            {
                Debug.Log("[SINGLETONIAPMANAGER] - Found blocked Google purchase: " + googlePurchases[i].productId);
                Debug.Log("[SINGLETONIAPMANAGER] - Force consume Google purchase: " + googlePurchases[i].productId);
                googlePurchasesToConsume.Add(googlePurchases[i].productId);
            }

        ConsumeGooglePurchases();
    }

    /// <summary>
    /// Starts only the head. ConsumePurchaseSucceededEvent removes that id and calls this again for
    /// the next one.
    /// </summary>
    public void ConsumeGooglePurchases()
    {
        if (googlePurchasesToConsume == null || googlePurchasesToConsume.Count <= 0)
            return;

        GoogleIAB.consumeProduct(googlePurchasesToConsume[0]);
    }

    public bool IsNoAdsBought()
    {
        return EncryptedPlayerPrefs.GetInt("Shop.NoAds", 0) == 1;
    }

    /// <summary>
    /// Stores 1 under "Shop.NoAds". IsNoAdsBought and HasPaidForInApps read that key, and
    /// NoAdsRefunded resets it to 0.
    /// </summary>
    public void NoAdsBought()
    {
        EncryptedPlayerPrefs.SetInt("Shop.NoAds", 1);
        EncryptedPlayerPrefs.Save();
    }

    /// <summary>
    /// Same effect; this overload exists so the method fits the action passed for IAP.NoAds in the
    /// product table.
    /// </summary>
    public void NoAdsBought(IAPInfo iapinfo)
    {
        NoAdsBought();
    }

    public void NoAdsRefunded()
    {
        EncryptedPlayerPrefs.SetInt("Shop.NoAds", 0);
        EncryptedPlayerPrefs.Save();
    }

    public bool IsDoubleCoinsBought()
    {
        return EncryptedPlayerPrefs.GetInt("Shop.DoubleCoins", 0) == 1;
    }

    /// <summary>
    /// Persists the unlock before raising OnDoubleCoinsBought, so listeners already see
    /// IsDoubleCoinsBought return true.
    /// </summary>
    public void DoubleCoinsBought()
    {
        EncryptedPlayerPrefs.SetInt("Shop.DoubleCoins", 1);
        EncryptedPlayerPrefs.Save();

        if (OnDoubleCoinsBought != null)
            OnDoubleCoinsBought();
    }

    /// <summary>
    /// Overload that fits the action signature used for IAP.DoubleCoin in the product table.
    /// </summary>
    public void DoubleCoinsBought(IAPInfo iapInfo)
    {
        DoubleCoinsBought();
    }

    public void DoubleCoinsRefunded()
    {
        EncryptedPlayerPrefs.SetInt("Shop.DoubleCoins", 0);
        EncryptedPlayerPrefs.Save();
    }

    /// <summary>
    /// Raises OnNoAdsPurchaseCompleted; nothing inside this class calls it.
    /// </summary>
    public void NotifyNoAdsPurchasing()
    {
        if (OnNoAdsPurchaseCompleted != null)
        {
            Debug.LogWarning("NOTIFYING NO ADS PURCHASE...");
            OnNoAdsPurchaseCompleted();
        }
    }


    /// <summary>
    /// True once AddCurrency has set "paidInApps" after a gem purchase, or if either permanent
    /// unlock is owned.
    /// </summary>
    public bool HasPaidForInApps()
    {
        bool result = false;

        result = (EncryptedPlayerPrefs.GetInt("paidInApps", 0) == 1) || IsDoubleCoinsBought() || IsNoAdsBought();

        return result;
    }

    public IAPInfo GetIAPInfo(IAP iap)
    {
        IAPInfo iapInfo;

        if (productsInfo.TryGetValue(iap, out iapInfo))
        {
            return iapInfo;
        }

        Debug.Log("[SINGLETONIAPMANAGER] - IAPInfo not found.");
        return null;
    }


    /// <summary>
    /// Finds the entry by store id instead of by enum. When nothing matches, the default pair's
    /// Value is null.
    /// </summary>
    public IAPInfo GetIAPInfo(string productID)
    {
        return productsInfo.Where(p => p.Value.ProductID == productID).FirstOrDefault().Value;
    }

    /// <summary>
    /// Sends the entry's ProductID to the store, then remembers the enum so the failure callback
    /// can report which product it was.
    /// </summary>
    public void Purchase(IAP iap)
    {
        Purchase(GetIAPInfo(iap).ProductID);
        currentPurchase = iap;
    }

    public void Purchase(string id)
    {
        Purchasing = true;
        Debug.Log("[SINGLETONIAPMANAGER] - Purchasing " + id);
        GoogleIAB.purchaseProduct(id);
    }

    /// <summary>
    /// Clears SuggestedIAP after starting the purchase, so each suggestion is bought at most once.
    /// With no suggestion set it only logs an error.
    /// </summary>
    public void PurchaseSuggestedIAP()
    {
        if (SuggestedIAP != IAP.None)
        {
            Purchase(SuggestedIAP);
            SuggestedIAP = IAP.None;
        }
        else
            Debug.LogError("[SINGLETONIAPMANAGER] - SuggestedIAP is none");
    }

    /// <summary>
    /// Converts every entry with as IAPCurrency, so NoAds and DoubleCoin become null and are
    /// filtered out. It returns the first pack, in the dictionary's enumeration order, whose
    /// InRange accepts the currency and units. If no pack qualifies it falls back to the largest
    /// pack, Coins5 or Gems5, and returns IAP.None for any other currency.
    /// </summary>
    public IAP FindIAP(Currency currency, int units)
    {
        var dictionaryCurrencyAndIAP = productsInfo.ToDictionary(d => d.Key, d => d.Value as IAPCurrency);

        var pokemon = dictionaryCurrencyAndIAP.Where(i => i.Value != null && i.Value.InRange(currency, units)).FirstOrDefault();

        if (pokemon.Value != null)
            return pokemon.Key;
        else
        {
            switch (currency)
            {
                case Currency.Coins:
                    return IAP.Coins5;
                case Currency.Gems:
                    return IAP.Gems5;
                default:
                    Debug.LogError("[SINGLETONIAPMANAGER] - Suggested IAP not found");
                    return IAP.None;
            }
        }
    }

    /// <summary>
    /// Coin packs return here at once, with no balance change, no paid flag and no event. Gem packs
    /// add TotalUnits immediately, send the analytics call, set "paidInApps" and then raise
    /// OnGemsBought.
    /// </summary>
    private void AddCurrency(IAPInfo iapInfo)
    {
        var iapCurrency = iapInfo as IAPCurrency;

        if (iapCurrency.Currency == Currency.Coins)
            return;

        int amount = iapCurrency.TotalUnits;
        Singleton<Blackboard>.Instance.AddGemsInmediate(amount);

        Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsBuyGold(amount);

        EncryptedPlayerPrefs.SetInt("paidInApps", 1);
        EncryptedPlayerPrefs.Save();

        if (OnGemsBought != null)
            OnGemsBought(iapCurrency);
    }

	/// <summary>
	/// Builds the cart label for analytics from the loaded scene. In the menu scene it is the
	/// current menu's name with spaces removed, so "Gem Shop" becomes "GemShop". The main scene
	/// gives "EndOfMatch", and any other scene gives "Unknown".
	/// </summary>
	private string GetCartType()
	{
		string currentCartType = "Unknown";
		if (Application.loadedLevelName == "Menu Scene") {
			currentCartType = MenuManager.Instance.menuHudInstance.currentMenu.name.Replace(" ", string.Empty);
		} else if (Application.loadedLevelName == "Main Scene") {
			currentCartType = "EndOfMatch";
		}
		return currentCartType;
	}
}
