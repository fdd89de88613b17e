/*
 * Drives a three-tab shop screen: coin packs bought with gems, gem packs bought through the in-app
 * manager, and free rewards for rating, social actions and watching videos. Start fills prices and
 * amounts from the in-app manager and the blackboard, marks finished free actions, then shows the
 * selected tab; OnEnable resets the selection to Gems each time the panel opens. Button handlers
 * route to PurchaseCoins, PurchaseGems or PurchaseFree, and tab handlers change selectedTab before
 * SetActiveTab redraws tabs, panels and the description label. Events from the in-app, video-ad
 * and menu managers refresh labels or show reward messages while the panel is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ShopPanel : MonoBehaviour
{
	public GameObject coinsTab;

	public GameObject gemsTab;

	public GameObject freeTab;

	public GameObject coinsPanel;

	public GameObject gemsPanel;

	public GameObject freePanel;

	public GameObject restoreButton;

	public UILabel textLabelDescriptionPanel;

	private string[] stringLabelsDescription;

	private Dictionary<string, int> free;

	/// <summary>
	/// Current tab; every tab handler, SetActiveTab and AnimateActivePanel branch on it, and
	/// OnEnable sets it back to Gems.
	/// </summary>
	private Tab selectedTab = Tab.Gems;

	public int selectedInApp = -1;

	private short MAX_INAPP_REQUESTS = 2;

	private static short inAppDatabaseRequestAttemps = 0;

	private void Awake()
	{
		ShopPanel.inAppDatabaseRequestAttemps = 0;
	}

	private void OnEnable()
	{
		// Subscribing on each enable pairs with the removal in OnDisable, so a hidden panel gets
		// no video or gem-purchase callbacks.
		Singleton<SingletonVideoAdsManager>.Instance.SingletonManagerStateChanged += new SingletonVideoAdsManager.SingletonVideoAdsManagerDelegate(this.VideoAdsStateChanged);
		Singleton<SingletonInAppManager>.Instance.OnGemsBought += new SingletonInAppManager.PurchaseCurrencySucessfulDelegate(this.OnGemsBought);
		this.selectedTab = Tab.Gems;
		this.SetActiveTab();
	}

	private void OnDisable()
	{
		// Each removal is skipped when its manager instance is null, so a missing instance is
		// never dereferenced; removing a handler that was never added is a no-op for C# events.
		if (Singleton<SingletonVideoAdsManager>.Instance != null)
		{
			Singleton<SingletonVideoAdsManager>.Instance.SingletonManagerStateChanged -= new SingletonVideoAdsManager.SingletonVideoAdsManagerDelegate(this.VideoAdsStateChanged);
		}
		if (Singleton<SingletonInAppManager>.Instance != null)
		{
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= new SingletonInAppManager.PurchaseCurrencySucessfulDelegate(this.OnGemsBought);
			Singleton<SingletonInAppManager>.Instance.OnPurchasesInfoReceived -= new SingletonInAppManager.PurchasesInfoReceivedDelegate(this.RefreshShopInfo);
		}
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.OnLanguageChange -= new Action(this.RefreshShopInfo);
		}
	}

	private void Start()
	{
		this.stringLabelsDescription = new string[]
		{
			Localization.Get("THECOINSAREUSED"),
			Localization.Get("GEMSCANBEEXCHANGED"),
			Localization.Get("GETFREEGEMSANDCOINS")
		};
		// Labels and free-row ticks are filled before SetActiveTab starts the row fade-ins.
		// OnEnable runs before Start, so SetActiveTab runs twice on first show.
		this.RefreshShopInfo();
		this.UpdateFreeTab();
		this.SetActiveTab();
		// Language changes and fresh store data both re-run RefreshShopInfo, so prices and number
		// formats follow them.
		MenuManager.Instance.OnLanguageChange += new Action(this.RefreshShopInfo);
		Singleton<SingletonInAppManager>.Instance.OnPurchasesInfoReceived += new SingletonInAppManager.PurchasesInfoReceivedDelegate(this.RefreshShopInfo);
		this.restoreButton.SetActive(false);
	}

	/// <summary>
	/// Writes prices and amounts into fixed child paths for five gem packs, five coin packs and
	/// each free reward. Every product looked up must be an IAPCurrency and every path must exist;
	/// otherwise the as-cast or Find yields null and the next property access throws.
	/// </summary>
	private void RefreshShopInfo()
	{
		for (int i = 1; i < 6; i++)
		{
			// Builds the enum member from its name, so IAP must define Gems1 to Gems5 (and Coins1
			// to Coins5 below); Enum.Parse throws on a missing name.
			IAP iap = (IAP)((int)Enum.Parse(typeof(IAP), "Gems" + i, true));
			IAPCurrency iAPCurrency = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap) as IAPCurrency;
			this.gemsPanel.transform.Find("Gems " + i + "/Button/Button Label").GetComponent<UILabel>().text = iAPCurrency.Price;
			// Pack 1 has no bonus label; packs 2 to 5 show their free units, e.g. 20 as "+20".
			if (i != 1)
			{
				this.gemsPanel.transform.Find("Gems " + i + "/Percentage").GetComponent<UILabel>().text = "+" + iAPCurrency.UnitsFree.ToString();
			}
			this.gemsPanel.transform.Find("Gems " + i + "/Label").GetComponent<UILabel>().text = iAPCurrency.Units.ToString();
		}
		for (int j = 1; j < 6; j++)
		{
			IAP iap2 = (IAP)((int)Enum.Parse(typeof(IAP), "Coins" + j, true));
			IAPCurrency iAPCurrency2 = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap2) as IAPCurrency;
			// Coin packs are priced in gems, so the button shows the gem cost rather than a store
			// price string.
			this.coinsPanel.transform.Find("Coins " + j + "/Button/Button Label").GetComponent<UILabel>().text = iAPCurrency2.GemsPrice.ToString();
			// N0 adds group separators and no decimals in the menu's culture, e.g. 12500 shows as
			// 12,500 for en-US or 12.500 for de-DE.
			this.coinsPanel.transform.Find("Coins " + j + "/Label").GetComponent<UILabel>().text = iAPCurrency2.TotalUnits.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		}
		if (this.freePanel)
		{
			// Entry k of shopFreeList fills row "Free k+1", so index 1 is the Facebook row and
			// index 2 the Twitter row that PurchaseFree rewards; a list with more entries than
			// rows makes Find return null and the lookup throw.
			for (int k = 0; k < Singleton<Blackboard>.Instance.shopFreeList.Count; k++)
			{
				this.free = Singleton<Blackboard>.Instance.shopFreeList[k];
				this.freePanel.transform.Find("Free " + (k + 1) + "/Label").GetComponent<UILabel>().text = "+" + this.free["units"].ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
			}
		}
	}

	/// <summary>
	/// Redraws the shop for selectedTab: highlights its tab sprite, swaps and fades in the
	/// description, logs the tab view to analytics, and shows only the matching panel. coinsTab and
	/// coinsPanel are used without null checks in every branch, so they must be assigned; the Free
	/// branch also needs gemsTab and freeTab.
	/// </summary>
	private void SetActiveTab()
	{
		// A zero-duration tween makes the label transparent at once, so the text swap below stays
		// hidden until the fade-in at the end.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(this.textLabelDescriptionPanel.gameObject, 0f, 0f);
		tweenAlpha.delay = 0f;
		if (this.selectedTab == Tab.Coins)
		{
			this.coinsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 1f;
			if (this.gemsTab)
			{
				this.gemsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			}
			if (this.freeTab)
			{
				this.freeTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			}
			this.textLabelDescriptionPanel.text = Localization.Get("THECOINSAREUSED");
			Singleton<SingletonAnalyticsManager>.Instance.DesignMainShopSelected();
		}
		else if (this.selectedTab == Tab.Gems)
		{
			this.coinsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			if (this.gemsTab)
			{
				this.gemsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 1f;
			}
			if (this.freeTab)
			{
				this.freeTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			}
			this.textLabelDescriptionPanel.text = Localization.Get("GEMSCANBEEXCHANGED");
			Singleton<SingletonAnalyticsManager>.Instance.DesignPremiumShopSelected();
		}
		else if (this.selectedTab == Tab.Free)
		{
			this.coinsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			this.gemsTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 0.5f;
			this.freeTab.transform.FindChild("Tab").gameObject.GetComponent<UISprite>().alpha = 1f;
			this.textLabelDescriptionPanel.text = Localization.Get("GETFREEGEMSANDCOINS");
			Singleton<SingletonAnalyticsManager>.Instance.DesignFreeShopSelected();
		}
		if (this.selectedTab == Tab.Coins)
		{
			this.coinsPanel.SetActive(true);
			if (this.gemsPanel)
			{
				this.gemsPanel.SetActive(false);
			}
			if (this.freePanel)
			{
				this.freePanel.SetActive(false);
			}
		}
		else if (this.selectedTab == Tab.Gems)
		{
			this.coinsPanel.SetActive(false);
			if (this.gemsPanel)
			{
				this.gemsPanel.SetActive(true);
			}
			if (this.freePanel)
			{
				this.freePanel.SetActive(false);
			}
		}
		else if (this.selectedTab == Tab.Free)
		{
			this.coinsPanel.SetActive(false);
			if (this.gemsPanel)
			{
				this.gemsPanel.SetActive(false);
			}
			if (this.freePanel)
			{
				this.freePanel.SetActive(true);
			}
		}
		// Rows start their staggered fade-in first; the label waits 0.2 s and fades over 0.4 s,
		// reaching full opacity 0.6 s after this call.
		this.AnimateActivePanel();
		TweenAlpha fadeIn = TweenAlpha.Begin(this.textLabelDescriptionPanel.gameObject, 0.4f, 1f);
		fadeIn.delay = 0.2f;
	}

	/// <summary>
	/// Replays the entrance of the five rows of the active panel, found by the names "Coins n",
	/// "Gems n" or "Free n" for n from 1 to 5. Row n waits 0.2 * n seconds and fades over 0.4 s, so
	/// row 1 starts at 0.2 s and row 5 starts at 1.0 s and ends at 1.4 s.
	/// </summary>
	public void AnimateActivePanel()
	{
		float rowDelay = 0.2f;
		float fadeDuration = 0.4f;
		if (this.selectedTab == Tab.Coins)
		{
			for (int i = 1; i <= 5; i++)
			{
				GameObject row = this.coinsPanel.transform.FindChild("Coins " + i).gameObject;
				// NGUI reuses one TweenAlpha per object: this zero-duration call sets alpha to 0
				// at once, so the next call fades from 0 to 1 rather than from the row's current
				// alpha.
				TweenAlpha hide = TweenAlpha.Begin(row, 0f, 0f);
				hide.delay = 0f;
				TweenAlpha fadeIn = TweenAlpha.Begin(row, fadeDuration, 1f);
				fadeIn.delay = rowDelay * i;
			}
		}
		else if (this.selectedTab == Tab.Gems)
		{
			for (int j = 1; j <= 5; j++)
			{
				GameObject row = this.gemsPanel.transform.FindChild("Gems " + j).gameObject;
				TweenAlpha hide = TweenAlpha.Begin(row, 0f, 0f);
				hide.delay = 0f;
				TweenAlpha fadeIn = TweenAlpha.Begin(row, fadeDuration, 1f);
				fadeIn.delay = rowDelay * j;
			}
		}
		else if (this.selectedTab == Tab.Free)
		{
			for (int k = 1; k <= 5; k++)
			{
				GameObject row = this.freePanel.transform.FindChild("Free " + k).gameObject;
				TweenAlpha hide = TweenAlpha.Begin(row, 0f, 0f);
				hide.delay = 0f;
				TweenAlpha fadeIn = TweenAlpha.Begin(row, fadeDuration, 1f);
				fadeIn.delay = rowDelay * k;
			}
		}
	}

	/// <summary>
	/// Ignored while a store purchase is in progress; the click sound plays even when the tab is
	/// already open, but the early return skips the redraw, animation and analytics.
	/// </summary>
	public void CoinsTabSelected()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
			if (this.selectedTab == Tab.Coins)
			{
				return;
			}
			this.selectedTab = Tab.Coins;
			this.SetActiveTab();
		}
	}

	/// <summary>
	/// Same guard and early return as CoinsTabSelected.
	/// </summary>
	public void GemsTabSelected()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
			if (this.selectedTab == Tab.Gems)
			{
				return;
			}
			this.selectedTab = Tab.Gems;
			this.SetActiveTab();
		}
	}

	/// <summary>
	/// Same guard and early return as CoinsTabSelected.
	/// </summary>
	public void FreeTabSelected()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
			if (this.selectedTab == Tab.Free)
			{
				return;
			}
			this.selectedTab = Tab.Free;
			this.SetActiveTab();
		}
	}

	/// <summary>
	/// Unlike the gem buttons, coin buttons do not check Purchasing; PurchaseCoins spends gems
	/// locally or offers a gem pack.
	/// </summary>
	public void Coins1Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseCoins(IAP.Coins1);
	}

	public void Coins2Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseCoins(IAP.Coins2);
	}

	public void Coins3Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseCoins(IAP.Coins3);
	}

	public void Coins4Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseCoins(IAP.Coins4);
	}

	public void Coins5Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseCoins(IAP.Coins5);
	}

	/// <summary>
	/// Gem packs go to the store through the in-app manager; a press is ignored while another
	/// purchase is running.
	/// </summary>
	public void Gems1Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.PurchaseGems(IAP.Gems1);
		}
	}

	public void Gems2Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.PurchaseGems(IAP.Gems2);
		}
	}

	public void Gems3Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.PurchaseGems(IAP.Gems3);
		}
	}

	public void Gems4Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.PurchaseGems(IAP.Gems4);
		}
	}

	public void Gems5Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.PurchaseGems(IAP.Gems5);
		}
	}

	/// <summary>
	/// Each free button passes its Button value to PurchaseFree; only the click sound differs
	/// between them.
	/// </summary>
	public void Free1Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		this.PurchaseFree(ShopPanel.Button.Free1);
	}

	public void Free2Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseFree(ShopPanel.Button.Free2);
	}

	public void Free3Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseFree(ShopPanel.Button.Free3);
	}

	public void Free4Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
		this.PurchaseFree(ShopPanel.Button.Free4);
	}

	public void Free5Press()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Coins");
		this.PurchaseFree(ShopPanel.Button.Free5);
	}

	/// <summary>
	/// Runs only when no purchase and no video request is active, and sets Purchasing so tab
	/// switches and gem buttons ignore input meanwhile, then shows the restoring message.
	/// </summary>
	public void RestorePress()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing && !Singleton<SingletonVideoAdsManager>.Instance.requestInProgress)
		{
			Singleton<SingletonInAppManager>.Instance.Purchasing = true;
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
			Message message = new Message();
			message.Type = Message.MessageType.Information;
			message.param1 = Localization.Get("RESTORINGPURCHASES");
			message.param3 = "avoid_notifications";
			message.param4 = "video";
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
	}

	private void PurchaseGems(IAP iap)
	{
		Singleton<SingletonInAppManager>.Instance.Purchase(iap);
	}

	/// <summary>
	/// Exchanges gems for a coin pack when the player has enough; otherwise offers a gem pack that
	/// covers the shortfall.
	/// </summary>
	private void PurchaseCoins(IAP iap)
	{
		IAPCurrency iAPCurrency = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap) as IAPCurrency;
		// Equal counts as enough: with 50 gems a 50-gem pack is bought, leaving 0.
		if (iAPCurrency.GemsPrice <= Singleton<Blackboard>.Instance.gems)
		{
			// Takes the gem price, then credits the pack's total coins; PurchaseFree uses the same
			// flags, with true first for coins and false first for gems.
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, false, iAPCurrency.GemsPrice);
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, true, iAPCurrency.TotalUnits);
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
			Singleton<SingletonAnalyticsManager>.Instance.ResourceExcangeGoldForCash(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, iAPCurrency.GemsPrice, "Shop");
			Singleton<SingletonAnalyticsManager>.Instance.ResourceGetCoins(SingletonAnalyticsManager.resourceCurrency.mainCurrency, iAPCurrency.TotalUnits, iAPCurrency.ProductID);
			MenuManager.Instance.UpdatePlayerInformation();
		}
		else
		{
			// Shortfall, e.g. a 50-gem pack with 20 gems in hand gives 30; FindIAP picks a gem
			// pack for that amount and it is stored as SuggestedIAP on the in-app manager.
			int gemsNeeded = iAPCurrency.GemsPrice - Singleton<Blackboard>.Instance.gems;
			Singleton<SingletonInAppManager>.Instance.SuggestedIAP = Singleton<SingletonInAppManager>.Instance.FindIAP(Currency.Gems, gemsNeeded);
			IAPCurrency offeredPack = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(Singleton<SingletonInAppManager>.Instance.SuggestedIAP) as IAPCurrency;
			// The localized text holds the placeholders GEMSNEEDED, GEMSOFFERED and PRICE, each
			// replaced by plain string substitution.
			string text = Localization.Get("GEMSIAPOFFERED");
			text = text.Replace("GEMSNEEDED", gemsNeeded.ToString());
			text = text.Replace("GEMSOFFERED", offeredPack.TotalUnits.ToString());
			text = text.Replace("PRICE", offeredPack.Price.ToString());
			Message message = new Message();
			message.Type = Message.MessageType.YesOrNo;
			message.param1 = text;
			message.param2 = Localization.Get("NOTENOUGHGEMS");
			message.param3 = Localization.Get("Buy");
			message.param4 = Localization.Get("Cancel");
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
	}

	/// <summary>
	/// Only Free2 and Free3 pick a reward entry; Free1 only opens the rating page, Free4 hands off
	/// to the video manager and Free5 only logs an error, so those grant nothing here.
	/// </summary>
	private void PurchaseFree(ShopPanel.Button buttonPressed)
	{
		Dictionary<string, int> dictionary = null;
		switch (buttonPressed)
		{
		case ShopPanel.Button.Free1:
			this.OpenRatePage();
			break;
		case ShopPanel.Button.Free2:
			this.OpenFacebookPage();
			// Index 1 matches row "Free 2" in RefreshShopInfo; the done flag goes to the
			// blackboard, where UpdateFreeTab reads it, and is also stored under "Shop.Facebook".
			dictionary = Singleton<Blackboard>.Instance.shopFreeList[1];
			Singleton<Blackboard>.Instance.facebookDone = 1;
			EncryptedPlayerPrefs.SetInt("Shop.Facebook", 1);
			break;
		case ShopPanel.Button.Free3:
			this.OpenTwitterPage();
			dictionary = Singleton<Blackboard>.Instance.shopFreeList[2];
			Singleton<Blackboard>.Instance.twitterDone = 1;
			EncryptedPlayerPrefs.SetInt("Shop.Twitter", 1);
			break;
		case ShopPanel.Button.Free4:
			// Otherwise the limit state is passed to VideoAdsStateChanged, which reacts only to
			// the Watched state.
			if (Singleton<SingletonVideoAdsManager>.Instance.IsAvailableByUserInShop())
			{
				Singleton<SingletonVideoAdsManager>.Instance.RequestVideo(VideoRequestZone.Shop);
				Singleton<SingletonAnalyticsManager>.Instance.DesignAdVideoWatched("Shop");
			}
			else
			{
				this.VideoAdsStateChanged(SingletonVideoAdsState.ReachedLimitsPerDay, VideoRequestZone.Shop);
			}
			break;
		case ShopPanel.Button.Free5:
			Debug.LogError("User has fall in free5 in shop panel.");
			break;
		}
		if (dictionary != null)
		{
			// Currency 0 credits coins and 1 credits gems; any other value grants nothing, yet the
			// sound and refresh below still run.
			if (dictionary["currency"] == 0)
			{
				Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, true, dictionary["units"]);
				Singleton<SingletonAnalyticsManager>.Instance.ResourceSocial(SingletonAnalyticsManager.resourceCurrency.mainCurrency, dictionary["units"], "Facebook_Like");
			}
			else if (dictionary["currency"] == 1)
			{
				Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, true, dictionary["units"]);
			}
			this.EarnedCoinsPlayingSound();
		}
	}

	/// <summary>
	/// Marks completed free actions: each shows its tick and hides its button, and rows 2 and 4
	/// also lose their collider and turn grey. It only switches these one way, so a row stays
	/// marked until the panel is rebuilt; row 4 follows the video manager's availability rather
	/// than a stored flag.
	/// </summary>
	private void UpdateFreeTab()
	{
		if (Singleton<Blackboard>.Instance.rateDone == 1)
		{
			this.freePanel.transform.Find("Free 1/SpriteTick").gameObject.SetActive(true);
			this.freePanel.transform.Find("Free 1/Button").gameObject.SetActive(false);
		}
		if (Singleton<Blackboard>.Instance.facebookDone == 1)
		{
			this.freePanel.transform.Find("Free 2/SpriteTick").gameObject.SetActive(true);
			this.freePanel.transform.Find("Free 2/Sprite Button").GetComponent<BoxCollider>().enabled = false;
			this.freePanel.transform.Find("Free 2/Sprite Button").GetComponent<UISprite>().color = Color.grey;
			this.freePanel.transform.Find("Free 2/Button").gameObject.SetActive(false);
		}
		if (Singleton<Blackboard>.Instance.twitterDone == 1)
		{
			this.freePanel.transform.Find("Free 3/SpriteTick").gameObject.SetActive(true);
			this.freePanel.transform.Find("Free 3/Button").gameObject.SetActive(false);
		}
		if (!Singleton<SingletonVideoAdsManager>.Instance.IsAvailableByUserInShop())
		{
			this.freePanel.transform.Find("Free 4/SpriteTick").gameObject.SetActive(true);
			this.freePanel.transform.Find("Free 4/Sprite Button").GetComponent<BoxCollider>().enabled = false;
			this.freePanel.transform.Find("Free 4/Sprite Button").GetComponent<UISprite>().color = Color.grey;
			this.freePanel.transform.Find("Free 4/Button").gameObject.SetActive(false);
		}
		if (Singleton<Blackboard>.Instance.rewardDone == 1)
		{
			this.freePanel.transform.Find("Free 5/SpriteTick").gameObject.SetActive(true);
			this.freePanel.transform.Find("Free 5/Button").gameObject.SetActive(false);
		}
	}

	private bool CheckInAppPurchasingApi()
	{
		return true;
	}

	/// <summary>
	/// The rating URL comes from server-loaded data; rateDone is not set here.
	/// </summary>
	private void OpenRatePage()
	{
		Application.OpenURL(LoadServerData.Instance.serverDataSave.googlePlayStoreRateURL);
	}

	/// <summary>
	/// Opens the Android app like link, then also the web like URL when no more than one second of
	/// level time has passed across the first OpenURL call.
	/// </summary>
	private void OpenFacebookPage()
	{
		float timeSinceLevelLoad = Time.timeSinceLevelLoad;
		string url = LoadServerData.Instance.serverDataSave.facebookLikeApp;
		string facebookLikeURL = LoadServerData.Instance.serverDataSave.facebookLikeURL;
		url = LoadServerData.Instance.serverDataSave.facebookAndroidLikeApp;
		Debug.Log("facebook - facebooklikeapp: " + url);
		Application.OpenURL(url);
		if (Time.timeSinceLevelLoad - timeSinceLevelLoad <= 1f)
		{
			Debug.Log("facebook - facebookLikeURL: " + facebookLikeURL);
			Application.OpenURL(facebookLikeURL);
		}
	}

	private void OpenTwitterPage()
	{
	}

	private bool OpenVideoAds()
	{
		return true;
	}

	/// <summary>
	/// Runs when the in-app manager reports a gem purchase: plays the earn sound, refreshes player
	/// info and the free tab, and queues a thank-you message 0.3 s later with XX replaced by the
	/// pack's total units. Exceptions are logged so they do not escape into the event raiser.
	/// </summary>
	private void OnGemsBought(IAPCurrency iapInfo)
	{
		try
		{
			int totalUnits = iapInfo.TotalUnits;
			if (this.CheckInAppPurchasingApi())
			{
				this.EarnedCoinsPlayingSound();
			}
			Message message = new Message();
			message.param1 = Localization.Get("THANKS_GEMS").Replace("XX", totalUnits.ToString());
			message.param2 = "Purchasing";
			message.Type = Message.MessageType.Information;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNowWithDelay(message, 0.3f);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// On resume, re-checks the free rows, e.g. after returning from a page opened with
	/// Application.OpenURL.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		if (!isPaused)
		{
			this.UpdateFreeTab();
		}
	}

	/// <summary>
	/// Acts only on Shop-zone Watched events; other zones and states are ignored.
	/// </summary>
	private void VideoAdsStateChanged(SingletonVideoAdsState state, VideoRequestZone requestZone)
	{
		if (requestZone != VideoRequestZone.Shop)
		{
			return;
		}
		if (state == SingletonVideoAdsState.Watched)
		{
			// The view is recorded before UpdateFreeTab, so row 4 can show as done once the limit
			// is reached; blockContinue is set when the user cannot watch another video.
			Singleton<SingletonVideoAdsManager>.Instance.SaveVideoWatched();
			this.UpdateFreeTab();
			Message message = new Message();
			message.Type = Message.MessageType.VideoReward;
			message.param1 = Localization.Get("THANKSWATCHED");
			message.param2 = "1";
			message.coinsInsteadOfGems = false;
			message.blockContinue = !Singleton<SingletonVideoAdsManager>.Instance.IsAvailableByUser();
			message.videoInShop = true;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
	}

	private void EarnedCoinsPlayingSound()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation();
		this.UpdateFreeTab();
	}

	/// <summary>
	/// Removes the gem-purchase handler again; removing a handler that OnDisable already removed is
	/// a no-op.
	/// </summary>
	private void OnDestroy()
	{
		Debug.Log("ShopPanel OnDestroy");
		if (Singleton<SingletonInAppManager>.Instance != null)
		{
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= new SingletonInAppManager.PurchaseCurrencySucessfulDelegate(this.OnGemsBought);
		}
	}

	/// <summary>
	/// Names for shop buttons; in this class PurchaseFree uses only Free1 to Free5.
	/// </summary>
	private enum Button
	{
		Coins1,
		Coins2,
		Coins3,
		Coins4,
		Coins5,
		Gems1,
		Gems2,
		Gems3,
		Gems4,
		Gems5,
		Free1,
		Free2,
		Free3,
		Free4,
		Free5,
		Restore,
		None
	}
}
