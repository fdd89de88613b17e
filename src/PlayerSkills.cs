/*
 * Runs a menu where five skills (speed, kick, jump, dash, power) are bought up one level at a
 * time; the levels, the coin balance and the per-level price table all live on the shared
 * Blackboard singleton. An Expand method locks input, blinks that skill's slider between its
 * current and next level every 0.15 s, and one second later calls UpgradeSkill. UpgradeSkill
 * either charges the price, raises and saves the level and refreshes sliders, unlock tier, user
 * level and video reward, or opens an exchange-money prompt for the missing coins. The
 * selectedButton and oldSelectedButton fields carry the expand/collapse state between ShowPrice,
 * TweenerFinished and CollapseSelectedButton, which resize each button's collider and show or hide
 * its Price and Coins labels. Server prices, language changes, gem purchases and watched reward
 * videos arrive through events subscribed in OnEnable and Start.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PlayerSkills : MonoBehaviour
{
	/// <summary>
	/// Scene references are assigned in the Inspector; each skill has a slider, an upgrade button,
	/// a Plus indicator and a Max indicator, and each button's parent must hold children named
	/// Price and Coins.
	/// </summary>
	public GameObject backButton;
	public GameObject playButton;
	public UISlider speedSlider;
	public GameObject speedButton;
	public GameObject speedPlus;
	public GameObject speedMax;
	public UISlider kickSlider;
	public GameObject kickButton;
	public GameObject kickPlus;
	public GameObject kickMax;
	public UISlider jumpSlider;
	public GameObject jumpButton;
	public GameObject jumpPlus;
	public GameObject jumpMax;
	public UISlider dashSlider;
	public GameObject dashButton;
	public GameObject dashPlus;
	public GameObject dashMax;
	public UISlider powerSlider;
	public GameObject powerButton;
	public GameObject powerPlus;
	public GameObject powerMax;
	public GameObject infoButton;
	public GameObject mister;
	public GameObject skillsPanel;
	public GameObject skillsLabel;
	public GameObject skillsMax;
	/// <summary>
	/// The button whose collapse is in progress; TweenerFinished reads it to tell a finished
	/// collapse from a finished expand, then clears it.
	/// </summary>
	private GameObject oldSelectedButton = null;
	/// <summary>
	/// The skill currently expanded or being upgraded. BlinkSliderStep, ResetSliderStep and
	/// ShowPrice act on whichever of the five buttons this equals, and a null value makes ShowPrice
	/// redraw every price.
	/// </summary>
	private GameObject selectedButton = null;
	/// <summary>
	/// Set by CollapseSelectedButton so that the next TweenerFinished skips its ShowPrice call
	/// once; TweenerFinished then resets it.
	/// </summary>
	private bool collapseAll = false;
	public GameObject playVideoButton;
	public UILabel playVideoReward;
	private int selectedInApp = -1;
	
	/// <summary>
	/// Backing field for canUpgradeSkills; write it through the property so the menu HUD lock stays
	/// in step.
	/// </summary>
	private bool _canUpgradeSkills = true;
	/// <summary>
	/// Becomes true in Start, so OnEnable only refreshes prices on later enables, or when
	/// Blackboard flags that prices need an update.
	/// </summary>
	private bool hasStarted = false;

	/// <summary>
	/// Turns a skill level into a slider value by multiplication; for example level 3 gives about
	/// 0.2 and level 6 about 0.4.
	/// </summary>
	private float sliderScalingFactor = 0.06666667f;
	/// <summary>
	/// Two-state toggle for the slider blink: Up means the next BlinkSliderStep shows the preview
	/// of the next level, Down means it returns to the real level.
	/// </summary>
	private enum Semaphore
	{
		Up,
		Down
	};
	
	/// <summary>
	/// Components and sibling labels cached in Awake, so the per-button methods below do not search
	/// the hierarchy on every call.
	/// </summary>
	private TweenScale speedButtonTweenScale;
	private BoxCollider speedButtonBoxCollider;
	private Transform speedButtonParentPrice;
	private Transform speedButtonParentCoins;
	
	private TweenScale kickButtonTweenScale;
	private BoxCollider kickButtonBoxCollider;
	private Transform kickButtonParentPrice;
	private Transform kickButtonParentCoins;
	
	private TweenScale jumpButtonTweenScale;
	private BoxCollider jumpButtonBoxCollider;
	private Transform jumpButtonParentPrice;
	private Transform jumpButtonParentCoins;
	
	private TweenScale dashButtonTweenScale;
	private BoxCollider dashButtonBoxCollider;
	private Transform dashButtonParentPrice;
	private Transform dashButtonParentCoins;
	
	private TweenScale powerButtonTweenScale;
	private BoxCollider powerButtonBoxCollider;
	private Transform powerButtonParentPrice;
	private Transform powerButtonParentCoins;
	
	/// <summary>
	/// Locks menu HUD input whenever upgrades are not allowed. The Expand methods set it false for
	/// the length of the upgrade animation, and AllowUpgradeSkills sets it true again half a second
	/// after UpgradeSkill starts.
	/// </summary>
	public bool canUpgradeSkills {
		get {
			return (_canUpgradeSkills);
	    } 
		set {
			_canUpgradeSkills = value;
			MenuManager.Instance.menuHudInstance.lockInput = !_canUpgradeSkills;
	    }
	}

	/// <summary>
	/// Transform.Find returns null when no child has that name, so a button whose parent lacks a
	/// Price or Coins child would make the later price methods throw NullReferenceException.
	/// </summary>
	void Awake ()
	{
		speedButtonTweenScale = speedButton.GetComponent<TweenScale>();
		speedButtonBoxCollider = speedButton.GetComponent<BoxCollider>();
		speedButtonParentPrice = speedButton.transform.parent.Find("Price");
		speedButtonParentCoins = speedButton.transform.parent.Find("Coins");
		
		kickButtonTweenScale = kickButton.GetComponent<TweenScale>();
		kickButtonBoxCollider = kickButton.GetComponent<BoxCollider>();
		kickButtonParentPrice = kickButton.transform.parent.Find("Price");
		kickButtonParentCoins = kickButton.transform.parent.Find("Coins");
		
		jumpButtonTweenScale = jumpButton.GetComponent<TweenScale>();
		jumpButtonBoxCollider = jumpButton.GetComponent<BoxCollider>();
		jumpButtonParentPrice = jumpButton.transform.parent.Find("Price");
		jumpButtonParentCoins = jumpButton.transform.parent.Find("Coins");
		
		dashButtonTweenScale = dashButton.GetComponent<TweenScale>();
		dashButtonBoxCollider = dashButton.GetComponent<BoxCollider>();
		dashButtonParentPrice = dashButton.transform.parent.Find("Price");
		dashButtonParentCoins = dashButton.transform.parent.Find("Coins");
		
		powerButtonTweenScale = powerButton.GetComponent<TweenScale>();
		powerButtonBoxCollider = powerButton.GetComponent<BoxCollider>();
		powerButtonParentPrice = powerButton.transform.parent.Find("Price");
		powerButtonParentCoins = powerButton.transform.parent.Find("Coins");
	}

	/// <summary>
	/// Subscribes to price, video-ad and gem events each time the panel is enabled; OnDisable
	/// removes the same handlers.
	/// </summary>
	void OnEnable ()
	{
		LoadServerData.Instance.onPricesReceived += RefreshInfo;
		SingletonVideoAdsManager.Instance.SingletonManagerStateChanged += VideoAdsStateChanged;
		SingletonInAppManager.Instance.OnGemsBought += OnGemsBought;

		// Skipped on the first enable before Start unless Blackboard asks for it, because Start
		// draws the prices itself.
		if (hasStarted || Blackboard.Instance.updatePricesNeeded)
			RefreshInfo ();
		
		// While the cup-unlock message is loaded the play button stays hidden and the check below
		// is skipped.
		if (MenuManager.Instance.unlockCupMessageLoaded) {
			playButton.SetActive(false);
			return;
		}
		
		if(!playButton.activeSelf) {
			playButton.SetActive (true);
		}
	}
	
	/// <summary>
	/// Order matters here: the play button is disabled for two seconds first, then sliders and
	/// button states are drawn from Blackboard levels, and finally the Plus sprites and prices are
	/// drawn, which rely on those levels.
	/// </summary>
	void Start() {
		canUpgradeSkills = true;
		hasStarted = true;
		
		EnablePlayButtonWithDelay ();
		
		UpdateSliders ();
		UpdateButtons ();
		MakeDelegateFromInApp ();

		MenuManager.Instance.OnLanguageChange += RefreshInfo;

		CheckNextUpgradingAvailability ();
		
		ShowPrice ();
	}

	/// <summary>
	/// Also drops the exchange-money handler that UpgradeSkill adds on a failed purchase. Each
	/// singleton is only touched when its IsInstanceValid reports true.
	/// </summary>
	void OnDisable ()
	{
		MessageExchangeMoney.ExchallengeSucefull -= HandleExchallengeSucefull;

		if (SingletonVideoAdsManager.IsInstanceValid)
			SingletonVideoAdsManager.Instance.SingletonManagerStateChanged -= VideoAdsStateChanged;

		if (LoadServerData.IsInstanceValid)
			LoadServerData.Instance.onPricesReceived -= RefreshInfo;

		if (SingletonInAppManager.IsInstanceValid)
			SingletonInAppManager.Instance.OnGemsBought -= OnGemsBought;
	}
	
	/// <summary>
	/// Lets other code add or remove the gem-purchase handler outside OnEnable and OnDisable;
	/// nothing happens when the in-app singleton is null.
	/// </summary>
	public void SuscribeGems ()
	{
		if(SingletonInAppManager.Instance != null)
			SingletonInAppManager.Instance.OnGemsBought += OnGemsBought;
	}
	
	public void UnsuscribeGems ()
	{
		if(SingletonInAppManager.Instance != null)
			SingletonInAppManager.Instance.OnGemsBought -= OnGemsBought;
	}
	
	public void ShowSkillsInfoMessage() {
		Message message = new Message();
		message.Type = Message.MessageType.SkillsInfo;
		
		SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		SoundManager.Instance.playSfx("FX_Menu_Button");
	}
	
	/// <summary>
	/// Expands the speed button: it scales it up over 0.3 s, widens its collider to 362 by 160
	/// centred at x 181, and then either shows the next level's price or, at max level, hides the
	/// labels, shrinks the button back and shows the Max indicator. It also leaves selectedButton
	/// pointing at the speed button. The four methods that follow do the same for kick, jump, dash
	/// and power.
	/// </summary>
	void ShowSpeedButtonPrice() {
		int price = 0;
		
		selectedButton = speedButton;
		speedButtonTweenScale.duration = 0.3f;
		speedButtonTweenScale.PlayForward();
		speedButtonBoxCollider.size = new Vector3(362f, 160f, 0f);
		speedButtonBoxCollider.center = new Vector3(181f, 0f, 0f);
		
		// Level equal to the price-list length means no further level exists, so the list is only
		// indexed below that bound.
		if(Blackboard.Instance.speedLevel < Blackboard.Instance.skillPricesList.Count) {
			price = Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"];
			
			if(Blackboard.Instance.coins < price) {
			}else{
				// Only an affordable price gets the upgrade sprite and the green label outline; an
				// unaffordable one keeps whatever sprite and color it had.
				selectedButton.GetComponent<UISprite>().spriteName = "Skill-Upgrade-Button";
				speedButtonParentPrice.GetComponent<UILabel>().effectColor = new Color(0, 0.48235294f, 0);
			}
			
			// "N0" adds group separators and no decimals using the menu's culture, so 12500
			// becomes "12,500" under en-US and "12.500" under es-ES.
			speedButtonParentPrice.gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		} else {
			speedButtonParentPrice.gameObject.SetActive(false);
			speedButtonParentCoins.gameObject.SetActive(false);
			
			speedButtonTweenScale.PlayReverse();
			speedMax.SetActive(true);
		}
	}
	
	void ShowKickButtonPrice() {
		int price = 0;
		
		selectedButton = kickButton;
		kickButtonTweenScale.duration = 0.3f;
		kickButtonTweenScale.PlayForward();
		kickButtonBoxCollider.size = new Vector3(362f, 160f, 0f);
		kickButtonBoxCollider.center = new Vector3(181f, 0f, 0f);
		
		if(Blackboard.Instance.kickLevel < Blackboard.Instance.skillPricesList.Count) {
			price = Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"];
			
			if(Blackboard.Instance.coins < price) {
			}else{
				selectedButton.GetComponent<UISprite>().spriteName = "Skill-Upgrade-Button";
				kickButtonParentPrice.GetComponent<UILabel>().effectColor = new Color(0, 0.48235294f, 0);
			}
			
			kickButtonParentPrice.gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		} else {
			kickButtonParentPrice.gameObject.SetActive(false);
			kickButtonParentCoins.gameObject.SetActive(false);

			kickButtonTweenScale.PlayReverse();
			kickMax.SetActive(true);
		}
	}
	
	void ShowJumpButtonPrice() {
		int price = 0;
		
		selectedButton = jumpButton;
		jumpButtonTweenScale.duration = 0.3f;
		jumpButtonTweenScale.PlayForward();
		jumpButtonBoxCollider.size = new Vector3(362f, 160f, 0f);
		jumpButtonBoxCollider.center = new Vector3(181f, 0f, 0f);
		
		if(Blackboard.Instance.jumpLevel < Blackboard.Instance.skillPricesList.Count) {
			price = Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"];
			
			if(Blackboard.Instance.coins < price) {
			}else{
				selectedButton.GetComponent<UISprite>().spriteName = "Skill-Upgrade-Button";
				jumpButtonParentPrice.GetComponent<UILabel>().effectColor = new Color(0, 0.48235294f, 0);
			}
			
			jumpButtonParentPrice.gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		} else  {
			jumpButtonParentPrice.gameObject.SetActive(false);
			jumpButtonParentCoins.gameObject.SetActive(false);

			jumpButtonTweenScale.PlayReverse();
			jumpMax.SetActive(true);
		}
	}
	
	void ShowDashButtonPrice() {
		int price = 0;
		
		selectedButton = dashButton;
		dashButtonTweenScale.duration = 0.3f;
		dashButtonTweenScale.PlayForward();
		dashButtonBoxCollider.size = new Vector3(362f, 160f, 0f);
		dashButtonBoxCollider.center = new Vector3(181f, 0f, 0f);
		
		if(Blackboard.Instance.dashLevel < Blackboard.Instance.skillPricesList.Count) {
			price = Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"];
			
			if(Blackboard.Instance.coins < price) {
			}else{
				selectedButton.GetComponent<UISprite>().spriteName = "Skill-Upgrade-Button";
				dashButtonParentPrice.GetComponent<UILabel>().effectColor = new Color(0, 0.48235294f, 0);
			}
			
			dashButtonParentPrice.gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		} else {
			dashButtonParentPrice.gameObject.SetActive(false);
			dashButtonParentCoins.gameObject.SetActive(false);
			
			dashButtonTweenScale.PlayReverse();
			dashMax.SetActive(true);
		}
	}
	
	void ShowPowerUpButtonPrice() {
		int price = 0;
		
		selectedButton = powerButton;
		powerButtonTweenScale.duration = 0.3f;
		powerButtonTweenScale.PlayForward();
		powerButtonBoxCollider.size = new Vector3(362f, 160f, 0f);
		powerButtonBoxCollider.center = new Vector3(181f, 0f, 0f);
		
		if(Blackboard.Instance.powerLevel < Blackboard.Instance.skillPricesList.Count ) {
			price = Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"];
			
			if(Blackboard.Instance.coins < price) {
			}else{
				selectedButton.GetComponent<UISprite>().spriteName = "Skill-Upgrade-Button";
				powerButtonParentPrice.GetComponent<UILabel>().effectColor = new Color(0, 0.48235294f, 0);
			}
					
			powerButtonParentPrice.gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		} else {
			powerButtonParentPrice.gameObject.SetActive(false);
			powerButtonParentCoins.gameObject.SetActive(false);
			
			powerButtonTweenScale.PlayReverse();
			powerMax.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each Show method points selectedButton at its own button, so it is cleared at the end;
	/// otherwise the last one, power, would stay selected and later ShowPrice calls would handle
	/// only that button.
	/// </summary>
	void ShowAllPrices() {
		ShowSpeedButtonPrice();
		ShowKickButtonPrice();
		ShowJumpButtonPrice();
		ShowDashButtonPrice();
		ShowPowerUpButtonPrice();
		selectedButton = null;
	}

	/// <summary>
	/// The enable is scheduled by method name through Invoke, so renaming EnablePlayButton breaks
	/// it without a compile error.
	/// </summary>
	public void EnablePlayButtonWithDelay() {
		DisablePlayButton ();
		Invoke ("EnablePlayButton", 2f);
	}

	private void EnablePlayButton() {
		playButton.GetComponent<BoxCollider>().enabled = true;
		playButton.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, true);
	}
	
	public void DisablePlayButton() {
		playButton.GetComponent<BoxCollider>().enabled = false;
		playButton.GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, false);
	}
	
	/// <summary>
	/// Handler for server price updates and language changes; it clears the update flag so OnEnable
	/// will not redraw again, then redraws with the current culture and prices.
	/// </summary>
	void RefreshInfo() {
		if (Blackboard.Instance.updatePricesNeeded) {
			Blackboard.Instance.updatePricesNeeded = false;
		}
		
		ShowPrice ();
	}
	
	void MakeDelegateFromInApp() {
	}
	
	/// <summary>
	/// A skill whose level has reached the price-list length gets a disabled button and a visible
	/// Max indicator; any lower level keeps its button enabled and the indicator hidden.
	/// </summary>
	void UpdateButtons() {
		speedButton.GetComponent<UIButton>().isEnabled = Blackboard.Instance.speedLevel >= Blackboard.Instance.skillPricesList.Count ? false : true;
		kickButton.GetComponent<UIButton> ().isEnabled = Blackboard.Instance.kickLevel >= Blackboard.Instance.skillPricesList.Count ? false : true;
		jumpButton.GetComponent<UIButton> ().isEnabled = Blackboard.Instance.jumpLevel >= Blackboard.Instance.skillPricesList.Count ? false : true;
		dashButton.GetComponent<UIButton> ().isEnabled = Blackboard.Instance.dashLevel >= Blackboard.Instance.skillPricesList.Count ? false : true;
		powerButton.GetComponent<UIButton> ().isEnabled = Blackboard.Instance.powerLevel >= Blackboard.Instance.skillPricesList.Count ? false : true;
		
		speedMax.SetActive (Blackboard.Instance.speedLevel >= Blackboard.Instance.skillPricesList.Count);
		kickMax.SetActive (Blackboard.Instance.kickLevel >= Blackboard.Instance.skillPricesList.Count);
		jumpMax.SetActive (Blackboard.Instance.jumpLevel >= Blackboard.Instance.skillPricesList.Count);
		dashMax.SetActive (Blackboard.Instance.dashLevel >= Blackboard.Instance.skillPricesList.Count);
		powerMax.SetActive (Blackboard.Instance.powerLevel >= Blackboard.Instance.skillPricesList.Count);
	}
	
	/// <summary>
	/// Advances the unlock tier only when every skill sits exactly on the current tier's threshold.
	/// For example, with unlockLevelsList [3, 6] and unlockLevel 0, all five skills at 3 move it to
	/// 1 and save it; four skills at 3 and one at 4 leave it unchanged.
	/// </summary>
	void UnlockSkills() {	
		if(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
			Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel] == Blackboard.Instance.speedLevel && 
			Blackboard.Instance.speedLevel == Blackboard.Instance.kickLevel && 
			Blackboard.Instance.kickLevel == Blackboard.Instance.jumpLevel && 
			Blackboard.Instance.jumpLevel == Blackboard.Instance.dashLevel &&
			Blackboard.Instance.dashLevel == Blackboard.Instance.powerLevel) {
			Blackboard.Instance.unlockLevel++;
			
			EncryptedPlayerPrefs.SetInt("Settings.Unlock.Level", Blackboard.Instance.unlockLevel);
		}
	}
	
	/// <summary>
	/// Raises userLevel by at most one per call, once the sum of the five skill levels reaches
	/// userLevelsList[userLevel]. For example, with thresholds [5, 10], userLevel 0 and levels
	/// summing to 5, userLevel becomes 1 and both analytics events receive "0", the level just
	/// left.
	/// </summary>
	void UpdateUserLevel() {		
		int totalSkills = Blackboard.Instance.speedLevel + Blackboard.Instance.kickLevel + 
			Blackboard.Instance.jumpLevel + Blackboard.Instance.dashLevel + 
			Blackboard.Instance.powerLevel;
		
		if(Blackboard.Instance.userLevel + 1 <= Blackboard.Instance.userLevelsList.Count &&
			totalSkills >= Blackboard.Instance.userLevelsList[Blackboard.Instance.userLevel]) {
			
			Blackboard.Instance.userLevel++;
			
			SingletonAnalyticsManager.Instance.DesignUnlockedCupDesign((Blackboard.Instance.userLevel - 1).ToString(), SingletonAnalyticsManager.UnlockMode.Play);
			SingletonAnalyticsManager.Instance.DesignUnlockedLeagueDesign((Blackboard.Instance.userLevel - 1).ToString(), SingletonAnalyticsManager.UnlockMode.Play);
		}
	}
	
	/// <summary>
	/// Redraws every slider from the stored levels and then all price labels, so it is the full
	/// refresh step after any level change.
	/// </summary>
	void UpdateSliders () {
		speedSlider.value = Blackboard.Instance.speedLevel * sliderScalingFactor;
		kickSlider.value = Blackboard.Instance.kickLevel * sliderScalingFactor;
		jumpSlider.value = Blackboard.Instance.jumpLevel * sliderScalingFactor;
		dashSlider.value = Blackboard.Instance.dashLevel * sliderScalingFactor;
		powerSlider.value = Blackboard.Instance.powerLevel * sliderScalingFactor;
		
		ShowAllPrices();
	}
	
	/// <summary>
	/// Parameterless wrappers so UpgradeSkill can be scheduled by name with Invoke from the Expand
	/// methods.
	/// </summary>
	void UpgradeSkillSpeed () {
		UpgradeSkill(speedButton);
	}
	
	void UpgradeSkillJump () {
		UpgradeSkill(jumpButton);
	}
	
	void UpgradeSkillKick () {
		UpgradeSkill(kickButton);
	}
	
	void UpgradeSkillDash () {
		UpgradeSkill(dashButton);
	}
	
	void UpgradeSkillPower () {
		UpgradeSkill(powerButton);
	}
	
	/// <summary>
	/// Scheduled by UpgradeSkill half a second after it starts; it releases the input lock set by
	/// the Expand methods.
	/// </summary>
	void AllowUpgradeSkills () {
		canUpgradeSkills = true;
	}
	
	private GameObject buttonPressed = null;

	/// <summary>
	/// Coins still missing for the last purchase that could not be paid, kept for the exchange and
	/// gem-purchase handlers; 0 when nothing is pending.
	/// </summary>
	int coinsNeeded = 0;
	
	/// <summary>
	/// Returns true only when a level was bought. It stops the slider blink, schedules the input
	/// unlock at 0.5 s and returns false for a skill already at max. If the coins cover the price
	/// it charges, logs, raises and saves the level; otherwise it asks to exchange currency for the
	/// shortfall. A successful purchase then runs the shared refresh chain at the end.
	/// </summary>
	public bool UpgradeSkill(GameObject button) {
		buttonPressed = button;
		CancelInvoke ("BlinkSliderStep");
		
		Invoke ("AllowUpgradeSkills", 0.5f);
		
		if((button == speedButton && Blackboard.Instance.speedLevel >= Blackboard.Instance.skillPricesList.Count) ||
			(button == kickButton && Blackboard.Instance.kickLevel >= Blackboard.Instance.skillPricesList.Count) ||
			(button == jumpButton && Blackboard.Instance.jumpLevel >= Blackboard.Instance.skillPricesList.Count) ||
			(button == dashButton && Blackboard.Instance.dashLevel >= Blackboard.Instance.skillPricesList.Count) ||
			(button == powerButton && Blackboard.Instance.powerLevel >= Blackboard.Instance.skillPricesList.Count))
			return false;

		if(button == speedButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"]) {
			
			// Checked before the increment, so the button is disabled when the level being bought
			// is the last one in the price list, for example level 9 in a list of 10.
			speedButton.GetComponent<UIButton>().isEnabled = 
				Blackboard.Instance.speedLevel >= Blackboard.Instance.skillPricesList.Count - 1 ?
				false : true;
			
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, false, 
				                                                     Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"]);
			
			// Price and label are read before the increment, so buying level 3 to 4 logs the
			// level-3 price as "Speed03"; the "00" format pads the level to two digits.
			SingletonAnalyticsManager.Instance.ResourceUpgradeSkill(SingletonAnalyticsManager.resourceCurrency.mainCurrency, Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"], "Speed"+Blackboard.Instance.speedLevel.ToString("00"));

			Blackboard.Instance.speedLevel++;
			SingletonMessagesCenter.Instance.matchlostAcumulated = 0;
			
			// Persisted under a per-skill key after the in-memory Blackboard value, so both match
			// after each purchase.
			EncryptedPlayerPrefs.SetInt("Player.Speed", Blackboard.Instance.speedLevel);

			SoundManager.Instance.playSfx("FX_Menu_Gems");
			SendUnlockedTickToAnalytics();
			
		}else if(button == kickButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"]) {
			
			kickButton.GetComponent<UIButton>().isEnabled = 
				Blackboard.Instance.kickLevel >= Blackboard.Instance.skillPricesList.Count - 1 ?
				false : true;
			
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, false,
				                                                     Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"]);
			
			SingletonAnalyticsManager.Instance.ResourceUpgradeSkill(SingletonAnalyticsManager.resourceCurrency.mainCurrency, Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"], "Kick"+Blackboard.Instance.kickLevel.ToString("00"));

			Blackboard.Instance.kickLevel++;
			SingletonMessagesCenter.Instance.matchlostAcumulated = 0;
			
			EncryptedPlayerPrefs.SetInt("Player.Kick", Blackboard.Instance.kickLevel);

			SoundManager.Instance.playSfx("FX_Menu_Gems");
			SendUnlockedTickToAnalytics();
			
		}else if(button == jumpButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"]) {
			
			jumpButton.GetComponent<UIButton>().isEnabled = 
				Blackboard.Instance.jumpLevel >= Blackboard.Instance.skillPricesList.Count - 1 ?
				false : true;
			
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, false,
				                                                     Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"]);
			
			SingletonAnalyticsManager.Instance.ResourceUpgradeSkill(SingletonAnalyticsManager.resourceCurrency.mainCurrency, Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"], "Jump"+Blackboard.Instance.jumpLevel.ToString("00"));

			Blackboard.Instance.jumpLevel++;
			SingletonMessagesCenter.Instance.matchlostAcumulated = 0;
			
			EncryptedPlayerPrefs.SetInt("Player.Jump", Blackboard.Instance.jumpLevel);

			SoundManager.Instance.playSfx("FX_Menu_Gems");
			SendUnlockedTickToAnalytics();
			
		}else if(button == dashButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"]) {
			
			dashButton.GetComponent<UIButton>().isEnabled = 
				Blackboard.Instance.dashLevel >= Blackboard.Instance.skillPricesList.Count - 1 ?
				false : true;
			
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, false,
				                                                     Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"]);
			
			SingletonAnalyticsManager.Instance.ResourceUpgradeSkill(SingletonAnalyticsManager.resourceCurrency.mainCurrency, Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"], "Dash"+Blackboard.Instance.dashLevel.ToString("00"));

			Blackboard.Instance.dashLevel++;
			SingletonMessagesCenter.Instance.matchlostAcumulated = 0;
			
			EncryptedPlayerPrefs.SetInt("Player.Dash", Blackboard.Instance.dashLevel);

			SoundManager.Instance.playSfx("FX_Menu_Gems");
			SendUnlockedTickToAnalytics();
			
		}else if(button == powerButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"]) {
			
			powerButton.GetComponent<UIButton>().isEnabled = 
				Blackboard.Instance.powerLevel >= Blackboard.Instance.skillPricesList.Count - 1 ?
					false : true;
			
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(true, false,
				                                                     Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"]);
			
			SingletonAnalyticsManager.Instance.ResourceUpgradeSkill(SingletonAnalyticsManager.resourceCurrency.mainCurrency, Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"], "PowerUp"+Blackboard.Instance.powerLevel.ToString("00"));

			Blackboard.Instance.powerLevel++;
			SingletonMessagesCenter.Instance.matchlostAcumulated = 0;
			
			EncryptedPlayerPrefs.SetInt("Player.Power", Blackboard.Instance.powerLevel);

			SoundManager.Instance.playSfx("FX_Menu_Gems");
			SendUnlockedTickToAnalytics();
			
		} else {
			int price = 0;
			if(button == speedButton) {
				price = Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"];
			} else if (button == kickButton) {
				price = Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"];
			} else if (button == jumpButton) {
				price = Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"];
			} else if (button == dashButton) {
				price = Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"];
			} else if (button == powerButton) {
				price = Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"];
			}
			// Shortfall shown in the exchange prompt: a price of 1200 with 900 coins gives 300.
			coinsNeeded = price - Blackboard.Instance.coins;
			
			Message message;
			message = new Message();
			message.Type = Message.MessageType.ExchangeMoney;
			message.param1 = coinsNeeded.ToString();
			SingletonMessagesCenter.Instance.EnqueueAndShowNowWithDelay(message, 0.05f);
			// Subscribed on each failed attempt; HandleExchallengeSucefull removes itself after
			// the first event, and OnDisable removes it too.
			MessageExchangeMoney.ExchallengeSucefull += HandleExchallengeSucefull;
			return false;
		}
		
		// Runs after the level change: UnlockSkills needs the new levels, UpdateSliders redraws
		// sliders and prices, UpdateUserLevel compares the new skill total, and the video reward
		// is recomputed from the new levels.
		Blackboard.Instance.ConvertSkillLevels();
		
		UnlockSkills();
		UpdateSliders();
		UpdateUserLevel();
		
		MenuManager.Instance.UpdatePlayerInformation();
		
		ShowRewardForVideo ();
		
		return true;
	}

	/// <summary>
	/// Runs once after a successful exchange: it unsubscribes itself and clears the pending
	/// shortfall, so a later gem purchase will not add those coins again.
	/// </summary>
	private void HandleExchallengeSucefull ()
	{
		MessageExchangeMoney.ExchallengeSucefull -= HandleExchallengeSucefull;
		coinsNeeded = 0;
	}
	
	void SendUnlockedTickToAnalytics() {
		int totalSkills = Blackboard.Instance.speedLevel + Blackboard.Instance.kickLevel + 
			Blackboard.Instance.jumpLevel + Blackboard.Instance.dashLevel + 
				Blackboard.Instance.powerLevel;
	}
	
	/// <summary>
	/// With a selected skill, it returns at max level. When the skill is affordable and still below
	/// the current unlock threshold, it whitens the price label and stops the blink. In every case
	/// that gets this far it replays the expand tween. With nothing selected it redraws all five
	/// prices instead.
	/// </summary>
	void ShowPrice () {
		if(selectedButton != null) {
			if((selectedButton == speedButton && Blackboard.Instance.speedLevel >= Blackboard.Instance.skillPricesList.Count) ||
				(selectedButton == kickButton && Blackboard.Instance.kickLevel >= Blackboard.Instance.skillPricesList.Count) ||
				(selectedButton == jumpButton && Blackboard.Instance.jumpLevel >= Blackboard.Instance.skillPricesList.Count) ||
				(selectedButton == dashButton && Blackboard.Instance.dashLevel >= Blackboard.Instance.skillPricesList.Count) ||
				(selectedButton == powerButton && Blackboard.Instance.powerLevel >= Blackboard.Instance.skillPricesList.Count))
				return;
			else if((selectedButton == speedButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"]) || 
					(selectedButton == kickButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"]) ||
					(selectedButton == jumpButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"]) ||
					(selectedButton == dashButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"]) ||
					(selectedButton == powerButton && Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"])) {
				
				// unlockLevelsList is indexed by unlockLevel here without a bound check, so this
				// branch needs unlockLevel to be inside that list.
				if((selectedButton == speedButton && Blackboard.Instance.speedLevel < Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel]) ||
					(selectedButton == kickButton && Blackboard.Instance.kickLevel < Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel]) ||
					(selectedButton == jumpButton && Blackboard.Instance.jumpLevel < Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel]) ||
					(selectedButton == dashButton && Blackboard.Instance.dashLevel < Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel]) ||
					(selectedButton == powerButton && Blackboard.Instance.powerLevel < Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
				
					selectedButton.transform.parent.Find("Price").GetComponent<UILabel>().color = Color.white;
					CancelInvoke ("BlinkSliderStep");
					
				} else {

				}
			} else {
			}
			
			selectedButton.GetComponent<TweenScale>().duration = 0.3f;
			selectedButton.GetComponent<TweenScale>().PlayForward();
		}
		else
			ShowAllPrices();
	}
	
	/// <summary>
	/// Undoes an expand for oldSelectedButton: it hides its labels, shrinks it back, stops the
	/// blink and fades its sibling Plus, if any, to full alpha over 0.15 s. The slider reset acts
	/// on selectedButton, not on oldSelectedButton.
	/// </summary>
	void HidePrice () {
		if(oldSelectedButton != null) {
			oldSelectedButton.transform.parent.Find("Coins").gameObject.SetActive(false);
			oldSelectedButton.transform.parent.Find("Price").gameObject.SetActive(false);
			
			oldSelectedButton.GetComponent<TweenScale>().PlayReverse();
			
			CancelInvoke ("BlinkSliderStep");
			
			if(oldSelectedButton != null) {
				if(oldSelectedButton.transform.parent.Find("Plus") != null) {
					TweenAlpha.Begin(oldSelectedButton.transform.parent.Find("Plus").gameObject, 0.15f, 1f);
					ResetSliderStep();
				}
			}
		}
	}
	
	/// <summary>
	/// Does one of two things. If a collapse is pending, it restores the large collider and clears
	/// oldSelectedButton, then calls ShowPrice unless collapseAll asked it to skip once. Otherwise
	/// it fits the collider of the expanded selectedButton and fills in and shows its Price and
	/// Coins labels.
	/// </summary>
	public void TweenerFinished() {
		if(oldSelectedButton != null) {	
			// Ten times the expanded size, matching the 0.1 local scale that
			// CollapseSelectedButton applies, so 3620 at scale 0.1 covers the same 362 units as
			// the expanded collider.
			oldSelectedButton.GetComponent<BoxCollider>().size = new Vector3(3620f, 1600f, 0f);
			oldSelectedButton.GetComponent<BoxCollider>().center = new Vector3(1810f, 0f, 0f);
			
			oldSelectedButton = null;

			if (!collapseAll)
				ShowPrice();
			else 
				collapseAll = false;
		} else if (selectedButton != null) {
			selectedButton.GetComponent<BoxCollider>().size = new Vector3(362f, 160f, 0f);
			selectedButton.GetComponent<BoxCollider>().center = new Vector3(181f, 0f, 0f);
			
			int price = 0;
			
			// Labels are filled only below max level; at max the Price and Coins children stay as
			// the Show methods left them.
			if(selectedButton == speedButton) {
				if(Blackboard.Instance.speedLevel < Blackboard.Instance.skillPricesList.Count) {
					price = Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"];
					selectedButton.transform.parent.Find("Price").gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
					
					selectedButton.transform.parent.Find("Price").gameObject.SetActive(true);
					selectedButton.transform.parent.Find("Coins").gameObject.SetActive(true);
				}
			}else if(selectedButton == kickButton) {
				if(Blackboard.Instance.kickLevel < Blackboard.Instance.skillPricesList.Count) {
					price = Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"];
					selectedButton.transform.parent.Find("Price").gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
					
					selectedButton.transform.parent.Find("Price").gameObject.SetActive(true);
					selectedButton.transform.parent.Find("Coins").gameObject.SetActive(true);
				}
			}else if(selectedButton == jumpButton) {
				if(Blackboard.Instance.jumpLevel < Blackboard.Instance.skillPricesList.Count) {
					price = Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"];
					selectedButton.transform.parent.Find("Price").gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
					
					selectedButton.transform.parent.Find("Price").gameObject.SetActive(true);
					selectedButton.transform.parent.Find("Coins").gameObject.SetActive(true);
				}
			}else if(selectedButton == dashButton) {
				if(Blackboard.Instance.dashLevel < Blackboard.Instance.skillPricesList.Count) {
					price = Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"];
					selectedButton.transform.parent.Find("Price").gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
					
					selectedButton.transform.parent.Find("Price").gameObject.SetActive(true);
					selectedButton.transform.parent.Find("Coins").gameObject.SetActive(true);
				}
			}else if(selectedButton == powerButton) {
				if(Blackboard.Instance.powerLevel < Blackboard.Instance.skillPricesList.Count) {
					price = Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"];
					selectedButton.transform.parent.Find("Price").gameObject.GetComponent<UILabel>().text = price.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
					
					selectedButton.transform.parent.Find("Price").gameObject.SetActive(true);
					selectedButton.transform.parent.Find("Coins").gameObject.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Current phase of the blink; ResetSliderStep sets it to Up so the next blink starts with the
	/// next-level preview.
	/// </summary>
	private Semaphore sliderSemaphore;
	
	/// <summary>
	/// Puts the selected skill's slider back on its real level and restarts the blink phase; with
	/// nothing selected only the phase changes.
	/// </summary>
	void ResetSliderStep() {
		if(selectedButton == speedButton) {
			speedSlider.value = Blackboard.Instance.speedLevel * sliderScalingFactor;
		} else if(selectedButton == kickButton) {
			kickSlider.value = Blackboard.Instance.kickLevel * sliderScalingFactor;
		} else if(selectedButton == jumpButton) {
			jumpSlider.value = Blackboard.Instance.jumpLevel * sliderScalingFactor;
		} else if(selectedButton == dashButton) {
			dashSlider.value = Blackboard.Instance.dashLevel * sliderScalingFactor;
		} else if(selectedButton == powerButton) {
			powerSlider.value = Blackboard.Instance.powerLevel * sliderScalingFactor;
		}
		
		sliderSemaphore = Semaphore.Up;
	}
	
	/// <summary>
	/// Called every 0.15 s by the InvokeRepeating in the Expand methods until UpgradeSkill,
	/// ShowPrice or HidePrice cancels it. With speedLevel 4 the speed slider alternates between
	/// about 0.333 (next level) and about 0.267 (current level).
	/// </summary>
	void BlinkSliderStep() {
		if(sliderSemaphore == Semaphore.Up) {
			if(selectedButton == speedButton) {
				speedSlider.value = (Blackboard.Instance.speedLevel + 1) * sliderScalingFactor;
			} else if(selectedButton == kickButton) {
				kickSlider.value = (Blackboard.Instance.kickLevel + 1) * sliderScalingFactor;
			} else if(selectedButton == jumpButton) {
				jumpSlider.value = (Blackboard.Instance.jumpLevel + 1) * sliderScalingFactor;
			} else if(selectedButton == dashButton) {
				dashSlider.value = (Blackboard.Instance.dashLevel + 1) * sliderScalingFactor;
			} else if(selectedButton == powerButton) {
				powerSlider.value = (Blackboard.Instance.powerLevel + 1) * sliderScalingFactor;
			}
			
			sliderSemaphore = Semaphore.Down;
		} else if(sliderSemaphore == Semaphore.Down) {
			if(selectedButton == speedButton) {
				speedSlider.value = Blackboard.Instance.speedLevel * sliderScalingFactor;
			} else if(selectedButton == kickButton) {
				kickSlider.value = Blackboard.Instance.kickLevel * sliderScalingFactor;
			} else if(selectedButton == jumpButton) {
				jumpSlider.value = Blackboard.Instance.jumpLevel * sliderScalingFactor;
			} else if(selectedButton == dashButton) {
				dashSlider.value = Blackboard.Instance.dashLevel * sliderScalingFactor;
			} else if(selectedButton == powerButton) {
				powerSlider.value = Blackboard.Instance.powerLevel * sliderScalingFactor;
			}
			
			sliderSemaphore = Semaphore.Up;
		}
	}
	
	/// <summary>
	/// Grays a skill's Plus sprite once no unlock tiers remain or the skill has reached the current
	/// tier's threshold. For example, with threshold 6, kick at 6 turns gray and kick at 5 keeps
	/// the normal sprite. It ends by refreshing the video reward label.
	/// </summary>
	void CheckNextUpgradingAvailability () {
		if(Blackboard.Instance.unlockLevel >= Blackboard.Instance.unlockLevelsList.Count ||
			(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
				Blackboard.Instance.speedLevel >= Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
			speedPlus.GetComponent<UISprite>().spriteName = "Plus-Button-Gray";
		} else
			speedPlus.GetComponent<UISprite>().spriteName = "Plus-Button";

		
		
		if(Blackboard.Instance.unlockLevel >= Blackboard.Instance.unlockLevelsList.Count ||
			(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
				Blackboard.Instance.kickLevel >= Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
			kickPlus.GetComponent<UISprite>().spriteName = "Plus-Button-Gray";
		} else
			kickPlus.GetComponent<UISprite>().spriteName = "Plus-Button";

		
		if(Blackboard.Instance.unlockLevel >= Blackboard.Instance.unlockLevelsList.Count ||
			(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
				Blackboard.Instance.jumpLevel >= Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
			jumpPlus.GetComponent<UISprite>().spriteName = "Plus-Button-Gray";
		} else {
			jumpPlus.GetComponent<UISprite>().spriteName = "Plus-Button";
		}
		
		
		if(Blackboard.Instance.unlockLevel >= Blackboard.Instance.unlockLevelsList.Count ||
			(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
				Blackboard.Instance.dashLevel >= Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
			dashPlus.GetComponent<UISprite>().spriteName = "Plus-Button-Gray";
		} else
			dashPlus.GetComponent<UISprite>().spriteName = "Plus-Button";
		
		
		if(Blackboard.Instance.unlockLevel >= Blackboard.Instance.unlockLevelsList.Count ||
			(Blackboard.Instance.unlockLevel < Blackboard.Instance.unlockLevelsList.Count &&
				Blackboard.Instance.powerLevel >= Blackboard.Instance.unlockLevelsList[Blackboard.Instance.unlockLevel])) {
			powerPlus.GetComponent<UISprite>().spriteName = "Plus-Button-Gray";
		} else
			powerPlus.GetComponent<UISprite>().spriteName = "Plus-Button";
		
		ShowRewardForVideo ();
	}
	
	/// <summary>
	/// Refused while a purchase or video request runs, or while upgrades are locked. The
	/// confirmation message appears only if the coins cover the price, but selection, input lock,
	/// blink and the one-second delayed upgrade start either way. The price lookup requires
	/// speedLevel to be below the price-list length. The four methods that follow do the same for
	/// kick, jump, dash and power.
	/// </summary>
	public void ExpandSpeedButton() {
		if(SingletonInAppManager.Instance.Purchasing == true) return;
		if(!canUpgradeSkills) return;
		
		if(SingletonVideoAdsManager.Instance.requestInProgress == true) return;
		
		SoundManager.Instance.playSfx("FX_Menu_Button");
		
		if(Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.speedLevel]["speed"]) {
			Message message = new Message();
			message.Type = Message.MessageType.UpgradingSkills;
			message.param1 = "SPEED";
			SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		}
		
		selectedButton = speedButton;
		canUpgradeSkills = false;
		
		// The 1 s delay lets the blink run several 0.15 s cycles before UpgradeSkill cancels it.
		InvokeRepeating("BlinkSliderStep", 0.15f, 0.15f);
		Invoke("UpgradeSkillSpeed", 1f);
	}
	
	public void ExpandKickButton() {
		if(SingletonInAppManager.Instance.Purchasing == true) return;
		if(!canUpgradeSkills) return;
		if(SingletonVideoAdsManager.Instance.requestInProgress == true) return;
		
		SoundManager.Instance.playSfx("FX_Menu_Button");
		
		if(Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.kickLevel]["kick"]) {	
			Message message = new Message();
			message.Type = Message.MessageType.UpgradingSkills;
			message.param1 = "KICK";
			SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		}
		selectedButton = kickButton;
		canUpgradeSkills = false;
		
		InvokeRepeating("BlinkSliderStep", 0.15f, 0.15f);
		Invoke("UpgradeSkillKick", 1f);
	}
	
	public void ExpandJumpButton() {
		if(SingletonInAppManager.Instance.Purchasing == true) return;
		if(!canUpgradeSkills) return;
		if(SingletonVideoAdsManager.Instance.requestInProgress == true) return;
		
		SoundManager.Instance.playSfx("FX_Menu_Button");
		
		if(Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.jumpLevel]["jump"]) {
			Message message = new Message();
			
			message.Type = Message.MessageType.UpgradingSkills;
			message.param1 = "JUMP";

			SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		}
		
		selectedButton = jumpButton;
		canUpgradeSkills = false;
		
		InvokeRepeating("BlinkSliderStep", 0.15f, 0.15f);
		Invoke("UpgradeSkillJump", 1f);
	}
	
	public void ExpandDashButton() {
		if(SingletonInAppManager.Instance.Purchasing == true) return;
		if(!canUpgradeSkills) return;
		if(SingletonVideoAdsManager.Instance.requestInProgress == true) return;
		
		SoundManager.Instance.playSfx("FX_Menu_Button");
		
		if(Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.dashLevel]["dash"]) {
			Message message = new Message();
			message.Type = Message.MessageType.UpgradingSkills;
			message.param1 = "DASH";

			SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		}
		
		selectedButton = dashButton;
		canUpgradeSkills = false;
		
		InvokeRepeating("BlinkSliderStep", 0.15f, 0.15f);
		Invoke("UpgradeSkillDash", 1f);
	}
	
	public void ExpandPowerButton() {
		if(SingletonInAppManager.Instance.Purchasing == true) return;
		if(!canUpgradeSkills) return;
		if(SingletonVideoAdsManager.Instance.requestInProgress == true) return;
		
		SoundManager.Instance.playSfx("FX_Menu_Button");
		
		if(Blackboard.Instance.coins >= Blackboard.Instance.skillPricesList[Blackboard.Instance.powerLevel]["power"]) {
			Message message = new Message();
			message.Type = Message.MessageType.UpgradingSkills;
			message.param1 = "POWER";
			SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		}
		
		selectedButton = powerButton;
		canUpgradeSkills = false;
		
		InvokeRepeating("BlinkSliderStep", 0.15f, 0.15f);
		Invoke("UpgradeSkillPower", 1f);
	}
	
	/// <summary>
	/// Collapses the expanded skill at once: it hides its labels, enlarges its collider and sets
	/// its scale to 0.1 directly instead of tweening. collapseAll is set so the following
	/// TweenerFinished does not re-expand anything.
	/// </summary>
	public void CollapseSelectedButton() {
		if(!canUpgradeSkills) return;
		
		collapseAll = true;
		oldSelectedButton = selectedButton;
		if(oldSelectedButton != null) {
			oldSelectedButton.transform.parent.Find("Coins").gameObject.SetActive(false);
			oldSelectedButton.transform.parent.Find("Price").gameObject.SetActive(false);
			
			oldSelectedButton.GetComponent<BoxCollider>().size = new Vector3(3620f, 1600f, 0f);
			oldSelectedButton.GetComponent<BoxCollider>().center = new Vector3(1810f, 0f, 0f);

			oldSelectedButton.transform.localScale = new Vector3(0.1f, 0.1f, 0f);
			
			selectedButton = null;
		}
		
		// Shows the skills hint once: the flag is saved before the message is queued, so it is not
		// shown again. The queued message appears through showQueuedMessageDelayed half a second
		// later, together with any other queued messages.
		if(EncryptedPlayerPrefs.GetInt("showSkillsFirstTime", 0) == 0 && playButton.activeSelf) {
			EncryptedPlayerPrefs.SetInt("showSkillsFirstTime", 1);
			EncryptedPlayerPrefs.Save();
			
			Message message = new Message();
			message.Type = Message.MessageType.ImproveYourSkills;
			message.param1 = "firstTime";
			
			SingletonMessagesCenter.Instance.EnqueueMessageToShowItLater(message);
		}

		Invoke ("showQueuedMessageDelayed", 0.5f);
		BlockVideoButton ();
		ShowRewardForVideo ();
	}

	void showQueuedMessageDelayed() {
		SingletonMessagesCenter.Instance.ShowQueueMessages();
	}

	#region Gems and videos
	
	/// <summary>
	/// Closes the open message. If the gems now cover the pending shortfall at 200 coins per gem
	/// (integer division, so 450 coins needs 2), it credits coinsNeeded and hands that gem count to
	/// AddOrSubstractCoinsAnimatingTheLabel. It then always thanks the player with the purchased
	/// unit count.
	/// </summary>
	void OnGemsBought(IAPCurrency iapInfo) {
		SingletonMessagesCenter.Instance.CloseCurrentMessage();
		
		if(Blackboard.Instance.gems >= coinsNeeded / 200) {
			Blackboard.Instance.coins += coinsNeeded;
			Blackboard.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, false, coinsNeeded / 200);
			coinsNeeded = 0;
			SingletonMessagesCenter.Instance.CloseCurrentMessage();
		} else {
			SingletonMessagesCenter.Instance.CloseCurrentMessage();
		}
		
		int gemsWeGot = iapInfo.TotalUnits;
		EarnedCoinsPlayingSound ();
		
		Message message = new Message();
		// The localized text holds an "XX" placeholder that is replaced with the number of units
		// bought.
		message.param1 = Localization.Get ("THANKS_GEMS").Replace("XX", gemsWeGot.ToString());
		message.param2 = "Purchasing";
		message.Type = Message.MessageType.Information;
		
		SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
	}

	private void EarnedCoinsPlayingSound() {
		SoundManager.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation();
	}
	
	/// <summary>
	/// The button sound plays before the lock check, so a locked press still clicks but requests
	/// nothing. Analytics is logged when the video is requested, not when it is watched.
	/// </summary>
	public void PlaySkillVideo() {
		SoundManager.Instance.playSfx("FX_Menu_Button");

		if(!canUpgradeSkills) return;
		
		SingletonVideoAdsManager.Instance.RequestVideo(VideoRequestZone.Skills);
		
		SingletonAnalyticsManager.Instance.DesignAdVideoWatched("Skills");
	}
	
	/// <summary>
	/// Ignores events from other video zones and, within the Skills zone, every state except
	/// Watched.
	/// </summary>
	void VideoAdsStateChanged(SingletonVideoAdsState state, VideoRequestZone requestZone) {
		if(requestZone != VideoRequestZone.Skills)
			return;
		
		switch(state) {
		case SingletonVideoAdsState.Watched:			
			ShowVideoRewardMessage();
			break;
		}
	}
	
	/// <summary>
	/// param2 is the reward text that ShowRewardForVideo last wrote. In test mode B the continue
	/// option is blocked once the user can no longer watch skill videos, and the video button is
	/// updated to match.
	/// </summary>
	void ShowVideoRewardMessage() {
		Message message = new Message();
		message.Type = Message.MessageType.VideoReward;
		message.param1 = Localization.Get("THANKSWATCHED");
		message.param2 = playVideoReward.text;
		message.coinsInsteadOfGems = true;
		message.videoInShop = false;
		if (SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.B)
			message.blockContinue = !SingletonVideoAdsManager.Instance.IsAvailableByUserInSkills();
		else
			message.blockContinue = false;
		
		SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
		
		if (SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.A)
		{
			// Nothing happens when video ends - user can close message
		}
		else if (SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.B)
		{
			BlockVideoButton ();
		}

		ShowRewardForVideo ();
	}

	/// <summary>
	/// Mode A reads awardsFriendlyList[userLevel - 1], which needs userLevel of at least 1. Mode B
	/// takes the average skill level, rounded down, as an index into the price list, clamped to its
	/// last entry, and divides that level's speed price by 2, by 4 above index 5, or by 8 above
	/// index 11. For example, levels 3, 3, 4, 4, 5 give index 3 and half of that price, and index 7
	/// with a price of 1000 gives 250.
	/// </summary>
	void ShowRewardForVideo () {
		if(SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.A) {

			int coins = 0;

			coins = Mathf.FloorToInt(Blackboard.Instance.awardsFriendlyList[Blackboard.Instance.userLevel - 1]);
			
			playVideoReward.text = coins.ToString();

		}else if(SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.B) {
			// Need the next level to calc next upgrade --> (speedLevel + kickLevel + jumpLevel + dashLevel + powerLevel) / 5
			int nextPos = Mathf.FloorToInt((Blackboard.Instance.speedLevel + Blackboard.Instance.kickLevel + Blackboard.Instance.jumpLevel + Blackboard.Instance.dashLevel + Blackboard.Instance.powerLevel) / 5f);

			// The average reaches the list length only when all five skills are maxed, and then
			// the last entry is used.
			if(nextPos == Blackboard.Instance.skillPricesList.Count)
				nextPos--;

			int coins = Mathf.FloorToInt(Blackboard.Instance.skillPricesList[nextPos]["speed"] / 2f);

			if(nextPos > 11)
				coins = Mathf.FloorToInt(Blackboard.Instance.skillPricesList[nextPos]["speed"] / 8f);
			else if(nextPos > 5)
				coins = Mathf.FloorToInt(Blackboard.Instance.skillPricesList[nextPos]["speed"] / 4f);
			
			playVideoReward.text = coins.ToString();
		}
	}

	/// <summary>
	/// Only test mode B changes the button: its collider follows the skill-video availability
	/// reported by the ads manager, and its color is refreshed to match.
	/// </summary>
	void BlockVideoButton () {
		if(SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.A) {
			
		}else if(SingletonAnalyticsManager.Instance.testMode == SingletonAnalyticsManager.TestABMode.B) {
			bool enabled = SingletonVideoAdsManager.Instance.IsAvailableByUserInSkills ();
			
			playVideoButton.GetComponent<BoxCollider>().enabled = enabled;
			playVideoButton.GetComponent<UIButton>().UpdateColor (true);
		}
	}
	#endregion
}
