/*
 * Shows a reward popup whose texts, icon and buttons come from the Message parameters, and pays
 * the reward when the player accepts. ShowWithMessage lays out the popup, parses the reward amount
 * into numGems and stores the message in currentMessage. AcceptReward and AddPrize later read
 * currentMessage, so ShowWithMessage has to run before either of them. AddPrize credits gems or
 * coins through Blackboard, picks an analytics category by comparing param1 with localized
 * strings, and refreshes the menu. Depending on the label and payout state, AcceptReward then
 * schedules CloseMessage 0.3 seconds later. Static events let other code react when the popup is
 * shown and when its hide animations finish.
 */
using UnityEngine;
using System;

public class MessageDefaultRewardComponent : MessageComponentAbstract {

	/// <summary>
	/// Set when param4 carries a title; it stops ShowMoneyWithDelay from recolouring the reward
	/// label.
	/// </summary>
	private bool everyplayMessage;

	public GameObject buttonOk;
	public GameObject buttonReward;

	public UILabel labelTitle;
	public UILabel labelMessage;
	public UILabel labelReward;

	/// <summary>
	/// Reward amount parsed from the "+N" reward label text; zero means there is nothing to pay.
	/// </summary>
	private int numGems;

	/// <summary>
	/// Set by AddPrize once the reward has been credited.
	/// </summary>
	private bool rewardCollected;

	public UITexture texturePowerUp;

	public GameObject iconGems;
	public GameObject iconCoins;

	public static event Action willShowRewardMessage;
	public static event Action didHideRewardMessage;

	protected override void InitialStatus () {
		base.InitialStatus ();
		// The reward label starts invisible with its fade tween off; ShowMoneyWithDelay fades it
		// in later.
		labelReward.GetComponent<TweenAlpha> ().enabled = false;
		labelReward.GetComponent<UILabel> ().alpha = 0.0f;
	}


	public void AcceptReward () {
		AddPrize ();

		// A hidden reward label, as in the param4 case with param2 "0", schedules the close
		// regardless of payout.
		if (!labelReward.gameObject.activeSelf) {
			Invoke ("CloseMessage", 0.3f);
		}

		if (!rewardCollected) {
			return;
		}

		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");

		if (currentMessage.param3 == null && numGems != 0) {
			rewardCollected = true;

			if(!currentMessage.coinsInsteadOfGems) {
				Singleton<Blackboard>.Instance.gems += numGems;
			} else {
				Singleton<Blackboard>.Instance.coins += numGems;
			}

			EarnedCoinsPlayingSound();
		}
			
		Invoke ("CloseMessage", 0.3f);
	}


	public override void ShowWithMessage (Message message) {
		// param1 is the body text and param2 the amount; a null param2 shows "+1".
		labelMessage.text = message.param1 == null ? "FREE GEM REWARD!!" : message.param1;
		labelReward.text = message.param2 == null ? "+1" : "+" + message.param2;

		buttonReward.SetActive(message.param3 == null);
		buttonOk.SetActive(message.param3 != null);

		// A non-null param3 turns this into a power-up notice: param3 becomes the title, the body
		// moves up and the texture loads from Resources as "PowerUps/" plus powerupName, with only
		// the OK button shown.
		if (message.param3 != null) {
			labelTitle.text = message.param3;
			labelMessage.transform.localPosition = new Vector3(5.0f, 150.0f, 0.0f);
			texturePowerUp.gameObject.SetActive(true);
			string fullSpriteName = "PowerUps/" + message.powerupName;
			texturePowerUp.GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(fullSpriteName, typeof(Texture));
		} else {
			// int.Parse accepts the leading plus sign, so "+5" gives 5 and the default "+1" gives
			// 1; "+0" gives 0 and swaps the reward button for OK.
			numGems = (int.Parse(labelReward.text));
			if (numGems == 0) {
				buttonReward.SetActive (false);
				buttonOk.SetActive (true);
			} 
		}

		iconCoins.SetActive(message.coinsInsteadOfGems);
		iconGems.SetActive(!message.coinsInsteadOfGems);

		// A non-empty param4 becomes the title; param2 "0" hides the amount and shows the
		// no-more-videos text, while "1" forces the gem icon and records the reward with the
		// engagement manager.
		if (!string.IsNullOrEmpty (message.param4)) {
			everyplayMessage = true;
			labelTitle.text = message.param4;
			if (message.param2 == "0") {
				iconGems.gameObject.SetActive (false);
				labelReward.gameObject.SetActive (false);
				labelMessage.text = Localization.Get ("EVERYPLAYNOMOREVIDEOS");
			} else if (message.param2 == "1") {
				iconCoins.gameObject.SetActive (false);
				iconGems.gameObject.SetActive (true);
				Singleton<SingletonEngagementManager>.Instance.EveryplaySaveTheRewardObtained ();
			}
		}

		// The amount appears one second after the popup opens.
		Invoke ("ShowMoneyWithDelay", 1.0f);

		// currentMessage is assigned before the base call so that AddPrize and AcceptReward see
		// this message.
		currentMessage = message;
		base.ShowWithMessage (message);

		if (willShowRewardMessage != null) {
			willShowRewardMessage ();
		}
	}


	private void ShowMoneyWithDelay () {
		// Only plain gem rewards get the green text and outline.
		if (iconGems.activeSelf && !everyplayMessage) {
			labelReward.GetComponent<UILabel>().color = new Color(.27f, .7f, .11f);
			labelReward.GetComponent<UILabel>().effectColor = new Color(.16f, .52f, .05f);
		}

		labelReward.GetComponent<TweenAlpha>().PlayForward();
	}


	private void AddPrize () {
		// Pays only for messages without param3 and with a non-zero amount; both buttons are
		// hidden as the reward is taken.
		if (currentMessage.param3 == null && numGems != 0) {
			if (buttonOk != null) {
				buttonOk.SetActive(false);
			}
			if (buttonReward != null) {
				buttonReward.SetActive(false);
			}
			rewardCollected = true;

			if(!currentMessage.coinsInsteadOfGems) {
				Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, true, numGems);

				// Gem rewards whose body text equals the localized HEREISYOURCOINS string are
				// logged as a social share, and others as free currency.
				if (currentMessage.param1 == Localization.Get ("HEREISYOURCOINS")) {
					Singleton<SingletonAnalyticsManager>.Instance.ResourceSocial(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, numGems, "Everyplay_Share");
				} else {
					Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, numGems, "Default");
				}
			} else {
				Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, true, numGems);

				// Coin rewards with the CHALLENGES_COMPLETED body text are logged as a challenge
				// reward for the selected team.
				if (currentMessage.param1 == Localization.Get ("CHALLENGES_COMPLETED")) {
					Singleton<SingletonAnalyticsManager>.Instance.ResourceChallengeCompleted (SingletonAnalyticsManager.resourceCurrency.premiumCurrency, numGems, Singleton<Blackboard>.Instance.userPlayerSelectedTeam);
				} else {
					Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.mainCurrency, numGems, "Default");
				}
			}

			EarnedCoinsPlayingSound();
		}

	}

	private void EarnedCoinsPlayingSound() {
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation();
	}


	private void AnimationLabelObjectLoop () {
		// Pulses the body label up to 1.3 times its size over 1.2 seconds, back and forth.
		TweenScale ts = TweenScale.Begin (labelMessage.gameObject, 1.2f, new Vector3 (1.3f, 1.3f, 1f));
		ts.method = UITweener.Method.EaseInOut;
		ts.style = UITweener.Style.PingPong;
	}


	protected override void FinishedAnimations () {
		// The hide event fires before the base finishing logic runs.
		if (didHideRewardMessage != null) {
			didHideRewardMessage ();
		}

		base.FinishedAnimations ();
	}


}
