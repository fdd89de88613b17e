/*
 * Runs rewarded video ads through the SponsorPay plugin and reports the outcome to menus and the
 * match HUD through events. A caller passes a zone to RequestVideo. If offers are already known
 * the video starts at once; otherwise LoadVideo asks the SDK for offers and Update times the wait.
 * SDK callbacks come back into OnSPBrandEngageResponseReceived, OnSPBrandEngageErrorReceived and
 * OnMBEResultReceived, which use the stored requestZone to choose messages and events, and the
 * handlers that end a request clear requestInProgress. Per-day watch counters for the shop and
 * skills screens live in EncryptedPlayerPrefs, and Facebook share results are handled here too.
 */
using System;
using SponsorPay;
using UnityEngine;

public class SingletonVideoAdsManager : Singleton<SingletonVideoAdsManager>
{
	public int currentTriesForThisMatchTournament;

	public int currentTriesForThisMatchLeague;

	public int currentTriesForThisMatchSurvival;

	public bool cachedIntersitial;

	/// <summary>
	/// Zone of the current request. Callbacks read it to pick messages and events, and it returns
	/// to None when an SDK error or a video result arrives.
	/// </summary>
	private VideoRequestZone requestZone;

	/// <summary>
	/// Backing value for _campaignsAvailable; write through the property so the ready event fires.
	/// </summary>
	private bool campaignsAvailable;

	public GameObject objectPrefab;

	public bool enabledFacebook;

	public bool isWatchingVideo;

	private bool _failedFetching;

	public bool videoWatchedInRewards;

	private bool _reloadingVideos;

	private int _attemptsreloadingVideos;

	private SponsorPayPluginMonoBehaviour sponsorPayPluginMB;

	private SponsorPayPlugin sponsorPayPlugin;

	private bool startedVideoManager;

	public int facebookPrize;

	public bool WillReceiveVideosInEditor = true;

	/// <summary>
	/// Seconds that Update lets an offer request wait before giving up; at the default 10 and 60
	/// frames a second that is about 600 frames.
	/// </summary>
	public float waitingVideoTimeout = 10f;

	/// <summary>
	/// True from LoadVideo's offer request until a reset or the timeout; Update counts time only
	/// while it is set.
	/// </summary>
	private bool requestVideoStarted;

	private float timeWaitingVideo;

	private bool timeoutReached;

	private bool cachedVideo;

	/// <summary>
	/// Guards RequestVideo against overlapping requests. It is set there and cleared by the paths
	/// that end a request: SDK exception or error, the try-again message, and a watched, skipped or
	/// failed video.
	/// </summary>
	public bool requestInProgress;

	/// <summary>
	/// Protected so that instances come through Singleton&lt;SingletonVideoAdsManager&gt;.Instance
	/// rather than new.
	/// </summary>
	protected SingletonVideoAdsManager()
	{
	}

	/// <summary>
	/// Setting true raises SingletonVideoAdsCampaingsReady on every set, even when the value was
	/// already true; setting false only stores the value.
	/// </summary>
	private bool _campaignsAvailable
	{
		get
		{
			return this.campaignsAvailable;
		}
		set
		{
			this.campaignsAvailable = value;
			if (this.campaignsAvailable)
			{
				if (this.SingletonVideoAdsCampaingsReady != null)
				{
					this.SingletonVideoAdsCampaingsReady();
				}
				else
				{
					UnityEngine.Debug.Log("<color=green>There are no listeners to this event</>");
				}
			}
		}
	}

	/// <summary>
	/// Main state event for the shop, skills and match flows, raised by the error, skip and watched
	/// paths with the outcome and zone.
	/// </summary>
	public event SingletonVideoAdsManager.SingletonVideoAdsManagerDelegate SingletonManagerStateChanged;

	/// <summary>
	/// Daily-reward counterpart, raised by the try-again and not-fetched paths, by DailyReward
	/// skips, and by watched results while a message named MessageDailyReward is on screen.
	/// </summary>
	public event SingletonVideoAdsManager.SingletonVideoAdsManagerDelegate SingletonManagerStateChangedInDailyReward;

	public event SingletonVideoAdsManager.SingletonVideoAdsCampaingsDeletgate SingletonVideoAdsCampaingsReady;

	/// <summary>
	/// Subscribes to InternetOnline here; OnDisable and OnDestroy both remove it, which is harmless
	/// because removing a delegate that is not attached does nothing.
	/// </summary>
	private void Awake()
	{
		this.InitializeAds();
		Singleton<SingletonInternetManager>.Instance.InternetOnline += new SingletonInternetManager.InternetOnlineDelegate(this.InternetOnline);
	}

	public void InitializeAds()
	{
		// startedVideoManager turns later calls into no-ops, so the plugin object and SDK handlers
		// are set up once even if InitializeAds is also called from elsewhere.
		if (!this.startedVideoManager)
		{
			this.startedVideoManager = true;
			GameObject pluginObject = new GameObject("SponsorPayPLugin");
			pluginObject.AddComponent<SponsorPayPluginMonoBehaviour>();
			pluginObject.transform.localPosition = UnityEngine.Vector3.one;
			pluginObject.transform.localScale = UnityEngine.Vector3.one;
			// Parenting the plugin object to this manager ties its lifetime to the manager's
			// GameObject.
			pluginObject.transform.parent = base.gameObject.transform;
			this.sponsorPayPluginMB = pluginObject.GetComponent<SponsorPayPluginMonoBehaviour>();
			string userId = null;
			string appId = "YOUR_SPONSORPAY_APP_ID";
			string securityToken = "YOUR_SPONSORPAY_SECURITY_TOKEN";
			UnityEngine.Debug.Log("VideoAdsManager - using ID: " + appId);
			this.sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
			this.sponsorPayPlugin.Start(appId, userId, securityToken);
			this.sponsorPayPlugin.OnNativeExceptionReceived += new NativeExceptionHandler(this.OnNativeExceptionReceivedFromSDK);
			this.sponsorPayPlugin.OnBrandEngageRequestResponseReceived += new BrandEngageRequestResponseReceivedHandler(this.OnSPBrandEngageResponseReceived);
			this.sponsorPayPlugin.OnBrandEngageRequestErrorReceived += new BrandEngageRequestErrorReceivedHandler(this.OnSPBrandEngageErrorReceived);
			this.sponsorPayPlugin.OnBrandEngageResultReceived += new BrandEngageResultHandler(this.OnMBEResultReceived);
			this.sponsorPayPlugin.OnDeltaOfCoinsReceived += new DeltaOfCoinsResponseReceivedHandler(this.OnSPDeltaOfCoinsReceived);
			this.sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += new ErrorHandler(this.OnSPDeltaOfCoinsRequestFailed);
			this._reloadingVideos = false;
			this._attemptsreloadingVideos = 0;
		}
	}

	private void OnEnable()
	{
		MessageInformationComponent.didHideInformationMessage += new System.Action(this.DidHideInformationMessageHandler);
	}

	private void OnDisable()
	{
		if (Singleton<SingletonInternetManager>.IsInstanceValid)
		{
			Singleton<SingletonInternetManager>.Instance.InternetOnline -= new SingletonInternetManager.InternetOnlineDelegate(this.InternetOnline);
		}
		MessageInformationComponent.didHideInformationMessage -= new System.Action(this.DidHideInformationMessageHandler);
	}

	/// <summary>
	/// Resetting the counter when the limit is hit keeps the timeout from firing twice for one
	/// request.
	/// </summary>
	private void Update()
	{
		if (this.requestVideoStarted)
		{
			this.timeWaitingVideo += UnityEngine.Time.deltaTime;
			// With waitingVideoTimeout 10, the try-again path runs on the first frame on which the
			// summed deltaTime reaches 10 seconds.
			if (this.timeWaitingVideo >= this.waitingVideoTimeout)
			{
				this.timeWaitingVideo = 0f;
				this.requestVideoStarted = false;
				this.ShowTryAgainLaterMessage();
				// Set after the message, whose reset would clear it. timeoutReached makes
				// CanShowVideo false, so a late positive response cannot start a video;
				// DidHideInformationMessageHandler clears it afterwards.
				this.timeoutReached = true;
			}
		}
	}

	private void OnDestroy()
	{
		if (Singleton<SingletonInternetManager>.IsInstanceValid)
		{
			Singleton<SingletonInternetManager>.Instance.InternetOnline -= new SingletonInternetManager.InternetOnlineDelegate(this.InternetOnline);
		}
	}

	/// <summary>
	/// Any native exception ends the request: loading state is cleared and a new RequestVideo is
	/// accepted.
	/// </summary>
	public void OnNativeExceptionReceivedFromSDK(string message)
	{
		this.ResetLoadingVideoVariables();
		this.requestInProgress = false;
	}

	/// <summary>
	/// The SDK's answer to RequestBrandEngageOffers. Storing offersAvailable through the property
	/// fires the ready event when it is true, and it makes CanShowVideo true unless the timeout has
	/// already passed.
	/// </summary>
	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		this._reloadingVideos = false;
		this._campaignsAvailable = offersAvailable;
		switch (this.requestZone)
		{
		case VideoRequestZone.None:
			break;
		// A match shows no loading message, so the hide handler is called directly and starts the
		// video at once when CanShowVideo allows it.
		case VideoRequestZone.Match:
			this.DidHideInformationMessageHandler();
			break;
		default:
			// In other zones the loading message is on screen. With offers, only that message is
			// closed and this method does not start the video itself. Without offers, the message
			// turns into the try-again notice.
			if (this._campaignsAvailable)
			{
				MessageInformationComponent component = Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.GetComponent<MessageInformationComponent>();
				if (component != null)
				{
					component.CloseMessage();
				}
			}
			else
			{
				this.ShowTryAgainLaterMessage();
			}
			break;
		}
	}

	/// <summary>
	/// Clears the loading state, the zone and the request. Match gets only the event; the other
	/// zones also go through VideoNotFecthed, which rewrites the on-screen message into the
	/// try-again notice.
	/// </summary>
	public void OnSPBrandEngageErrorReceived(string message)
	{
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - Error : " + message);
		this.ResetLoadingVideoVariables();
		if (this.SingletonManagerStateChanged != null)
		{
			this.SingletonManagerStateChanged(SingletonVideoAdsState.Error, this.requestZone);
		}
		switch (this.requestZone)
		{
		case VideoRequestZone.None:
			break;
		case VideoRequestZone.DailyReward:
			this.VideoNotFecthed();
			break;
		case VideoRequestZone.Match:
			break;
		default:
			this.VideoNotFecthed();
			break;
		}
		// Cleared after the switch because the event and VideoNotFecthed still pass the zone to
		// listeners.
		this.requestZone = VideoRequestZone.None;
		this.requestInProgress = false;
	}

    /// <summary>
    /// A message other than these three only resets the zone.
    /// </summary>
    public void OnMBEResultReceived(string message)
    {
        // The three SDK result strings map to error, watched and aborted handling. Each handler
        // reads requestZone, so the zone is cleared only after them.
        if (message.Equals("ERROR"))
        {
            this.VideoError();
        }
        else if (message.Equals("CLOSE_FINISHED"))
        {                        
            this.SendWatchedVideoWithDelay();
        }
        else if (message.Equals("CLOSE_ABORTED"))
        {
            this.VideoSkipped();
        }
        this.requestZone = VideoRequestZone.None;
    }

	/// <summary>
	/// Balance updates from the SDK are subscribed to but only logged; no reward is given here.
	/// </summary>
	public void OnSPDeltaOfCoinsReceived(double deltaOfCoins, string lastTransactionId)
	{
		UnityEngine.Debug.Log("Nothing OnSPDeltaOfCoinsReceived");
       
	}

	public void OnSPDeltaOfCoinsRequestFailed(RequestError error)
	{
		UnityEngine.Debug.Log("Nothing OnSPDeltaOfCoinsRequestFailed");
	}

	/// <summary>
	/// Shows the cached interstitial only while the current menu is named Splash Menu, counting it
	/// in analytics first; on other menus the notice is ignored.
	/// </summary>
	public void OnInterstitialCached(string message)
	{
		if (MenuManager.Instance.menuHudInstance.currentMenu.name == "Splash Menu")
		{
			Singleton<SingletonAnalyticsManager>.Instance.DesignAdFullscreenWatched();
			GAdsLibManager.ShowCachedInterstitial("(singleton) SingletonVideoAdsManager");
		}
	}

	public void OnInterstitialDisplayed(string message)
	{
	}

	public void OnInterstitialDismissed(string message)
	{
	}

	/// <summary>
	/// Entry point for callers. A second call while requestInProgress is set is dropped with a log,
	/// so a caller has to wait for an event or the try-again message first.
	/// </summary>
	public void RequestVideo(VideoRequestZone zone)
	{
		if (this.requestInProgress)
		{
			UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - A request was already made and it hasn't finished");
			return;
		}
		this.requestInProgress = true;
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - Requesting video with the timeout set to: " + this.waitingVideoTimeout);
		this.requestZone = zone;
		UnityEngine.Debug.Log("<color=green>[SINGLETONVIDEOADS] - Requesting video from: " + this.requestZone + "</color>");
		switch (this.requestZone)
		{
		case VideoRequestZone.None:
			UnityEngine.Debug.LogWarning("[SINGLETONVIDEOADS] - Requesting video with requestZone set to None.");
			break;
		// These four zones share one path: play at once if offers are known, otherwise fetch them.
		case VideoRequestZone.Match:
		case VideoRequestZone.Skills:
		case VideoRequestZone.Shop:
		case VideoRequestZone.DailyReward:
			this.ManageVideoRequest();
			break;
		}
	}

	/// <summary>
	/// Clearing the loading state first also sets _campaignsAvailable to false, so each video needs
	/// a fresh positive offer response before CanShowVideo is true again. requestInProgress stays
	/// set until OnMBEResultReceived reports the result.
	/// </summary>
	public void ShowVideo()
	{
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - Showing video from: " + this.requestZone);
		this.ResetLoadingVideoVariables();
		this.sponsorPayPlugin.StartBrandEngage();
		Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsWatchAd();
	}

	/// <summary>
	/// A timed-out request blocks playback even if offers arrive late.
	/// </summary>
	public bool CanShowVideo()
	{
		return !this.timeoutReached && this._campaignsAvailable;
	}

	public bool GetCampaignsAvailable()
	{
		return this._campaignsAvailable;
	}

    /// <summary>
    /// Shares Shop.VideoDate and Shop.Video with SaveVideoWatched and IsAvailableByUserInShop, but
    /// takes its limit from the server's videosPerDay.
    /// </summary>
    public bool IsAvailableByUser()
    {
        string strDate = EncryptedPlayerPrefs.GetString("Shop.VideoDate", string.Empty);
        int iVideoWatched = EncryptedPlayerPrefs.GetInt("Shop.Video", 0);
        // GetString is given an empty default, so a missing key reaches TryParseExact; a failed
        // parse leaves lastDate at DateTime.MinValue, which counts as a new day. The date is read
        // in the form SaveVideoWatched writes, whatever the device's date order.
        if (strDate == null)
            return true;

        DateTime currDate = DateTime.Now;
        DateTime lastDate;
        DateTime.TryParseExact(strDate, "MM/dd/yyyy", null, System.Globalization.DateTimeStyles.None, out lastDate);
        bool canWatchVideo = false;
        // The parsed date falls at midnight, so Days is positive only on a later calendar day. A
        // date saved yesterday, checked today at 09:00, gives 33 hours and Days 1, which resets
        // the count; a date saved today gives Days 0 at any hour.
        int diffDays = (currDate - lastDate).Days;
        if (diffDays > 0)
        {
             // Tommorrow
            canWatchVideo = true;
            EncryptedPlayerPrefs.SetInt("Shop.Video", 0);
            EncryptedPlayerPrefs.Save();
            iVideoWatched = 0;
        }
        // On a new day the count is reset and the result is true even if videosPerDay is 0.
        // Otherwise, with videosPerDay 3, a count of 2 gives true and a count of 3 gives false.
        return (canWatchVideo || iVideoWatched < LoadServerData.Instance.serverDataSave.videosPerDay);
    }

    /// <summary>
    /// Stamps today's date and adds one to the shop count that both shop checks read; the
    /// Blackboard session counter also goes up by one.
    /// </summary>
    public void SaveVideoWatched()
    {
        string strDate = DateTime.Now.ToString("MM/dd/yyyy");
        EncryptedPlayerPrefs.SetString("Shop.VideoDate", strDate);
        int iVideoWatched = EncryptedPlayerPrefs.GetInt("Shop.Video", 0) + 1;
        EncryptedPlayerPrefs.SetInt("Shop.Video", iVideoWatched);
        EncryptedPlayerPrefs.Save();
        Singleton<Blackboard>.Instance.videosWatchedInShop = Singleton<Blackboard>.Instance.videosWatchedInShop + 1;
    }

    /// <summary>
    /// Skills use their own keys. Any date string other than today's, including the empty default,
    /// resets the count to 0 and stores today's date, and the prefs are saved on every call.
    /// </summary>
    public bool IsAvailableByUserInSkills()
    {
        string strDate = EncryptedPlayerPrefs.GetString("Shop.VideoDateSkills", string.Empty);
        int iVideoWatched = EncryptedPlayerPrefs.GetInt("Shop.VideoSkills", 0);
        string nowDate = DateTime.Now.ToString("MM/dd/yyyy");

        if (!nowDate.Equals(strDate))
        {
            EncryptedPlayerPrefs.SetString("Shop.VideoDateSkills", nowDate);
            EncryptedPlayerPrefs.SetInt("Shop.VideoSkills", 0);
            iVideoWatched = 0;
        }
        EncryptedPlayerPrefs.Save();
        // Counts 0 through 5 pass: a count of 5 gives true and a count of 6 gives false.
        return iVideoWatched <= 5;
    }

    /// <summary>
    /// watchVideoInSkills calls this before the video starts, so a started video counts even if it
    /// is later aborted.
    /// </summary>
    public void VideoWatchedInSkills()
    {
        int iVideoWatched = EncryptedPlayerPrefs.GetInt("Shop.VideoSkills", 0) + 1;
        EncryptedPlayerPrefs.SetInt("Shop.VideoSkills", iVideoWatched);
        EncryptedPlayerPrefs.Save();
    }

    /// <summary>
    /// Invoke finds the target by method name after half a second, so renaming watchVideoInShop or
    /// watchVideoInSkills breaks this call without any compile error.
    /// </summary>
    public void reTryVideoinShop(bool valueInShop)
    {
        if (valueInShop)
        {
            Invoke("watchVideoInShop", 0.5f);
        }
        else {
            Invoke("watchVideoInSkills", 0.5f);
        }
    }

	/// <summary>
	/// Facebook Graph callback. An error is only logged. A non-empty RawResult grants 1 through
	/// Blackboard, records 1 premium currency under Facebook_Share_LevelUp, refreshes the player
	/// panel and plays the gem sound. If both strings are empty, nothing happens.
	/// </summary>
	public void LevelUpCallback(Facebook.Unity.IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.Log("Error " + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			UnityEngine.Debug.Log("Success " + result.RawResult);
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, true, 1);
			Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, 1f, "Facebook_Share_LevelUp");
			MenuManager.Instance.UpdatePlayerInformation();
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		}
	}

	/// <summary>
	/// Same result checks as LevelUpCallback, but success only refreshes player information and
	/// grants nothing.
	/// </summary>
	public void FacebookSharingWithoutPrice(Facebook.Unity.IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.Log("Error " + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			UnityEngine.Debug.Log("Success " + result.RawResult);
			MenuManager.Instance.UpdatePlayerInformation();
		}
	}

	/// <summary>
	/// Uses the same keys as IsAvailableByUser but a fixed limit of 5, so counts 0 to 4 pass. Any
	/// change in the date string resets the count, and the prefs are saved on each call.
	/// </summary>
	public bool IsAvailableByUserInShop()
	{
		string @string = EncryptedPlayerPrefs.GetString("Shop.VideoDate", string.Empty);
		int @int = EncryptedPlayerPrefs.GetInt("Shop.Video", 0);
        string nowDate = DateTime.Now.ToString("MM/dd/yyyy");
        if(!nowDate.Equals(@string))
		{
			EncryptedPlayerPrefs.SetString("Shop.VideoDate", nowDate);
			EncryptedPlayerPrefs.SetInt("Shop.Video", 0);
			// Reads back the value just written, so @int becomes 0.
			@int = EncryptedPlayerPrefs.GetInt("Shop.Video", 0);
        }		
		EncryptedPlayerPrefs.Save();
		return @int < 5;
	}

	private void InternetOnline()
	{
	}

	/// <summary>
	/// Runs when an information message hides, and from the Match branch of the offer response. It
	/// plays the video when allowed; otherwise it clears a timeout flag left by Update so that the
	/// next request can show a video.
	/// </summary>
	private void DidHideInformationMessageHandler()
	{
		if (this.CanShowVideo())
		{
			this.ShowVideo();
		}
		else if (this.timeoutReached)
		{
			this.timeoutReached = false;
		}
	}

	/// <summary>
	/// Known offers are reused without a new SDK request. CanShowVideo is false after any
	/// ShowVideo, so after a play this path fetches offers again.
	/// </summary>
	private void ManageVideoRequest()
	{
		if (this.CanShowVideo())
		{
			this.ShowVideo();
		}
		else
		{
			this.LoadVideo();
		}
	}

	/// <summary>
	/// Resets state, shows the loading message except for None and Match, asks the SDK for offers,
	/// then starts the timeout clock that Update reads.
	/// </summary>
	private void LoadVideo()
	{
		this.ResetLoadingVideoVariables();
		switch (this.requestZone)
		{
		case VideoRequestZone.None:
			break;
		case VideoRequestZone.Match:
			break;
		default:
			this.ShowLoadingVideoMessage();
			break;
		}
		this.sponsorPayPlugin.RequestBrandEngageOffers(null, false);
		// Set last because the reset at the top would otherwise clear it.
		this.requestVideoStarted = true;
	}

	/// <summary>
	/// Shared reset used before loading, before playing, on errors and in the try-again path.
	/// Because it goes through the property, setting _campaignsAvailable to false raises no event.
	/// </summary>
	private void ResetLoadingVideoVariables()
	{
		this.requestVideoStarted = false;
		this.timeWaitingVideo = 0f;
		this.cachedVideo = false;
		this.timeoutReached = false;
		this._campaignsAvailable = false;
	}

	/// <summary>
	/// For Skills, Shop and DailyReward it rewrites the on-screen message's label, enables its OK
	/// button and raises only the daily-reward event. For Match it acts only in Main Scene, where
	/// it resets the HUD countdown and reports the failure there.
	/// </summary>
	private void ShowTryAgainLaterMessage()
	{
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - ShowTryAgainLaterMessage");
		this.ResetLoadingVideoVariables();
		switch (this.requestZone)
		{
		case VideoRequestZone.Skills:
		case VideoRequestZone.Shop:
		case VideoRequestZone.DailyReward:
			if (Singleton<SingletonMessagesCenter>.Instance.currentMessageObject != null)
			{
				MessageInformationComponent component = Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.GetComponent<MessageInformationComponent>();
				if (component != null)
				{
					// The label is found by the child path Data/Text, so renaming that child makes
					// the lookup fail.
					UILabel text = component.transform.FindChild("Data/Text").GetComponent<UILabel>();
					if (text != null)
					{
						text.text = Localization.Get("TRYAGAINLATER");
						component.EnableOKButton();
						if (this.SingletonManagerStateChangedInDailyReward != null)
						{
							UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - ShowTryAgainLaterMessage StateChanged");
							this.SingletonManagerStateChangedInDailyReward(SingletonVideoAdsState.Error, this.requestZone);
						}
					}
				}
			}
			break;
		case VideoRequestZone.Match:
			if (UnityEngine.Application.loadedLevelName == "Main Scene")
			{
				GameManager.Instance.GetGameHudInstance().ResetCountdown();
				GameManager.Instance.GetGameHudInstance().UnableToPresentVideo();
			}
			break;
		}
		this.requestInProgress = false;
	}

	/// <summary>
	/// Turns the current message into the try-again notice with an OK button and raises both events
	/// with Error.
	/// </summary>
	private void VideoNotFecthed()
	{
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - VideoNotFecthed");
		MessageInformationComponent component = Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.GetComponent<MessageInformationComponent>();
		if (component != null)
		{
			component.EnableOKButton();
			component.UpdateMessageText(Localization.Get("TRYAGAINLATER"));
		}
		if (this.SingletonManagerStateChanged != null)
		{
			UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - VideoNotFecthed StateChanged");
			this.SingletonManagerStateChanged(SingletonVideoAdsState.Error, this.requestZone);
		}
		if (this.SingletonManagerStateChangedInDailyReward != null)
		{
			UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - VideoNotFecthed StateChanged DailyReward");
			this.SingletonManagerStateChangedInDailyReward(SingletonVideoAdsState.Error, this.requestZone);
		}
		this.requestInProgress = false;
	}

	/// <summary>
	/// The SDK reported a playback error: main-event listeners get Error and the request ends, with
	/// no message shown.
	/// </summary>
	private void VideoError()
	{
		if (this.SingletonManagerStateChanged != null)
		{
			this.SingletonManagerStateChanged(SingletonVideoAdsState.Error, this.requestZone);
		}
		this.requestInProgress = false;
	}

	/// <summary>
	/// Match listeners get CancelledByUser with no message. Skills and Shop show the skip notice
	/// and raise the main event. DailyReward shows the notice and raises only the daily-reward
	/// event.
	/// </summary>
	private void VideoSkipped()
	{
		UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - VideoSkipped");
		switch (this.requestZone)
		{
		case VideoRequestZone.Match:
            if (this.SingletonManagerStateChanged != null)
            {
                UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - ShowTryAgainLaterMessage StateChanged");
                this.SingletonManagerStateChanged(SingletonVideoAdsState.CancelledByUser, this.requestZone);
            }
			break;
		case VideoRequestZone.Skills:
		case VideoRequestZone.Shop:
            ShowVideoSkippedMessage();
			if (this.SingletonManagerStateChanged != null)
			{
				this.SingletonManagerStateChanged(SingletonVideoAdsState.CancelledByUser, this.requestZone);
			}
			break;
		case VideoRequestZone.DailyReward:
                ShowVideoSkippedMessage();
			if (this.SingletonManagerStateChangedInDailyReward != null)
			{
				UnityEngine.Debug.Log("[SINGLETONVIDEOADS] - ShowTryAgainLaterMessage StateChanged");
				this.SingletonManagerStateChangedInDailyReward(SingletonVideoAdsState.CancelledByUser, this.requestZone);
			}
			break;
		}
		this.requestInProgress = false;
	}

	/// <summary>
	/// Queued and shown at once as an information message with the VIDEO_NOT_SKIPPING text; param3
	/// carries avoid_notifications.
	/// </summary>
	private void ShowVideoSkippedMessage()
	{
		Message message = new Message();
		message.Type = Message.MessageType.Information;
		message.param1 = Localization.Get("VIDEO_NOT_SKIPPING");
        message.param3 = "avoid_notifications";
        Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
	}

	/// <summary>
	/// This is the message that the offer response later closes or turns into the try-again notice;
	/// param4 is set to video.
	/// </summary>
	private void ShowLoadingVideoMessage()
	{
		Message message = new Message();
		message.Type = Message.MessageType.Information;
		message.param1 = Localization.Get("LOADINGVIDEO");
		message.param4 = "video";
        Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
	}

    /// <summary>
    /// Daily-reward listeners get Watched only when the current message object's name contains
    /// MessageDailyReward. In that case the main event is not raised even if no daily listener
    /// exists. The request ends in every case.
    /// </summary>
    private void SendWatchedVideoWithDelay()
    {
        if (Singleton<SingletonMessagesCenter>.Instance.currentMessageObject != null && Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.name.Contains("MessageDailyReward"))
        {
            if (this.SingletonManagerStateChangedInDailyReward != null)
            {
                this.SingletonManagerStateChangedInDailyReward(SingletonVideoAdsState.Watched, this.requestZone);
                this.requestInProgress = false;
            }
        }
        else if (this.SingletonManagerStateChanged != null)
        {
            this.SingletonManagerStateChanged(SingletonVideoAdsState.Watched, this.requestZone);
        }
        this.requestInProgress = false;
    }

    /// <summary>
    /// When no video can play, listeners get ReachedLimitsPerDay if the shop limit of 5 has been
    /// hit, otherwise Error. That check also writes and saves the date keys.
    /// </summary>
    private void watchVideoInShop()
    {
        if (CanShowVideo())
        {
            ShowVideo();
            Singleton<SingletonAnalyticsManager>.Instance.DesignAdVideoWatched("Shop");
        }
        else
        {
            UnityEngine.Debug.Log("Can't watchVideoInShop");
            if (SingletonManagerStateChanged != null)
            {
                if (!IsAvailableByUserInShop())
                {
                    SingletonManagerStateChanged(SingletonVideoAdsState.ReachedLimitsPerDay, requestZone);
                }
                else {
                    SingletonManagerStateChanged(SingletonVideoAdsState.Error, requestZone);
                }
            }
        }
    }

    /// <summary>
    /// Adds one to the skills count before starting the video. When no video can play, listeners
    /// get Error.
    /// </summary>
    private void watchVideoInSkills()
    {
        UnityEngine.Debug.Log("watchVideoInSkills " + Singleton<SingletonAnalyticsManager>.Instance.testMode);
        if (CanShowVideo())
        {
            VideoWatchedInSkills();
            ShowVideo();
            Singleton<SingletonAnalyticsManager>.Instance.DesignAdVideoWatched("Skills");
        }
        else
        {
            UnityEngine.Debug.Log("Can't watchVideoInSkills");
            if (SingletonManagerStateChanged != null)
            {
                SingletonManagerStateChanged(SingletonVideoAdsState.Error, requestZone);
            }
        }
    }

	/// <summary>
	/// Signature for both state events: the outcome and the zone the request was made for.
	/// </summary>
	public delegate void SingletonVideoAdsManagerDelegate(SingletonVideoAdsState state, VideoRequestZone zone);

	/// <summary>
	/// Parameterless signature for the campaigns-ready event.
	/// </summary>
	public delegate void SingletonVideoAdsCampaingsDeletgate();
}
