/*
 * Shows the daily reward popup. InitialStatus labels each reward slot from the Blackboard's
 * dailyRewardList and hides coin or gem art by amount. ShowWithMessage reads the day from param1,
 * and 0.25 s later ManageRewards styles past, current, next and later days. The player can accept
 * at once or request a video through SingletonVideoAdsManager. A watched video sets a shared flag,
 * and AddMoney doubles the grant when it sees that flag. Closing also restores the menu behind the
 * popup through ShowMenu.
 */
using UnityEngine;
using System;

public class MessageDailyRewardComponent : MessageComponentAbstract {

	public GameObject[] rewards;
	public GameObject[] x2Badges;
	public GameObject getItButton;
	public GameObject videoText;
	public GameObject videoButton;
	public UIButton videoNGUIButton;
	public GameObject x2Cash;
	public GameObject x2Gold;
	/// <summary>
	/// The day index parsed from param1, reduced modulo 6 in ManageRewards; it stays -1 until a
	/// message is shown.
	/// </summary>
	private int rewardToShow = -1;
	/// <summary>
	/// The current day's amount, taken from dailyRewardList in ManageRewards and doubled in
	/// AddMoney if a video was watched.
	/// </summary>
	private int amountOfMoneyToAdd = -1;
	private bool shouldCloseMessage;

	// Delegates
	public static event Action willShowChallengesMessage;
	public static event Action didHideChallengesMessage;

	protected override void Awake ()
	{
		// Raised before base.Awake, so listeners run before the panel is hidden and the slots are
		// labelled.
		if (willShowChallengesMessage != null) willShowChallengesMessage();
		base.Awake ();
	}

	private void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so ad events reach this popup only
		// while it is enabled.
		SingletonVideoAdsManager.Instance.SingletonManagerStateChangedInDailyReward += VideoAdsStateChanged;
		SingletonVideoAdsManager.Instance.SingletonVideoAdsCampaingsReady += UpdateGUI;
	}
	
	private void OnApplicationPause(bool isPaused)
	{
		// Refreshes the video and accept buttons when the app resumes.
		if(!isPaused)
		{
			UpdateGUI();
		}
	}
	
	private void OnDisable()
	{
		// Unsubscribing is skipped when the manager instance is already gone.
		if(SingletonVideoAdsManager.Instance != null)
		{
			SingletonVideoAdsManager.Instance.SingletonManagerStateChangedInDailyReward -= VideoAdsStateChanged;
			SingletonVideoAdsManager.Instance.SingletonVideoAdsCampaingsReady -= UpdateGUI;
		}
	}
	
	private void OnDestroy()
	{
	}

	/// <summary>
	/// UpdateGUI may enable the accept collider, but EnableGetItButtonWithDelay then turns it off
	/// again, so the button cannot be tapped for the first 2 s.
	/// </summary>
	void Start () {
		UpdateGUI();
		EnableGetItButtonWithDelay();
	}

	protected override void InitialStatus ()
	{
		base.InitialStatus();
		// Slot i reads dailyRewardList[i], so the list needs at least rewards.Length entries.
		// Amounts under 50 keep the gem art and are granted as premium currency in AddMoney;
		// larger amounts keep the coin art.
		for(int i = 0; i < rewards.Length; i++)
		{
			rewards[i].transform.FindChild("CoinsLabel").GetComponent<UILabel>().text = "+" + Singleton<Blackboard>.Instance.dailyRewardList[i].ToString();
			
			if(Singleton<Blackboard>.Instance.dailyRewardList[i] < 50)
			{
				rewards[i].transform.FindChild("Coin").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BigCoins").gameObject.SetActive(false);
			}
			else
			{
				rewards[i].transform.FindChild("Gem").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BigGems").gameObject.SetActive(false);
			}
		}
	}

	public override void ShowWithMessage (Message message)
	{
		
		// Closing is allowed at once here, unlike the challenge popup.
		enableShouldCloseMessage();
		rewardToShow = int.Parse(message.param1);
		// Greys out the accept button; EnableGetItButton later returns it to Normal.
		getItButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		Invoke("ManageRewards", 0.25f);
		base.ShowWithMessage (message);
	}

	void ManageRewards()
	{
		// If param1 is 8, the day becomes 2: slots 0 and 1 are dimmed as past, slot 2 is current,
		// slot 3 is next, and slots 4 and up are locked.
		rewardToShow = rewardToShow % 6;
		Debug.Log("Showing reward for the day " + rewardToShow);
		for(int i =0; i < rewards.Length; i++)
		{
			if(i < rewardToShow)
			{
				rewards[i].transform.FindChild("CoinsLabel").GetComponent<UILabel>().color = new Color(0.16f, 0.22f, 0.53f, 0.25f);
				rewards[i].transform.FindChild("Title").GetComponent<UILabel>().color = new Color(0.1f, 0.37f, 0f, 0.4f);
				rewards[i].transform.FindChild("Day number").GetComponent<UILabel>().color = new Color(0.1f, 0.37f, 0f, 0.4f);
				// FindChild returns null for a missing child, so slots without BigCoins or BigGems
				// skip that recolour.
				if(rewards[i].transform.FindChild("BigCoins") != null)
				{
					rewards[i].transform.FindChild("Coin").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.4f);
					rewards[i].transform.FindChild("BigCoins").GetComponent<UIWidget>().color = new Color(1, 1, 1, 0.4f);

				}
				if(rewards[i].transform.FindChild("BigGems") != null)
				{
					rewards[i].transform.FindChild("Gem").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.4f);
					rewards[i].transform.FindChild("BigGems").GetComponent<UIWidget>().color = new Color(1, 1, 1, 0.4f);

				}
				rewards[i].transform.FindChild("BackgroundGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BottomBlueBand").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BottomRedBand").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickWhite").gameObject.SetActive(false);

				rewards[i].transform.FindChild("Lock").gameObject.SetActive(false);
			}
			else if(i == rewardToShow)
			{
				rewards[i].transform.FindChild("Title").GetComponent<UILabel>().color = new Color(0.1f, 0.37f, 0f);
				rewards[i].transform.FindChild("Day number").GetComponent<UILabel>().color = new Color(0.1f, 0.37f, 0f);
				rewards[i].transform.FindChild("BackgroundGrey").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BottomBlueBand").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BottomRedBand").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickWhite").gameObject.SetActive(false);
				rewards[i].transform.FindChild("Lock").gameObject.SetActive(false);
				// Only the current day's slot sets the amount to grant.
				amountOfMoneyToAdd = Singleton<Blackboard>.Instance.dailyRewardList[i];
			}
			else if(i == rewardToShow + 1)
			{
				rewards[i].transform.FindChild("BackgroundGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("Lock").gameObject.SetActive(false);
			}
			else
			{
				rewards[i].transform.FindChild("BackgroundGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("BottomRedBand").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickGreen").gameObject.SetActive(false);
				rewards[i].transform.FindChild("SpriteTickWhite").gameObject.SetActive(false);
			}
		}

		// For an amount under 50 only x2Gold stays visible; otherwise only x2Cash does.
		if(Singleton<Blackboard>.Instance.dailyRewardList[rewardToShow] < 50)
		{
			x2Cash.SetActive(false);
		}
		else
		{
			x2Gold.SetActive(false);
		}
	}

	public int IndexForChallengue(Challenge chall)
	{
		int i = 0;
		switch (chall.Type) {
		case ChallengeType.Type1_GoalsAgainst:
			i = 0;
			break;
		case ChallengeType.Type2_WithoutPU:
			i = 1;
			break;
		case ChallengeType.Type3_MoreThanXGoals:
			i = 2;
			break;
		case ChallengeType.Type4_GoalsDifference:
			i = 3;
			break;
		case ChallengeType.Type5_OnlyGoalsInRivalField:
			i = 4;
			break;
		case ChallengeType.Type6_WithoutSprint:
			i = 5;
			break;
		default:
			break;
		}
		return i;
	}

	/// <summary>
	/// Both branches double the amount the same way if a video was watched. They differ in the
	/// currency type and the first Boolean passed to Blackboard. The analytics tag is "Daily" plus
	/// the two-digit day, such as Daily03. The flag is cleared afterwards so the next reward is not
	/// doubled.
	/// </summary>
	void AddMoney()
	{
		if(amountOfMoneyToAdd < 50)
		{
			if(Singleton<SingletonVideoAdsManager>.Instance.videoWatchedInRewards)
			{
				amountOfMoneyToAdd *= 2;
			}

			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, true, amountOfMoneyToAdd);
			Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, amountOfMoneyToAdd, "Daily" + rewardToShow.ToString("00"));
		}
		else
		{
			if(Singleton<SingletonVideoAdsManager>.Instance.videoWatchedInRewards)
			{
				amountOfMoneyToAdd *= 2;
			}

			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, true, amountOfMoneyToAdd);
			Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.mainCurrency, amountOfMoneyToAdd, "Daily" + rewardToShow.ToString("00"));
		}

		if(Singleton<SingletonVideoAdsManager>.Instance.videoWatchedInRewards)
		{
			Singleton<SingletonVideoAdsManager>.Instance.videoWatchedInRewards = false;
		}


	}

	void PlayTheButtonSound()
	{
		SoundManager.Instance.playSfx("FX_Menu_Gems");
	}

	public void EnableGetItButtonWithDelay()
	{
		// Turning the collider off blocks taps while the button looks Normal; EnableGetItButton
		// restores taps after 2 s.
		getItButton.GetComponent<BoxCollider>().enabled = false;
		getItButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		Invoke("EnableGetItButton", 2);
	}
	
	void EnableGetItButton()
	{
		getItButton.GetComponent<BoxCollider>().enabled = true;
		getItButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
	}

	public void AcceptDailyReward()
	{
		// Taps are ignored while a video request is pending.
		if(SingletonVideoAdsManager.Instance.requestInProgress)
		{
			return;
		}
		else
		{

			// Saves the status, blocks both buttons and plays the sound first. The grant runs at
			// 0.25 s, before the base close destroys this object at 0.7 s, which would cancel the
			// invoke.
			Singleton<Blackboard>.Instance.SaveDailyRewardStatus();
			getItButton.GetComponent<BoxCollider>().enabled = false;
			videoButton.GetComponent<BoxCollider>().enabled = false;
			PlayTheButtonSound();
			Invoke("AddMoney", 0.25f);
			CloseMessage();
		}

	}

	public void DoubleRewardByVideo()
	{
		// Blocks both buttons and shows the loading text until VideoAdsStateChanged reports a
		// result.
		DisableInput();
		SingletonVideoAdsManager.Instance.RequestVideo(VideoRequestZone.DailyReward);

		Singleton<SingletonAnalyticsManager>.Instance.DesignAdVideoWatched("Reward");
	}
	
	void DisableInput()
	{
		getItButton.GetComponent<BoxCollider>().enabled = false;
		videoButton.GetComponentInChildren<UILabel>().text = Localization.Get("LOADINGVIDEO");
		videoButton.GetComponent<BoxCollider>().enabled = false;
	}
	
	void EnableInput()
	{
		getItButton.GetComponent<BoxCollider>().enabled = true;
	}

	void VideoAdsStateChanged(SingletonVideoAdsState state, VideoRequestZone requestZone)
	{
		// Events for other request zones are ignored.
		if(requestZone != VideoRequestZone.DailyReward)
		{
			return;
		}

		switch(state)
		{
			case SingletonVideoAdsState.Watched:
				// The flag lives on the shared manager, so AddMoney sees it; the x2 badge for the
				// current day is shown.
				Singleton<SingletonVideoAdsManager>.Instance.videoWatchedInRewards = true;
				x2Badges[rewardToShow].SetActive(true);
				break;
			
			case SingletonVideoAdsState.NotLoaded:
			case SingletonVideoAdsState.CancelledByUser:
			case SingletonVideoAdsState.Error:
				// A failed, cancelled or unloaded video restores the video button so the player
				// can try again.
				videoButton.GetComponentInChildren<UILabel>().text = Localization.Get("DOUBLE_REWARD");
				videoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
				videoButton.GetComponent<BoxCollider>().enabled = true;
				break;
		}

		// Every DailyReward state, including ones not listed, re-enables accept and refreshes the
		// buttons.
		EnableInput();
		UpdateGUI();
	}

	/// <summary>
	/// Before a video is watched, the video button and text stay visible. Accept is enabled here
	/// only when no video can be shown; otherwise the delayed enable handles it. After a watch, the
	/// video option hides and accept is enabled.
	/// </summary>
	void UpdateGUI()
	{
		if(!SingletonVideoAdsManager.Instance.videoWatchedInRewards)
		{
			if(SingletonVideoAdsManager.Instance.CanShowVideo())
			{

			}
			else
			{
				EnableGetItButton();
			}

			videoButton.SetActive(true);
			videoText.SetActive(true);
		}
		else
		{
			videoButton.SetActive(false);
			videoText.SetActive(false);
			EnableGetItButton();
		}
	}

	public override void CloseMessage ()
	{
		Debug.Log("[DAILYREWARD] - Closing message...");
		if(shouldCloseMessage)
		{
			foreach(GameObject x2Badge in x2Badges)
			{
				x2Badge.SetActive(false);
			}

			// ShowMenu runs at 0.2 s, before the base close destroys the object at 0.7 s.
			Invoke("ShowMenu", 0.2f);

			base.CloseMessage ();
		}
	}

	/// <summary>
	/// For the named menus, sets sprite or texture alpha back to 1 on the tagged objects and fades
	/// the current menu in over 0.25 s. The hud's isInTheMiddleOfATween flag is cleared even when
	/// no current menu exists.
	/// </summary>
	void ShowMenu()
	{
		if(MenuManager.Instance.menuHudInstance != null && MenuManager.Instance.menuHudInstance.currentMenu != null)
		{
			if(MenuManager.Instance.menuHudInstance.currentMenu.name == "Friendly Team Menu")
			{
				GameObject menuPlayer = GameObject.FindGameObjectWithTag("Player Menu");
				GameObject menuEnemy = GameObject.FindGameObjectWithTag("Enemy Menu");
				Singleton<Blackboard>.Instance.SetBatchSpritesAlpha(menuPlayer, 1);
				Singleton<Blackboard>.Instance.SetBatchSpritesAlpha(menuEnemy, 1);

			}
			else  if(MenuManager.Instance.menuHudInstance.currentMenu.name == "Team Challenge Menu" || MenuManager.Instance.menuHudInstance.currentMenu.name == "Editor Menu")
			{
				GameObject[] menuPlayers = GameObject.FindGameObjectsWithTag("Editor Menu Player");
				foreach(GameObject menuPlayer in menuPlayers)
				{
					Singleton<Blackboard>.Instance.SetBatchSpritesAlpha(menuPlayer, 1);
				}
				GameObject menuEnemy = GameObject.FindGameObjectWithTag("Editor Menu Enemy");
				Singleton<Blackboard>.Instance.SetBatchSpritesAlpha(menuEnemy, 1);
				
				GameObject[] scrollableElements = GameObject.FindGameObjectsWithTag("Scrollable Element");
				for (int i = 0; i < scrollableElements.Length; i++) {
					Singleton<Blackboard>.Instance.SetBatchTexturesAlpha(scrollableElements[i], 1);
				}
				
			}

			TweenAlpha.Begin(MenuManager.Instance.menuHudInstance.currentMenu.gameObject, 0.25f, 1);
		}
		MenuManager.Instance.menuHud.isInTheMiddleOfATween = false;
	}

	protected override void FinishedAnimations ()
	{
		// Send delegate
		if (didHideChallengesMessage != null) didHideChallengesMessage();

		base.FinishedAnimations ();
	}

	public override void StartAnimating ()
	{
		base.StartAnimating ();
		// The accept button turns fully opaque one second after the animation starts; the opening
		// sound plays at 0.5 s.
		Invoke("AnimationTicksCompleted", 1);
		Invoke("PlayInitSound", 0.5f);
	}

	
	void PlayInitSound()
	{
		SoundManager.Instance.playSfx("FX_Menu_PowerUp_Select");
	}

	void AnimationTicksCompleted()
	{
		getItButton.GetComponent<UIWidget>().alpha = 1;
		getItButton.GetComponent<UIButton>().defaultColor = new Color(1, 1,1, 1);
	}

	/// <summary>
	/// Uses the same staggered fade and scale timing as the challenge popup's ticks, applied to the
	/// reward slots, with a sound for each of the first six.
	/// </summary>
	private void AnimationTicks()
	{
		int i = 0;
		foreach (GameObject tick in rewards) {
			TweenAlpha twalpha = TweenAlpha.Begin(tick, 0.3f, 1);
			twalpha.delay = 0.3f + i * 0.2f;
			
			TweenScale twscale = TweenScale.Begin(tick, 0.4f, Vector3.one);
			twscale.delay = 0.2f + i* 0.2f;
			i++;
			
			if(i == 1)
			{
				Invoke("PlayTickSound1",twalpha.delay);
			}
			else if(i == 2)
			{
				Invoke("PlayTickSound2",twalpha.delay);
			}
			else if(i == 3)
			{
				Invoke("PlayTickSound3",twalpha.delay);
			}
			else if(i == 4)
			{
				Invoke("PlayTickSound4",twalpha.delay);
			}
			else if(i == 5)
			{
				Invoke("PlayTickSound5",twalpha.delay);
			}
			else if(i == 6)
			{
				Invoke("PlayTickSound6",twalpha.delay);
			}
		}
	}
	
	public void PlayTickSound1()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_1");
	}
	
	public void PlayTickSound2()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_2");
	}
	
	public void PlayTickSound3()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_3");
	}
	
	public void PlayTickSound4()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_4");
	}
	
	public void PlayTickSound5()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_5");
	}
	
	public void PlayTickSound6()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_6");
	}
	
	private void enableShouldCloseMessage()
	{
		shouldCloseMessage = true;
	}
}
