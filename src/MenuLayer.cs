/*
 * Drives the main menu screen. Awake finds the mode buttons under menuButtons by child name. Start
 * hides or prices the no-ads button from the purchase state, starts a looping logo bob, may show a
 * one-time advertisement popup, and subscribes to purchase and language-change events. Any
 * purchase re-runs the no-ads rules so the button updates while the menu is open. EntryMenu
 * repeats the popup check one second later, and the tween callbacks start or stop the menu ball
 * and player.
 */
using UnityEngine;

public class MenuLayer : MonoBehaviour
{
	private const float highCondensedWidth = 2048f;
	private const float mediumCondensedWidth = 2304f;
	private const float lowCondensedWidth = 2726f;

	public GameObject menuLogo;
	public GameObject menuButtons;
	public GameObject noAdsButton;
	public GameObject reportFeedbackButton;

	public PlayerControllerMenu menuPlayer;
	public BallControllerMenu menuBall;

	GameObject friendlyGO;
	GameObject leagueGO;
	GameObject survivalGO;
	GameObject tournamentGO;
	GameObject editorGO;

	bool noAdsButtonPressed;

	private void Awake()
	{
		// FindChild needs these exact child names: if one is renamed, FindChild returns null and
		// reading .gameObject throws here.
		friendlyGO = menuButtons.transform.FindChild("Friendly Button").gameObject;
		leagueGO = menuButtons.transform.FindChild("League Button").gameObject;
		survivalGO = menuButtons.transform.FindChild("Survival Button").gameObject;
		tournamentGO = menuButtons.transform.FindChild("Tournament Button").gameObject;
		editorGO = menuButtons.transform.FindChild("Editor Button").gameObject;
	}

	// Use this for initialization
	void Start()
	{
		if (Singleton<SingletonInAppManager>.Instance.IsNoAdsBought())
		{
			noAdsButton.SetActive(false);
		}

		Singleton<SingletonInAppManager>.Instance.OnAnyItemBought += OnAnyItemBougth;
		AnimationLogoObject();
		ApplyRulesToNoAdsButtonPurchase();
		ManageBRIBERIXAdvertisementPopup();
		ManageReportFeedbackButton();

		MenuManager.Instance.OnLanguageChange += RefreshSurvivalRecord;
	}

	private void ManageBRIBERIXAdvertisementPopup()
	{
		// The popup check is skipped when the menu stack holds more than two entries.
		if (MenuManager.Instance.menuHudInstance.menuStack.Count > 2)
			return;
		
		// The popup shows only when the server version is newer than the stored one (0 if unset)
		// and the saved state is ReadyToShow. A missing state key defaults to Shown, so it doesn't
		// show. Example: server 3, stored 2, state ReadyToShow shows it once, then 3 is stored.
		if (LoadServerData.Instance.serverDataSave.BRIBERIXAdvertisementVersion > EncryptedPlayerPrefs.GetInt("LFPADVERTISEMENTVERSION", 0) && EncryptedPlayerPrefs.GetString(Singleton<Blackboard>.Instance.BRIBERIXAdvertisementStateKey, Blackboard.BRIBERIXAdvertisementStates.Shown.ToString()) == Blackboard.BRIBERIXAdvertisementStates.ReadyToShow.ToString())
		{
			Message briberixAdvertisementMessage = new Message();
			briberixAdvertisementMessage.Type = Message.MessageType.YesOrNo;
			briberixAdvertisementMessage.param1 = Localization.Get("LFPADVERTISEMENT");
			briberixAdvertisementMessage.param3 = LoadServerData.Instance.serverDataSave.BRIBERIXAdvertisementAndroid;

            Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(briberixAdvertisementMessage);

			// Saving the version and marking the state Shown right after queuing the message keeps
			// the popup to once per server version.
			EncryptedPlayerPrefs.SetInt("LFPADVERTISEMENTVERSION", LoadServerData.Instance.serverDataSave.BRIBERIXAdvertisementVersion);
			Singleton<Blackboard>.Instance.BRIBERIXAdvertisementState = Blackboard.BRIBERIXAdvertisementStates.Shown;
			EncryptedPlayerPrefs.SetString(Singleton<Blackboard>.Instance.BRIBERIXAdvertisementStateKey, Singleton<Blackboard>.Instance.BRIBERIXAdvertisementState.ToString());
		}
	}

	private void ManageReportFeedbackButton()
	{
	}

    private void ApplyRulesToNoAdsButtonPurchase()
    {
		// HasPaidForInApps is checked first, so any paid purchase hides the button even if NoAds
		// itself isn't owned.
		if(Singleton<SingletonInAppManager>.Instance.HasPaidForInApps()) {
			noAdsButton.SetActive(false);
			return;
		}
		RefreshNoAdsPayment();
    }

    private void RefreshNoAdsPayment()
    {
		if (!Singleton<SingletonInAppManager>.Instance.IsNoAdsBought())
		{
			// Writes the store price into the button's "Prize" label.
			noAdsButton.transform.FindChild("Prize").GetComponent<UILabel>().text = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(IAP.NoAds).Price;
		}
    }

    // Calcula la animacion del logo
    void AnimationLogoObject()
    {
		Vector3 logopos = menuLogo.transform.localPosition;
        float difference = 20.0f;

		// Moves the logo up 20 units over 2.2 seconds, and PingPong makes it return and repeat.
		// The z position is set to 0.
		TweenPosition animationLogo = TweenPosition.Begin(menuLogo, 2.2f, new Vector3(logopos.x, logopos.y + difference, 0.0f));
		animationLogo.method = UITweener.Method.EaseInOut;
		animationLogo.style = UITweener.Style.PingPong;
    }

	public void RefreshSurvivalRecord()
	{
		MenuManager.Instance.RefreshSurvivalRecord();
	}

	public void EntryMenu()
	{
		// This string-based Invoke only works while the method keeps this exact name.
		Invoke("ManageBRIBERIXAdvertisementPopup", 1f);
	}

	public float RandomDelayAnimation()
    {
        // The int overload excludes 10, so this returns 0 to 0.3 seconds in steps of 1/30.
        return Random.Range(0, 10) / 30.0f;
    }

	public void NoAdsButtonPressed()
	{
		// The flag ignores repeated presses while a purchase request is being made.
		if(noAdsButtonPressed) return;
		noAdsButtonPressed = true;

		if(!Singleton<SingletonInAppManager>.Instance.IsNoAdsBought()) {
			Singleton<SingletonInAppManager>.Instance.Purchase(IAP.NoAds);
			
			noAdsButtonPressed = false;
		}
	}

    public void TweenPositionEnded()
    {
        menuBall.Init();
        menuPlayer.Init();
    }

    public void TweenScaleEnded()
    {
        menuBall.Deactivate();
        menuPlayer.Deactivate();
    }

	private void OnAnyItemBougth() {
		// Re-applies the no-ads rules after every purchase event.
		ApplyRulesToNoAdsButtonPurchase();
	}
	
	void OnDestroy() {
		// Each singleton is null-checked before unsubscribing, since either may be null when this
		// object is destroyed.
		if(MenuManager.Instance != null) {
			MenuManager.Instance.OnLanguageChange -= RefreshSurvivalRecord;
		}
		if(Singleton<SingletonInAppManager>.Instance != null) {
			Singleton<SingletonInAppManager>.Instance.OnAnyItemBought -= OnAnyItemBougth;
		}
	}
}
