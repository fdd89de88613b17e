/*
 * Drives a smaller gem-only shop: it fills five gem pack rows under "Gems Panel" with store prices
 * and amounts, refreshes them on language changes and new store data, and sends gem button presses
 * to the in-app manager. It subscribes in Start and unsubscribes in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopPopUp : MonoBehaviour
{
	public UILabel textLabelDescriptionPanel;

	private string[] stringLabelsDescription;

	private Dictionary<string, int> coins;

	private Dictionary<string, int> gems;

	private Dictionary<string, int> free;

	private ShopPopUp.Button buttonPressed = ShopPopUp.Button.None;

	public int selectedInApp = -1;

	/// <summary>
	/// In the scene named "Main Scene" the popup is shown at half scale.
	/// </summary>
	private void Awake()
	{
		if (Application.loadedLevelName == "Main Scene")
		{
			base.transform.localScale = Vector3.one * 0.5f;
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
		this.RefreshShopInfo();
		// MenuManager may be absent, so its subscription is guarded; the in-app manager is used
		// without a check and must exist.
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.OnLanguageChange += new Action(this.RefreshShopInfo);
		}
		Singleton<SingletonInAppManager>.Instance.OnPurchasesInfoReceived += new SingletonInAppManager.PurchasesInfoReceivedDelegate(this.RefreshShopInfo);
	}

	/// <summary>
	/// Each removal is skipped when its manager is null at destroy time.
	/// </summary>
	private void OnDestroy()
	{
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.OnLanguageChange -= new Action(this.RefreshShopInfo);
		}
		if (Singleton<SingletonInAppManager>.Instance != null)
		{
			Singleton<SingletonInAppManager>.Instance.OnPurchasesInfoReceived -= new SingletonInAppManager.PurchasesInfoReceivedDelegate(this.RefreshShopInfo);
		}
	}

	/// <summary>
	/// Same gem-row fill as the full shop, but with paths prefixed by "Gems Panel/" and no bonus
	/// labels; each of Gems1 to Gems5 must be an IAPCurrency or the property access throws.
	/// </summary>
	private void RefreshShopInfo()
	{
		for (int i = 1; i < 6; i++)
		{
			IAP iap = (IAP)((int)Enum.Parse(typeof(IAP), "Gems" + i, true));
			IAPCurrency iAPCurrency = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap) as IAPCurrency;
			base.transform.Find("Gems Panel/Gems " + i + "/Button/Button Label").GetComponent<UILabel>().text = iAPCurrency.Price;
			base.transform.Find("Gems Panel/Gems " + i + "/Label").GetComponent<UILabel>().text = iAPCurrency.Units.ToString();
		}
	}

	/// <summary>
	/// Ignored while a purchase runs; records which button started it in buttonPressed before
	/// asking the in-app manager to buy.
	/// </summary>
	public void Gems1Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.buttonPressed = ShopPopUp.Button.Gems1;
			this.PurchaseGems(IAP.Gems1);
		}
	}

	public void Gems2Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.buttonPressed = ShopPopUp.Button.Gems2;
			this.PurchaseGems(IAP.Gems2);
		}
	}

	public void Gems3Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.buttonPressed = ShopPopUp.Button.Gems3;
			this.PurchaseGems(IAP.Gems3);
		}
	}

	public void Gems4Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.buttonPressed = ShopPopUp.Button.Gems4;
			this.PurchaseGems(IAP.Gems4);
		}
	}

	public void Gems5Press()
	{
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button_Gems");
			this.buttonPressed = ShopPopUp.Button.Gems5;
			this.PurchaseGems(IAP.Gems5);
		}
	}

	private void PurchaseGems(IAP iap)
	{
		Singleton<SingletonInAppManager>.Instance.Purchase(iap);
	}

	private void EarnedCoinsPlayingSound()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation();
	}

	/// <summary>
	/// None comes first, so it is the enum's default value.
	/// </summary>
	private enum Button
	{
		None,
		Gems1,
		Gems2,
		Gems3,
		Gems4,
		Gems5
	}
}
