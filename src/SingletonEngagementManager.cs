/*
 * Runs the game's customer-support and gameplay-video-sharing integrations from one singleton.
 * Start installs the Helpshift SDK, after which the code can show FAQs, register device tokens and
 * push player metadata such as spend tier, level, currencies, unlocks and purchases. Awake
 * subscribes to Everyplay's static events, and a switch stored in EncryptedPlayerPrefs gates every
 * recording call. Upload events drive a small state of uploading flag, video id and progress that
 * decides when a shared video earns a reward. Rewards are limited per calendar day through two
 * stored keys, and they are delivered either through an event or as a queued message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class SingletonEngagementManager : Singleton<SingletonEngagementManager> {

    #region constants

    // UPDATE 2.2.0 - Helpshift -- CONSTANTS
    private const string HS_TIER_0 = "tier_0";
    private const string HS_TIER_1 = "tier_1";
    private const string HS_TIER_2 = "tier_2";
    private const string HS_TIER_3 = "tier_3";
    private const string HS_TIER_4 = "tier_4";
    private const string HS_TIER_5 = "tier_5";
    private const string HS_TIER_6 = "tier_6";
    private const string HS_TAG_PAYINGUSER = "paying user";
    private const string HS_TAG_NONPAYINGUSER = "non paying user";
    /// <summary>
    /// Prefixes joined with a number to build Helpshift tags, e.g. "level_" plus user level 7 gives
    /// "level_7".
    /// </summary>
    private const string HS_TAG_LEVEL_BASE = "level_";
    private const string HS_TAG_UNLOCKED_LEAGUES_BASE = "unlockedleagues_";
    private const string HS_TAG_UNLOCKED_TOURNAMENTS_BASE = "unlockedtournaments_";
    /// <summary>
    /// Keys for the custom-data entries sent alongside the tags; each must be distinct because
    /// updateMetaData adds them with Dictionary.Add, which throws on a repeated key.
    /// </summary>
    private const string HS_CD_USER_LEVEL_KEY = "User Level";
    private const string HS_CD_CASH_KEY = "Cash";
    private const string HS_CD_GOLD_KEY = "Gold";
    private const string HS_CD_SHOP_VIDEO_KEY = "Shop video limit reached";
    private const string HS_CD_SECOND_KITS_KEY = "Second kits unlocked";
    private const string HS_CD_THIRD_KITS_KEY = "Third kits unlocked";
    private const string HS_CD_REMOVE_ADS_KEY = "Remove ads bought";
    private const string HS_CD_DOUBLE_COINS_KEY = "Double coins bought";
    private const string HS_CD_UNLOCKED_LEAGUES_KEY = "Unlocked leagues";
    private const string HS_CD_UNLOCKED_TOURNAMENTS_KEY = "Unlocked tournaments";
    private const string HS_CD_MONEY_SPENT = "Money spent";
    
    public const string LastDailyRewardAchievedKey = "LastDailyRewardAchieved";
    public const string LastDailyRewardDateKey = "LastDailyRewardDate";

    #endregion

    #region Fields

    /// <summary>
    /// Assigned only in CacheAndInitHelpshift during Start; OnDeviceTokenReceived and
    /// updateMetaData use it without a check, so they rely on Start having run.
    /// </summary>
    Helpshift.HelpshiftSdk helpshift;

    #endregion

    #region Events

    /// <summary>
    /// Raised when a thumbnail texture arrives and when an upload completes with a reward due; when
    /// OnEveryplayVideoUpLoaded has no subscriber, the manager queues the reward message itself.
    /// </summary>
    public event Action OnEveryplayThumbnailLoaded;
    public event Action OnEveryplayVideoUpLoaded;
    public event Action OnEveryplayVideoUpLoadError;

    #endregion

    #region Properties

    bool _everyplayEnabled = false;

    /// <summary>
    /// Persisted switch for recording and sharing; every Everyplay method below checks it first and
    /// does nothing when it is off.
    /// </summary>
    public bool everyplayEnabled
    {
        get
        {
            // Stored as bool.ToString text, so a missing key reads as "False" and any stored text
            // other than "False" counts as enabled. The result is also cached in
            // _everyplayEnabled, but callers read it through this getter.
            _everyplayEnabled = EncryptedPlayerPrefs.GetString("Settings.EveryplaySwitch", false.ToString()).Equals(false.ToString()) ? false : true;
            return _everyplayEnabled;
        }

        set
        {
            EncryptedPlayerPrefs.SetString("Settings.EveryplaySwitch", value.ToString());
        }

    }



    #endregion

    #region VARIABLES
    public bool thumbnailProcessStart = false;

    public string videoThumbnailPath;
    public Texture2D videoThumbnail;
    /// <summary>
    /// Upload tracking state: uploading and sharingVideoId are set when an upload starts,
    /// uploadProgress follows progress events for that id only, and all three are reset once a
    /// reward is handed out.
    /// </summary>
    bool serviceIsReady = false;
    bool uploading = false;
    int sharingVideoId = -1;
    float uploadProgress = 0.0f;
    /// <summary>
    /// Completion threshold: a progress of 0.996 counts as finished and 0.99 does not, so a final
    /// report just short of 1.0 still earns the reward.
    /// </summary>
    float UPLOAD_COMPLETION = 0.995f;

    /// <summary>
    /// Maps each completed video id to whether its reward was already given, so repeated completion
    /// events for one id reward it once. It is static but recreated in every Awake.
    /// </summary>
    static Dictionary<int, bool> sharedVideosState;

    public string lastDailyRewardDateString = "01-01-1970";

    // UPDATE 2.2.0 - Helpshift -- EXTRAS
    bool helpShiftInitialized = false;

    #endregion
    #region UNITY

    /// <summary>
    /// Builds the dictionary before any upload event can arrive and subscribes to Everyplay's
    /// static events; OnDestroy removes the same handlers so a destroyed instance is not called.
    /// </summary>
    void Awake() {
        sharedVideosState = new Dictionary<int, bool>();

        InitListeners();

        Everyplay.ReadyForRecording += OnReadyForRecording;
        Everyplay.ReadyForRecording += EveryplayIsReadyEventListener;
    }

    /// <summary>
    /// Helpshift is installed in Start, after every object's Awake has run.
    /// </summary>
    void Start() {
        Init();
    }

    public void OnReadyForRecording(bool isReady) {
        Debug.Log("[ENGAGEMENT MANAGER] - Everyplay service is ready: " + isReady);
    }

    void OnDestroy() {
        DestroyListeners();

        Everyplay.ReadyForRecording -= OnReadyForRecording;
        Everyplay.ReadyForRecording -= EveryplayIsReadyEventListener;
    }

    #endregion

    #region Init

    public void Init() {
        CacheAndInitHelpshift();
    }

    #endregion

    #region Helpshift
    /// <summary>
    /// Caches the SDK instance and installs it; the flag set here is what HelpshiftShowFAQs checks.
    /// </summary>
    void CacheAndInitHelpshift() {
        helpshift = Helpshift.HelpshiftSdk.getInstance();
        helpshift.install();
        helpShiftInitialized = true;

        Debug.Log("[SINGLETONENGAGEMENT - Helpshift Initialized");
    }
    /// <summary>
    /// Does nothing until Start has installed Helpshift.
    /// </summary>
    public void HelpshiftShowFAQs() {
        if (helpShiftInitialized) {
            helpshift.showFAQs();
            Debug.Log("[SINGLETONENGAGEMENT - Showing FAQ");
        }
    }
    #endregion

    #region Helpshift Delegates
    /// <summary>
    /// Passes the push token on to Helpshift and needs helpshift to be assigned, which happens in
    /// Start.
    /// </summary>
    public void OnDeviceTokenReceived(string deviceToken) {
        helpshift.registerDeviceToken(deviceToken);
        Debug.Log("[HELPSHIFT] - Registered device token from the Unity side");
    }

    public void didReceiveInAppNotificationCount(string count) {
        Debug.Log("Notification async count : " + count);
    }

    /// <summary>
    /// Session start and end are only forwarded as analytics events.
    /// </summary>
    public void helpshiftSessionBegan() {
        Singleton<SingletonAnalyticsManager>.Instance.DesignOHelpShiftOpen();
    }
    public void helpshiftSessionEnded() {
        Singleton<SingletonAnalyticsManager>.Instance.DesignHelpShiftClose();
    }
    #endregion

    #region Helpshift METADATA UPDATE
    /// <summary>
    /// Builds a snapshot of the player's state from the in-app, blackboard, menu and video-ad
    /// singletons and sends it to Helpshift in one call. Tags go under "hs-tags" as a string array,
    /// and the rest are custom-data key/value pairs.
    /// </summary>
    public void updateMetaData() {
        Dictionary<string, object> meta = new Dictionary<string, object>();

        string isPayingString = HS_TAG_PAYINGUSER;
        if (!Singleton<SingletonInAppManager>.Instance.HasPaidForInApps()) {
            isPayingString = HS_TAG_NONPAYINGUSER;
        }

        string levelString = HS_TAG_LEVEL_BASE + Singleton<Blackboard>.Instance.userLevel.ToString();

        // Counts entries whose locked flag is false; each count feeds both a tag and a custom-data
        // value.
        string unlockedLeaguesString = MenuManager.Instance.leagueList.Where(league => !league.locked).Count().ToString();
        string unlockedTournamentsString = MenuManager.Instance.tournamentList.Where(tournament => !tournament.locked).Count().ToString();

        string legueUnlockedValue = HS_TAG_UNLOCKED_LEAGUES_BASE + unlockedLeaguesString;
        string tournamentUnlockedValue = HS_TAG_UNLOCKED_TOURNAMENTS_BASE + unlockedTournamentsString;

        string tierByMoneySpentValue = string.Empty;

        // Takes the first upper bound that matches: 0 gives tier_0, 2 gives tier_1, 4 gives
        // tier_2, 12 gives tier_4, and 50 or more gives tier_6.
        if (Singleton<SingletonInAppManager>.Instance.moneySpent == 0) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_0;
        }
        else if (Singleton<SingletonInAppManager>.Instance.moneySpent < 3) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_1;
        }
        else if (Singleton<SingletonInAppManager>.Instance.moneySpent < 5) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_2;
        }
        else if (Singleton<SingletonInAppManager>.Instance.moneySpent < 10) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_3;
        }
        else if (Singleton<SingletonInAppManager>.Instance.moneySpent < 20) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_4;
        }
        else if (Singleton<SingletonInAppManager>.Instance.moneySpent < 50) {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_5;
        }
        else {
            tierByMoneySpentValue = SingletonEngagementManager.HS_TIER_6;
        }

        meta.Add("hs-tags", new string[] { isPayingString, levelString, legueUnlockedValue, tournamentUnlockedValue, tierByMoneySpentValue });
        meta.Add(HS_CD_USER_LEVEL_KEY, Singleton<Blackboard>.Instance.userLevel);
        meta.Add(HS_CD_CASH_KEY, Singleton<Blackboard>.Instance.coins.ToString());
        meta.Add(HS_CD_GOLD_KEY, Singleton<Blackboard>.Instance.gems.ToString());
        // The value is inverted to fit the key's wording: while the shop video is still available
        // the limit has not been reached, so the value is "No".
        meta.Add(HS_CD_SHOP_VIDEO_KEY, Singleton<SingletonVideoAdsManager>.Instance.IsAvailableByUserInShop() ? "No" : "Yes");
        meta.Add(HS_CD_SECOND_KITS_KEY, MenuManager.Instance.secondEquipmentUnlocked ? "Yes" : "No");
        meta.Add(HS_CD_THIRD_KITS_KEY, MenuManager.Instance.thirdEquipmentUnlocked ? "Yes" : "No");
        meta.Add(HS_CD_REMOVE_ADS_KEY, Singleton<SingletonInAppManager>.Instance.IsNoAdsBought() ? "Yes" : "No");
        meta.Add(HS_CD_DOUBLE_COINS_KEY, Singleton<SingletonInAppManager>.Instance.IsDoubleCoinsBought() ? "Yes" : "No");
        meta.Add(HS_CD_UNLOCKED_LEAGUES_KEY, unlockedLeaguesString);
        meta.Add(HS_CD_UNLOCKED_TOURNAMENTS_KEY, unlockedTournamentsString);
        meta.Add(HS_CD_MONEY_SPENT, Singleton<SingletonInAppManager>.Instance.moneySpent);

        helpshift.updateMetaData(meta);
    }

    #endregion

    #region Everyplay

    /// <summary>
    /// Stores the readiness that Everyplay reports.
    /// </summary>
    public void EveryplayIsReadyEventListener(bool isReady) {
        Debug.Log("[ENGAGEMENT MANAGER] - Everyplay service is ready: " + isReady);
        serviceIsReady = isReady;
    }

    public void EveryplayStartRecording() {
        if (!everyplayEnabled) {
            return;
        }

        // On devices where Everyplay reports recording as unsupported, starting is skipped and
        // only logged.
        if (Everyplay.IsRecordingSupported()) {
            Debug.Log("[ENGAGEMENT MANAGER] - Did start recording...");
            Everyplay.StartRecording();
        }
        else {
            Debug.Log("[ENGAGEMENT MANAGER] - Everyplay does not support recording the game");
        }
    }

    public void EveryplayStopRecording() {
        if (!everyplayEnabled) {
            return;
        }

        // Stopping only happens while a recording is running, so a repeated stop call does
        // nothing.
        if (Everyplay.IsRecording()) {
            Debug.Log("[ENGAGEMENT MANAGER] - Did stop recording...");
            Everyplay.StopRecording();

            if (!string.IsNullOrEmpty(videoThumbnailPath)) {
                Debug.Log("[ENGAGEMENT MANAGER] - Video thumbnail path is not null nor empty: " + videoThumbnailPath);
            }
        }
    }

    public void EveryplayPauseRecording() {
        if (!everyplayEnabled) {
            return;
        }

        Debug.Log("[ENGAGEMENT MANAGER] - Trying to pause with Everyplay enabled...");


        if (Everyplay.IsRecording()) {
            Debug.Log("[ENGAGEMENT MANAGER] - Did pause recording...");
            Everyplay.PauseRecording();
        }
    }
    public void EveryplayResumeRecording() {
        if (!everyplayEnabled) {
            return;
        }

        Debug.Log("[ENGAGEMENT MANAGER] - Trying to resume with Everyplay disabled...");


        // Resumes only from the paused state, so a call while recording normally or while not
        // recording does nothing.
        if (Everyplay.IsPaused()) {
            Debug.Log("[ENGAGEMENT MANAGER] - Did resume recording...");
            Everyplay.ResumeRecording();
        }
    }

    /// <summary>
    /// Coroutine to run with StartCoroutine. The setting is checked before the wait and again
    /// inside EveryplayResumeRecording after the delay, so switching it off during the wait cancels
    /// the resume.
    /// </summary>
    public IEnumerator EveryplayResumeRecordingWithDelay(float delay) {

        if (everyplayEnabled) {
            yield return new WaitForSeconds(delay);

            EveryplayResumeRecording();
        }
        else {
            Debug.Log("[ENGAGEMENT MANAGER] - Trying to resume with Everyplay disabled...");
        }
    }

    public void EveryplayCreateThumbnail() {
        if (everyplayEnabled) {
            Debug.Log("[ENGAGEMENT MANAGER] - Setting the texture...");

            // Each call creates a new screen-sized RGBA32 texture without mipmaps and hands it to
            // Everyplay as the target before the thumbnail is taken.
            videoThumbnail = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
            Everyplay.SetThumbnailTargetTexture(videoThumbnail);
            Everyplay.TakeThumbnail();
        }
    }

    #region Thumbnail Creation

    /// <summary>
    /// Keeps the delivered texture in videoThumbnail, then notifies any listeners.
    /// </summary>
    public void EveryplayThumbnailTextureLoadedHandler(Texture2D everyplayThumbnailTexture) {
        Debug.Log("[ENGAGEMENT MANAGER] - Texture loaded.");
        videoThumbnail = everyplayThumbnailTexture;

        if (OnEveryplayThumbnailLoaded != null) {
            OnEveryplayThumbnailLoaded();
        }
    }

    public void EveryplayThumbnailTextureLoadedWithErrorHandler(string error) {

    }

    public void EveryplayThumbnailCreatedWithIDHandler(int textureId, bool portrait) {

    }

    public void EveryplayThumbnailCreatedHandler(Texture2D texture, bool portrait) {

    }

    #endregion

    /// <summary>
    /// Tags the recording with the match outcome and level before opening Everyplay's sharing
    /// dialog, e.g. user 3 against cpu 3 gives "Draw" and 2 against 3 gives "Loser".
    /// </summary>
    public void EveryplayShareVideo(int userLevel, uint userScore, uint cpuScore) {
        if (everyplayEnabled) {

            string event_result = "Loser";
            if (userScore > cpuScore) {
                event_result = "Winner";
            }
            else if (userScore == cpuScore) {
                event_result = "Draw";
            }

            Everyplay.SetMetadata("matchResult", event_result);
            Everyplay.SetMetadata("userLevel", userLevel);
            Everyplay.ShowSharingModal();
        }
    }

    #region Sharing Checkpoints

    public void WasClosed() {
        // The comparison is exact: only a progress of exactly 1.0 while still flagged as uploading
        // is logged.
        if (uploading && uploadProgress == 1.0f) {
            Debug.LogError("[ENGAGEMENT MANAGER] - Closed after uploading successfully.");
        }
    }

    public void UploadDidStart(int videoId) {
        Debug.Log("[ENGAGEMENT MANAGER] - Upload did start...");

        uploading = true;
        sharingVideoId = videoId;
    }

    /// <summary>
    /// Progress for any other video id is ignored, so an unrelated upload cannot move the tracked
    /// value.
    /// </summary>
    public void UploadDidProgress(int videoId, float progress) {

        if (videoId == sharingVideoId) {
            uploadProgress = progress;
        }
    }

    /// <summary>
    /// Checkpoint called when the Video has been uploaded.
    /// </summary>
    public void UploadDidCompleteDelegate(int videoId) {
        Debug.Log("[ENGAGEMENT MANAGER] - Upload completed of the video with ID: " + videoId);

        // Registration comes first, so the id is tracked as unrewarded before the completion
        // check; a completion that fails the check leaves it registered as false.
        RegisterSharedVideo(videoId);
        UploadCompleteProccess(videoId);
    }

    void RegisterSharedVideo(int videoID) {
        // Adds the id only once, so a repeated completion keeps the existing rewarded flag.
        if (!sharedVideosState.ContainsKey(videoID)) {
            sharedVideosState.Add(videoID, false);
        }
    }

    void UploadCompleteProccess(int videoId) {
        if (!VideoHasSuccessfullyUploaded(videoId)) {
            return;
        }

        ManageUploadCompleted(videoId);
    }

    bool VideoHasSuccessfullyUploaded(int videoID) {
        Debug.Log("[ENGAGEMENT MANAGER] - uploading:" + uploading + ", sharingVideoId == videoId:" + (sharingVideoId == videoID) + ",uploadProgress:" + uploadProgress);
        // Both conditions must hold: the id must match the one from UploadDidStart, and progress
        // must have reached the threshold. Without a start event sharingVideoId stays -1, which no
        // real id matches.
        return (sharingVideoId == videoID) && (uploadProgress >= UPLOAD_COMPLETION);
    }

    void ManageUploadCompleted(int videoID) {
        // State is reset and the reward broadcast before the id is marked as rewarded; a second
        // completion for the same id then finds true and only logs.
        if (!IsRewardGiven(videoID)) {
            ResetSharingProccessVariables();
            UploadCompletionBroadcast();
            SetSharedVideoAsRewarded(videoID);
            Debug.Log("[ENGAGEMENT MANAGER] - ManageUploadCompleted successfuly completed");
        }
        else {
            Debug.Log("[ENGAGEMENT MANAGER] - ManageUploadCompleted - Do nothing because the reward is already given");
        }
    }

    bool IsRewardGiven(int videoID) {
        if (sharedVideosState.ContainsKey(videoID)) {
            return sharedVideosState[videoID];
        }
        return false;
    }

    void ResetSharingProccessVariables() {
        uploading = false;
        uploadProgress = 0.0f;
        sharingVideoId = -1;
    }

    /// <summary>
    /// With a subscriber, the subscriber decides how to reward; without one, a reward message is
    /// queued for later display.
    /// </summary>
    void UploadCompletionBroadcast() {
        if (OnEveryplayVideoUpLoaded != null) {
            OnEveryplayVideoUpLoaded();
        }
        else {
            RewardTheUser(false);
        }
    }

    void SetSharedVideoAsRewarded(int videoID) {
        if (sharedVideosState.ContainsKey(videoID)) {
            sharedVideosState[videoID] = true;
        }
    }
    #endregion

    #region Messages Interaction

    /// <summary>
    /// Builds a default reward message whose param2 is "1" while today's share limit has not been
    /// reached and "0" otherwise; now chooses between showing it immediately and queueing it.
    /// </summary>
    public void RewardTheUser(bool now) {
        Debug.Log("[ENGAGEMENT MANAGER] - Entered Reward the user. Now?:" + now);

        Message itemMessage = new Message();
        itemMessage.Type = Message.MessageType.DefaultReward;
        itemMessage.param1 = Localization.Get("HEREISYOURCOINS");


        // IsRewardAvailable also writes to storage and resets the daily counter when the day
        // changes.
        if (IsRewardAvailable()) {
            itemMessage.param2 = "1";
        }
        else {
            itemMessage.param2 = "0";
        }
        itemMessage.param4 = "EVERYPLAY";
        itemMessage.coinsInsteadOfGems = false;

        if (now) {
            Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(itemMessage);

        }
        else {
            Singleton<SingletonMessagesCenter>.Instance.EnqueueMessageToShowItLater(itemMessage);
        }
    }

    /// <summary>
    /// Compares the stored date text with today's and, on a new day, resets the counter to 0 first.
    /// Example: a stored earlier date with count 5 resets and returns true, while today's date with
    /// count 4 gives true and with count 5 gives false.
    /// </summary>
    public bool IsRewardAvailable() {

        string dateString = EncryptedPlayerPrefs.GetString("Everyplay.Date", string.Empty);
        int today_count = EncryptedPlayerPrefs.GetInt("Everyplay.Shared", 0);
        string todayString = DateTime.Now.ToString("MM/dd/yyyy");

        if (!todayString.Equals(dateString)) {
            Debug.Log("[ENGAGEMENT MANAGER] - Different dates...");
            EncryptedPlayerPrefs.SetString("Everyplay.Date", todayString);
            EncryptedPlayerPrefs.SetInt("Everyplay.Shared", 0);
            today_count = EncryptedPlayerPrefs.GetInt("Everyplay.Shared", 0);
        }
        // Saves on every call, including when nothing changed.
        EncryptedPlayerPrefs.Save();

        return today_count < 5;
    }

    /// <summary>
    /// Records one obtained reward by stamping today's date and adding one to the stored count;
    /// these are the two keys IsRewardAvailable reads, and it returns false once the count reaches
    /// five.
    /// </summary>
    public void EveryplaySaveTheRewardObtained() {
        string todayString = DateTime.Now.ToString("MM/dd/yyyy");
        EncryptedPlayerPrefs.SetString("Everyplay.Date", todayString);
        EncryptedPlayerPrefs.SetInt("Everyplay.Shared", EncryptedPlayerPrefs.GetInt("Everyplay.Shared", 0) + 1);
        EncryptedPlayerPrefs.Save();
    }

    #endregion

    #endregion

    #region Listeners

    /// <summary>
    /// Every handler added here is removed again in DestroyListeners, so the two lists must stay in
    /// step.
    /// </summary>
    void InitListeners() {
        Everyplay.ReadyForRecording += OnReadyForRecording;
        Everyplay.ReadyForRecording += EveryplayIsReadyEventListener;

        Everyplay.ThumbnailTextureReady += EveryplayThumbnailCreatedHandler;
        Everyplay.ThumbnailReadyAtTextureId += EveryplayThumbnailCreatedWithIDHandler;

        Everyplay.UploadDidStart += UploadDidStart;
        Everyplay.UploadDidProgress += UploadDidProgress;
        Everyplay.UploadDidComplete += UploadDidCompleteDelegate;
        Everyplay.WasClosed += WasClosed;
    }

    void DestroyListeners() {
        Everyplay.ReadyForRecording -= OnReadyForRecording;
        Everyplay.ReadyForRecording -= EveryplayIsReadyEventListener;

        Everyplay.ThumbnailTextureReady -= EveryplayThumbnailCreatedHandler;
        Everyplay.ThumbnailReadyAtTextureId -= EveryplayThumbnailCreatedWithIDHandler;

        Everyplay.UploadDidStart -= UploadDidStart;
        Everyplay.UploadDidProgress -= UploadDidProgress;
        Everyplay.UploadDidComplete -= UploadDidCompleteDelegate;
        Everyplay.WasClosed -= WasClosed;
    }

    #endregion
}
