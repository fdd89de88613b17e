/*
 * Offers to buy a coin amount with gems at 200 coins per gem, rounded up to whole gems, and
 * rewrites the coin and gem labels from Blackboard every frame. ShowWithMessage reads the coin
 * amount from param1 and computes the gem price that Accept later charges. When the player has too
 * few gems, Accept opens the shop message instead. Static events report a completed exchange or a
 * closed popup.
 */
using UnityEngine;
using System;

using Soomla.Store;

public class MessageExchangeMoney : MessageComponentAbstract {

	public GameObject boxBackground;
	public UILabel labelExchangeMoney;
	public UILabel labelPrizeGems;

	public UILabel coins;
	public UILabel gold;
	
	public static event Action ExchallengeSucefull;
	public static event Action ExchallengeCanceled;


	private int money;
	private int priceInGems;

	private UIPanel moneyPanel;

	/// <summary>
	/// Switching the panel off and on makes Unity run its disable and enable handlers once at
	/// start.
	/// </summary>
	private void Start(){
		moneyPanel = GetComponent<UIPanel> ();
		moneyPanel.enabled = false;
		moneyPanel.enabled = true;
	}
	
	private void Update(){
		// The labels are rewritten every frame, so any Blackboard change shows immediately.
		coins.text = Singleton<Blackboard>.Instance.coins.ToString ();
		gold.text = Singleton<Blackboard>.Instance.gems.ToString ();
	}


	private void ShowOrHideTheMoneyIfThisMessageIsTheShopOne () {
		// Only the object named MessageExchangeMoney fills its Information Panel and fades it in
		// over 0.3 seconds after 0.2 seconds; other instances hide the panel if they have one.
		if (gameObject.name.Contains("MessageExchangeMoney")) {
			transform.Find ("Information Panel/Coins/Label").gameObject.GetComponent<UILabel> ().text = Singleton<Blackboard>.Instance.coins.ToString ();
			transform.Find ("Information Panel/Diamonds/Label").gameObject.GetComponent<UILabel> ().text = Singleton<Blackboard>.Instance.gems.ToString ();
			transform.Find ("Information Panel").gameObject.GetComponent<UIWidget> ().alpha = 0.0f;

			TweenAlpha ta = TweenAlpha.Begin (transform.Find ("Information Panel").gameObject, 0.3f, 1);
			ta.delay = 0.2f;
		} else if(transform.Find ("Information Panel") != null) {
			transform.Find ("Information Panel").gameObject.SetActive (false);
		}
	}

	protected override void InitialStatus () {
		base.InitialStatus ();
		ShowOrHideTheMoneyIfThisMessageIsTheShopOne ();
	}

	public override void ShowWithMessage (Message message) {
		// param1 must be an integer string, otherwise int.Parse throws; for example, 450 coins
		// gives 450 / 200 = 2.25, rounded up to 3 gems.
		money = int.Parse (message.param1);
		priceInGems = Mathf.CeilToInt (money / 200.0f);
		labelExchangeMoney.text = message.param1;
		labelPrizeGems.text = priceInGems.ToString ();
		base.ShowWithMessage (message);
	}

	public override void CloseMessage () {
		base.CloseMessage ();


		if (ExchallengeCanceled != null) {
			ExchallengeCanceled ();
		}
	}

	protected override void FinishedAnimations () {
		base.FinishedAnimations ();
		MenuManager.Instance.unlockCupMessageLoaded = false;
	}


	public void Accept () {
		if (priceInGems <= Singleton<Blackboard>.Instance.gems) {

			Singleton<Blackboard>.Instance.gems -= priceInGems;
			// Credits the full 200 coins per gem paid, so 3 gems give 600 coins even when 450 were
			// asked for.
			Singleton<Blackboard>.Instance.coins += priceInGems * 200;

			Singleton<SingletonAnalyticsManager>.Instance.ResourceExcangeGoldForCash(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, priceInGems, "Skills");

			MenuManager.Instance.UpdatePlayerInformation ();
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");

			if (ExchallengeSucefull != null) {
				ExchallengeSucefull ();
			}

			CloseMessage ();

		} else {
			// With too few gems, a Shop message is handed to the messages center instead.
			Message message = new Message ();
			message.Type = Message.MessageType.Shop;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow (message);
		}
	}


	private void EarnedCoinsPlayingSound(){
		
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation ();

	}

	private int priceForPowerUp (int index) {
		// Reads the "prize" entry of the power-up at the given index as an integer.
		return int.Parse (MenuManager.Instance.powerupsList [index] ["prize"]);
	}

}
