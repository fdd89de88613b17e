/*
 * Holds game-wide state for menus, matches, economy and skills as one singleton component, and
 * loads most of it on Awake. Awake builds the stadium path list and loads the skill tables. If the
 * stored version marker differs, it moves old plain preferences into encrypted storage, then reads
 * the saved values back, parses the team and player JSON, and turns skill levels into float
 * gameplay values. Coins and gems sit in wrapped fields; animated changes set a target amount plus
 * a flag, and Update moves the value a size-scaled step each frame. Internet-manager events drive
 * a daily-reward check that compares calendar days and shows a reward message a second later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;
using LitJson;

/// <summary>
/// Other scripts reach this component through Singleton&lt;Blackboard&gt;.Instance, and several
/// methods here use that same accessor to reach their own fields. So a second Blackboard in a scene
/// would split the state between the two objects.
/// </summary>
public class Blackboard : Singleton<Blackboard>
{
	public int selectedLeague;
	public int selectedTournament;
	public bool waitingForTheDailyReward;
	public bool updatePricesNeeded;
	public int videosWatchedInShop;
	/// <summary>
	/// Starts true and is never changed in this class, so anything that reads it gets true unless
	/// another script sets it first.
	/// </summary>
	public bool deviceSupportsHighQuality = true;

	public GameMode gameMode = GameMode.None;
	public GameType gameType;
	public Scene sceneToLoad = Scene.None;
	public bool selectingTeam = true;
	/// <summary>
	/// Starts at -1, but Start and ConvertSkillLevels both copy the previous skill-level sum into
	/// it. After launch it therefore holds a real sum that can be compared with totalLevels.
	/// </summary>
	public int previousLevel = -1;

	//player data
	public const string PlayerSpeed = "Player.Speed";
	/// <summary>
	/// Each Player.* key persists one skill's upgrade count. The two load methods read these keys
	/// and the migration writes them, so renaming one would reset that skill's level to 0 for
	/// existing saves.
	/// </summary>
	public const string PlayerKick = "Player.Kick";
	public const string PlayerJump = "Player.Jump";
	public const string PlayerDash = "Player.Dash";
	public const string PlayerPower = "Player.Power";

	//skill keys
	public const string Speed = "SPEED";
	/// <summary>
	/// These keys select the outer entry of userSkills, and the inner key is the level as text. For
	/// example, speedLevel 3 reads userSkills[Speed]["3"] in ConvertSkillLevels.
	/// </summary>
	public const string Jump = "JUMP";
	public const string Dash = "DASH";
	public const string Power = "POWERUP";
	public const string KickX = "KICK_X";
	public const string KickY = "KICK_Y";
	public const string HeadX = "HEAD_X";
	public const string HeadY = "HEAD_Y";

	//AI keys
	public const string AITimeWaiting = "TIMEWAITING";
	public const string AITimeAttacking = "TIMEATTACKING";
	public const string AIMinHeightToJump = "MINHEIGHTTOJUMP";

	/// <summary>
	/// Maps a team tag to its player list. The map is rebuilt from the bundled Players resource on
	/// every LoadPlayersInfo call, and a saved custom player is put at index 0 of the list for
	/// playerTag.
	/// </summary>
	public Dictionary<string, List<PlayerObject>> playersDictionary;
	public Dictionary<string, PlayerObject> customPlayerDictionary;
	/// <summary>
	/// LoadCustomPlayerInfo replaces this with a new empty PlayerObject on every call. If no saved
	/// file exists, it stays that empty object rather than null.
	/// </summary>
	public PlayerObject customPlayer;

	/// <summary>
	/// Array of string maps parsed from the Teams resource by LoadTeams. Each element is one record
	/// of text fields.
	/// </summary>
	public Dictionary<string, string>[] teamsDictionary;
	/// <summary>
	/// Resource paths filled by StadiumPathsLoader. A stadium's index is its insertion order, so
	/// adding or moving an entry shifts every index after it.
	/// </summary>
	public List<string> stadiums; //teams stadiums

	//Menu Variables
	public string userPlayerSelectedTeam;
	public int userPlayerSelectedID;
	public int userEmblemIndexForPreMatch;

	public string cpuPlayerSelectedTeam;
	public int cpuPlayerSelectedID;
	public int cpuEmblemIndexForPreMatch;

	public string userPlayerTeamStadium;
	public string cpuPlayerTeamStadium;

	public Sprite selectedStadiumSprite;
	public string selectedStadiumName;

	public int selectedPowerup;

	public Dictionary<string, string> userPowerUpEntry;		//For the selected player

	public string cpuPowerUpPrivateName;

	//AI data
	public Dictionary<string, Dictionary<string, double>> aiValues;

	//User data
	public Dictionary<string, Dictionary<string, double>> userSkills;
	/// <summary>
	/// After LoadUserSkills this field and userSkills point to the same dictionary, so a change
	/// made through either one is visible through both.
	/// </summary>
	public Dictionary<string, Dictionary<string, double>> userSkillsData;

	//Match data
	public uint userScore;
	/// <summary>
	/// Both scores are unsigned. ScoreDelta therefore subtracts in uint before casting, and a loss
	/// wraps and is then read back as a negative int.
	/// </summary>
	public uint cpuScore;

	//Competition menu
	public int indexTeam;
	public int indexOpponent;
	public int indexSurvival;

	//Powerups data
	public Dictionary<string, string>[] powerUpsDictionary;

	//Menu player data
	public PlayerControllerMenu playerMenu;
	/// <summary>
	/// FinalScores sets this to 100 for a win and 50 for a draw. It leaves it unchanged on a loss,
	/// so a value from an earlier match can remain.
	/// </summary>
	public uint earnedCoins;	

	public int speedLevel;
	public int kickLevel;
	public int jumpLevel;
	public int dashLevel;
	public int powerLevel;
	/// <summary>
	/// Sum of the five skill levels, recomputed by ConvertSkillLevels and
	/// GetPlayerTotalSkillUpgrades. For example, levels 2, 1, 0, 3 and 1 give 7.
	/// </summary>
	public int totalLevels;
	
	//Economy
	public int AchievementFirstMatchValue = 0;
	/// <summary>
	/// Start at 0 and are replaced by the stored values when preferences load, using 0 as the
	/// fallback.
	/// </summary>
	public int AchievementFirstLeagueValue = 0;
	public int AchievementFirstCupValue = 0;
	public int AchievementFirstGoalValue = 0;

	
	//Analytics test
	public int appStartedCounter;
	/// <summary>
	/// Counters read from storage at load and written by the migration under underscore-prefixed
	/// keys.
	/// </summary>
	public int currentMatchesPlayed;
	public int currentWonMatches;
	public int currentLeagues;
	public int currentCups;
	public int currentGoals;
	
	public int FirstLaunchTutorial = 0;
	public bool buyingNoAds = false;
	
	// Date time
	public const string LastDailyRewardAchievedKey = "LastDailyRewardAchieved";
	/// <summary>
	/// Key names for the daily-reward streak index and the date it was last set.
	/// </summary>
	public const string LastDailyRewardDateKey = "LastDailyRewardDate";
	
	/// <summary>
	/// -1 means no reward shown in the current streak. ShowDailyRewardNumber increments before
	/// showing, so the first reward of a streak is shown as 0.
	/// </summary>
	public int lastDailyRewardAchieved = -1;
	/// <summary>
	/// Uses the same dd-MM-yyyy format that ManageDailyReward parses. This default lies many days
	/// before any fetched date, so the first check on a fresh install takes the reset branch.
	/// </summary>
	public string lastDailyRewardDateString = "01-01-1970";

	/// <summary>
	/// Set only by ManageDailyReward in the menu scene. SaveDailyRewardStatus writes it back as the
	/// reward date, so it is null until a menu-scene check has run.
	/// </summary>
	private string nowDateCache;
	
	//Settings
    private const int DefaultCoins = 500;
    /// <summary>
    /// Fallback balances used when no coin or gem entry is stored yet. They are passed through
    /// Encrypt so they match the stored encrypted-string format.
    /// </summary>
    private const int DefaultGems = 10;
    private const int DebugCoins = 99000;
    private const int DebugGems = 9000;

    /// <summary>
    /// Created on first access to coins, not in Awake, so reading coins before Awake still returns
    /// the stored or default balance.
    /// </summary>
    private CryptedData<int> _coins;
    /// <summary>
    /// The getter and setter both create the wrapper from the plain preference entry when it is
    /// missing, so the first access yields the stored value or 500. Assigning only changes the
    /// in-memory value; it reaches storage through UpdatePlayerInformation or the migration.
    /// </summary>
    public int coins { 
        get {
            if (_coins == null)
            {
                _coins = new CryptedData<int>(DecryptInt(PlayerPrefs.GetString(SettingsCoins, Encrypt(DefaultCoins))));
            }
            return _coins.value; 
        } set {
            if (_coins == null)
            {
                _coins = new CryptedData<int>(DecryptInt(PlayerPrefs.GetString(SettingsCoins, Encrypt(DefaultCoins))));
            }
            _coins.value = value;
        } 
    }

    /// <summary>
    /// Gem counterpart of _coins, built lazily in the same way.
    /// </summary>
    private CryptedData<int> _gems;
    /// <summary>
    /// Mirrors coins with a default of 10. The setter changes only memory, and
    /// UpdatePlayerInformation writes the value as an encrypted string.
    /// </summary>
    public int gems { 
        get
        {
            if (_gems == null)
            {
                _gems = new CryptedData<int>(DecryptInt(PlayerPrefs.GetString(SettingsGems, Encrypt(DefaultGems))));
            }
            return _gems.value;
        } set {
            if (_gems == null)
            {
                _gems = new CryptedData<int>(DecryptInt(PlayerPrefs.GetString(SettingsGems, Encrypt(DefaultGems))));
            }
            _gems.value = value;
        } 
    }

	/// <summary>
	/// Loaded with a fallback of 1. UpdatePlayerInformation clamps it to at least 1 before storing.
	/// </summary>
	public int userLevel;
	public int unlockLevel;
	
	public bool soundsEnabled;
	public bool musicEnabled;		
	public bool alertsEnabled;
	public string everyplayThumbnailPath;
	public string language;

	/// <summary>
	/// Preference key names. Coins and gems are stored as encrypted strings, and the three toggles
	/// are stored as bool text compared against true.ToString().
	/// </summary>
	public const string SettingsCoins			= "Settings.Coins";
	public const string SettingsGems			= "Settings.Gems";
	public const string SettingsUserLevel		= "Settings.User.Level";
	public const string SettingsUnlockLevel		= "Settings.Unlock.Level";
	public const string SettingsSounds			= "Settings.Sounds";

	public const string SettingsMusic			= "Settings.Music";
	public const string SettingsAlerts			= "Settings.Alerts";
	public const string SettingsEveryplay		= "Settings.EveryplaySwitch";
	public const string SettingsEveryplayIOS	= "Settings.Everyplay";
	public const string SettingsLanguage		= "Settings.Language";
    public const string SettingsSurvivalRecord  = "Settings.Survival.Record";  
    public const string SettingsVideoButtonEnabled     = "Settings.Video.Button.Enabled";

	public const string AchievementFirstMatch   = "firstMatch";
	public const string AchievementFirstLeague  = "firstLeague";
	public const string AchievementFirstCup     = "firstCup";
	public const string AchievementFirstGoal    = "firstGoal";
	

	//Achievement steps
	public const int skillSteps = 15;

	/// <summary>
	/// One baseline shared by all four animations. Starting a coin or gem animation overwrites it,
	/// and finishing one sets it to 0.
	/// </summary>
	int lastAmountWhenTheTickSoundWasPlayed = -1;
	/// <summary>
	/// -1 is the idle sentinel: AddCoins, SubtractCoins, AddGems and SubtractGems do nothing while
	/// their target is -1.
	/// </summary>
	int finalAmountOfCoins = -1;
	int finalAmountOfGems = -1;

	/// <summary>
	/// Update polls these flags every frame. AddOrSubstractCoinsAnimatingTheLabel sets them and the
	/// step methods clear them once the target is reached.
	/// </summary>
	public bool addCoins = false;
	public bool addGems = false;
	public bool subtractCoins = false;
	public bool substractGems = false;
	
	//Shop
	public const string ShopRate			= "Shop.Rate";
	/// <summary>
	/// Key names for the shop counters below. Both load methods read them and the migration writes
	/// them.
	/// </summary>
	public const string ShopFacebook		= "Shop.Facebook";
	public const string ShopTwitter			= "Shop.Twitter";
	public const string ShopVideoDate		= "Shop.VideoDate";
	public const string ShopVideo			= "Shop.Video";
	public const string ShopReward			= "Shop.Reward";
	public const string RetryVideo			= "Retry.Video";
	public const string DoubleCoins			= "Shop.DoubleCoins";
	public const string NoAds				= "Shop.NoAds";
	/// <summary>
	/// Counters loaded from storage with a fallback of 0.
	/// </summary>
	public int rateDone;
	public int facebookDone;
	public int twitterDone;
	public int videoDone;
	public int videoRetryDone;
	public int rewardDone;
	
	public const string EveryplayVideosShared = "Everyplay.Shared";
	public const string EveryplayDate		= "Everyplay.Date";
	
	public const string CompetitionLeague	= "Competition.League";
	public const string CompetitionCup		= "Competition.Cup";
	
	/// <summary>
	/// Skill prices come from a saved Skills file when one exists, otherwise from the bundled
	/// resource. The level lists are always read from resources.
	/// </summary>
	public List<Dictionary<string, int>> skillPricesList;
	public List<Dictionary<string, int>> shopFreeList;
	public List<Dictionary<string, int>> awardsGoalsList;
	public string skillPricesSavedURL;
	public List<int> awardsFriendlyList;
	public List<int> awardsSurvivalList;
	public List<int> awardsLeagueList;
	public List<int> awardsTournamentList;
	public List<int> userLevelsList;
	public List<int> unlockLevelsList;
	public List<int> awardsDrawList;
	public List<int> dailyRewardList;
	
	//Matches
	public const string MatchGoal			= "Match.Goal";
	public const string MatchFoul			= "Match.Foul";
	public const string MatchSuddeDeath		= "Match.SuddenDeath";
	
	//Splash
	public const string SplashOfficialApp	= "Splash.OfficialApp";
	
	/// <summary>
	/// Key names only; nothing in this class reads or writes them.
	/// </summary>
	public const string LeagueCompletedAndPrizeNotReceived = "LeagueWonAndPrizeNotReceived";
	public const string TournamentCompletedAndPrizeNotReceived = "TournamentWonAndPrizeNotReceived";

	public const string FirstLaunch = "FirstLaunch";
	/// <summary>
	/// Match references kept for other scripts; this class never assigns them.
	/// </summary>
	public Match currentSurvivalMatch;
	public Match currentLeagueMatch;
	public Match currentTournamentMatch;
	
	//Survival
	public int survivalRecord;
	
	//Test ads
	public bool adsStarted = false;
	public bool matchPlayed = false;
	bool returningFromPause;
	
	/// <summary>
	/// Both are reset to 0 in Awake on every launch.
	/// </summary>
	public int clothes;
	public int enemieClothes;

	/// <summary>
	/// The values are explicit. None is 4 and TeamChallenge is 5, so an int stored from this enum
	/// keeps its meaning only if these numbers stay as they are.
	/// </summary>
	public enum GameMode
	{
		Friendly = 0,
		Survival = 1,
		League = 2,
		Tournament = 3,
		None = 4,
		TeamChallenge = 5
	}
	
	public enum GameType
	{
		Offline = 0,
		Online = 1
	}
	
	/// <summary>
	/// Explicit values; the default for sceneToLoad is None, which is 3.
	/// </summary>
	public enum Scene
	{
		Menu = 0,
		Game = 1,
		PreGame = 2,
		None = 3,
	}

	/// <summary>
	/// Language names as plain strings; this class only declares them.
	/// </summary>
	public string[] knownLanguages = new string[] {
		"Arabic",
		"Chinese",
		"English",
		"French",
		"German",
		"Hebrew",
		"Italian",
		"Japanese",
		"Korean",
		"Portuguese",
		"Russian",
		"Spanish"
	};

    /// <summary>
    /// CheckPlayerPrefsVersion compares the stored VERSION entry with APP_SECURED. Any other value,
    /// including the APP_NOTSECURED fallback for a missing entry, starts the migration.
    /// </summary>
    const string APP_SECURED = "1.0.5_secured";
    const string APP_NOTSECURED = "not_secured";
    const string VERSION = "version";

    // Editor stuff
    public int challengeMatchesPlayed;
    /// <summary>
    /// Loaded in Awake with the fallback "PLAYER" and copied into the custom player's nickname by
    /// SaveEditorPlayerToJson.
    /// </summary>
    public string editorPlayerName;

    // Challenge
    public bool teamChallengeWon;
    /// <summary>
    /// Initialised to 2; this class never changes it.
    /// </summary>
    public int challengeMaxMatchesToWin = 2;
    /// <summary>
    /// Loaded in Awake with -1 as the fallback when no entry is stored.
    /// </summary>
    public int playerTeamIndex = -1;
    /// <summary>
    /// Awake replaces this from encrypted storage before LoadPlayersInfo runs. It serves as the
    /// team key for inserting the custom player and as the prefix of that player's ids.
    /// </summary>
    public string playerTag = "Placeholder";

    /// <summary>
    /// Awake sets all four challenge scores to -1, so -1 marks a challenge match that hasn't been
    /// played this session.
    /// </summary>
    public int challengeMatch1PlayerScore;
    public int challengeMatch1CpuScore;

    public int challengeMatch2PlayerScore;
    public int challengeMatch2CpuScore;

    // BRIBERIX advertisement enum
    public enum BRIBERIXAdvertisementStates
    {
        /// <summary>
        /// The field below starts at Shown; this class never changes it.
        /// </summary>
        UpdatingStrings,
        ReadyToShow,
        Shown
    }

    // BRIBERIX advertisement values and keys
    public BRIBERIXAdvertisementStates BRIBERIXAdvertisementState = BRIBERIXAdvertisementStates.Shown;
    /// <summary>
    /// Key name held in a field, not a const; this class never reads or writes it.
    /// </summary>
    public string BRIBERIXAdvertisementStateKey = "LFPADVERTISEMENTSTATE";
    /// <summary>
    /// Preference key for the stored default power-up. Its value field starts at -1, and both load
    /// methods replace it with selectedPowerup when the stored value isn't positive.
    /// </summary>
    public string DefaultPowerUp = "DefaultPowerUp";
    public int DefaultPowerUpValue = -1;

    // Paid in apps
    public const string PaidInApps = "paidInApps";
    /// <summary>
    /// Holds the key text "0"; this class does not use it.
    /// </summary>
    public const string FirstInterstitialWatched = "0";

    /// <summary>
    /// Only the resume side does anything. It marks returningFromPause and asks the internet
    /// manager to check the connection unless the daily-reward message is already showing, and the
    /// handlers subscribed in Awake carry the daily-reward check forward when the manager raises
    /// its events.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
        else
        {
            returningFromPause = true;

            if (!IsDailyRewardAlreadyOpen())
            {
                Singleton<SingletonInternetManager>.Instance.CheckInternetConnectionAsync();
            }
        }
    }

    /// <summary>
    /// The order of steps matters. Skill tables must load before ConvertSkillLevels indexes them.
    /// The version check must run before LoadEncryptedPlayerPrefs so migrated values are there to
    /// read. playerTag must be read before LoadPlayersInfo uses it as a team key.
    /// </summary>
    void Awake()
	{
		clothes=0;
		enemieClothes = 0;

        // Read first because LoadPlayersInfo, further down, uses playerTag to insert the custom
        // player.
        editorPlayerName = EncryptedPlayerPrefs.GetString("EditorPlayerName", "PLAYER");
        playerTeamIndex = EncryptedPlayerPrefs.GetInt("Player_Team_Index", -1);
        playerTag = EncryptedPlayerPrefs.GetString("Player_Tag", "BRIBERIX");
		
		StadiumPathsLoader();

		LoadUserSkills();

        // On a first launch after old storage, this copies plain values into encrypted storage.
        // The next call then reads them back through the normal encrypted path.
        CheckPlayerPrefsVersion();

        LoadEncryptedPlayerPrefs();

		LoadTeams();
		
		LoadPlayersInfo();

		// Needs the skill levels set by LoadEncryptedPlayerPrefs; before that they are still 0.
		ConvertSkillLevels();
	
		// The sound manager receives the loaded toggles inverted, because it holds mute flags.
		Singleton<SoundManager>.Instance.muteSfx = !soundsEnabled;
		Singleton<SoundManager>.Instance.muteMusic = !musicEnabled;

		Singleton<Blackboard>.Instance.challengeMatch1PlayerScore = -1;
		Singleton<Blackboard>.Instance.challengeMatch1CpuScore = -1;
		Singleton<Blackboard>.Instance.challengeMatch2PlayerScore = -1;
		Singleton<Blackboard>.Instance.challengeMatch2CpuScore = -1;

        // Both handlers are removed again in OnDisable and OnDestroy. Removing a delegate that is
        // no longer attached leaves the event unchanged, so running both is harmless.
        Singleton<SingletonInternetManager>.Instance.InternetOrSystemTimeFetched += InternetOrSystemTimeFetched;
        Singleton<SingletonInternetManager>.Instance.InternetOnline += InternetOnline;
	}
	
	/// <summary>
	/// The null check covers shutdown, when the internet manager singleton may already be gone
	/// while this component is being disabled.
	/// </summary>
	void OnDisable()
	{
        if (Singleton<SingletonInternetManager>.Instance != null)
        {
            Singleton<SingletonInternetManager>.Instance.InternetOrSystemTimeFetched -= InternetOrSystemTimeFetched;
            Singleton<SingletonInternetManager>.Instance.InternetOnline -= InternetOnline;
        }
	}

    void OnDestroy()
    {
        if (Singleton<SingletonInternetManager>.Instance != null)
        {
            Singleton<SingletonInternetManager>.Instance.InternetOrSystemTimeFetched -= InternetOrSystemTimeFetched;
            Singleton<SingletonInternetManager>.Instance.InternetOnline -= InternetOnline;
        }
    }

	/// <summary>
	/// Builds a fresh list on each call. The trailing comments give the index each entry gets from
	/// insertion order, with the editor stadium last at 24.
	/// </summary>
	void StadiumPathsLoader() 
	{
		stadiums = new List<string>();
		
		stadiums.Add("Tex/Stadium/Stadium_ATH"); //index 0
		stadiums.Add("Tex/Stadium/Stadium_ATM");//1
		stadiums.Add("Tex/Stadium/Stadium_CEL");//2
		stadiums.Add("Tex/Stadium/Stadium_COR");//3
		stadiums.Add("Tex/Stadium/Stadium_DEP");//4
		stadiums.Add("Tex/Stadium/Stadium_EIB");//5
		stadiums.Add("Tex/Stadium/Stadium_ELC");//6
		stadiums.Add("Tex/Stadium/Stadium_ESP");//7
		stadiums.Add("Tex/Stadium/Stadium_FCB");//8
		stadiums.Add("Tex/Stadium/Stadium_GET");//9
		stadiums.Add("Tex/Stadium/Stadium_GRA");//10
		stadiums.Add("Tex/Stadium/Stadium_LEV");//11
		stadiums.Add("Tex/Stadium/Stadium_MAL");//12
		stadiums.Add("Tex/Stadium/Stadium_RAY");//13
		stadiums.Add("Tex/Stadium/Stadium_RMA");//14
		stadiums.Add("Tex/Stadium/Stadium_RSO");//15
		stadiums.Add("Tex/Stadium/Stadium_SEV");//16
		stadiums.Add("Tex/Stadium/Stadium_UDA");//17
		stadiums.Add("Tex/Stadium/Stadium_VAL");//18
		stadiums.Add("Tex/Stadium/Stadium_VIL");//19

		stadiums.Add("Tex/Stadium/Stadium_ALM");//20
		stadiums.Add("Tex/Stadium/Stadium_BET");//21
		stadiums.Add("Tex/Stadium/Stadium_UDL");//22
		stadiums.Add("Tex/Stadium/Stadium_SPO");//23
		stadiums.Add("Tex/Stadium/Stadium_EDITOR");//24
	}	
	
	/// <summary>
	/// totalLevels was already computed by ConvertSkillLevels in Awake. So previousLevel starts
	/// equal to the current skill sum and no level-up difference shows at launch.
	/// </summary>
	void Start()
	{
		gameType = GameType.Offline;
		
		Singleton<SingletonMessagesCenter>.Instance.matchlostAcumulated = 0;
		
		previousLevel = totalLevels;
		
		AppLaunched();
	}
	
	/// <summary>
	/// Reads the stored launch count, adds one and stores it back. The first-run analytics event
	/// fires only when the count reaches exactly 1, so it fires once per stored install.
	/// </summary>
	public void AppLaunched()
	{
		appStartedCounter = EncryptedPlayerPrefs.GetInt("appStartedCounter", 0);
		appStartedCounter++;
		
		if(appStartedCounter == 1){
			Singleton<SingletonAnalyticsManager>.Instance.DesignFirstRun();
		}
		
		Singleton<SingletonAnalyticsManager>.Instance.DesignStartApp(appStartedCounter);
		
		EncryptedPlayerPrefs.SetInt("appStartedCounter", appStartedCounter);
	}

	/// <summary>
	/// Returns true only when the saved CustomPlayer file exists and has been mapped. Before
	/// mapping, every quoted "Yes" or "No" in the text becomes a JSON boolean, so those flags map
	/// onto bool fields. The replacement applies anywhere in the text, not only to flag fields.
	/// </summary>
	public bool LoadCustomPlayerInfo()
	{
		customPlayer = new PlayerObject();
		
		string customPlayerFileName = "CustomPlayer";
		string customPlayerFileExtension = "json";
		
		if(FileUtils.Exists(customPlayerFileName, customPlayerFileExtension))
		{
			string str = FileUtils.Load(customPlayerFileName, customPlayerFileExtension);
			
			str = str.Replace("\"Yes\"", "true");
			str = str.Replace("\"No\"", "false");
			
			customPlayer = JsonMapper.ToObject<PlayerObject>(str);
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Parses the bundled Teams resource into the array of string maps. A missing resource gives a
	/// null asset, and reading its text then throws.
	/// </summary>
	public void LoadTeams()
	{
		var textAsset = (Resources.Load("Teams", typeof(TextAsset))) as TextAsset;
		teamsDictionary = JsonMapper.ToObject<Dictionary<string, string>[]>(textAsset.text);
	}

    /// <summary>
    /// Each call reparses Players from resources, so the custom player is inserted into a fresh
    /// list. Calling it again, as SaveEditorPlayerToJson does, therefore does not add the custom
    /// player twice.
    /// </summary>
    public void LoadPlayersInfo()
    {
        {
            var playersTextAsset = (TextAsset)Resources.Load("Players", typeof(TextAsset));

            if (playersTextAsset == null)
            {
                Debug.LogError("playersTextAsset is null. Trying to load it again from Resources...");

                playersTextAsset = (TextAsset)Resources.Load("Players", typeof(TextAsset));
            }

            playersDictionary = JsonMapper.ToObject<Dictionary<string, List<PlayerObject>>>(playersTextAsset.text);

            if (playersDictionary == null)
            {
                Debug.LogError("playersDictionary is null. Trying to parse the text asset again...");

                playersDictionary = JsonMapper.ToObject<Dictionary<string, List<PlayerObject>>>(playersTextAsset.text);
            }

            if (playersTextAsset == null)
            {
                Debug.LogError("playersTextAsset is null at the end of the LoadPlayersInfo() method.");
            }
            if (playersDictionary == null)
            {
                Debug.LogError("playersDictionary is null at the end of the LoadPlayersInfo() method.");
            }

            // A Skills file in persistent storage takes precedence over the bundled prices, so
            // saved price data replaces the bundled data from then on.
            if (FileUtils.Exists("Skills", "json"))
            {
                string skillsJsonContent = FileUtils.Load("Skills", "json");
                Debug.Log("Loading Skills prices from persistent data path...");
                skillPricesList = JsonMapper.ToObject<List<Dictionary<string, int>>>(skillsJsonContent);
            }
            else
            {
                Debug.Log("Loading Skills prices from resources...");
                var skillsJsonContent = (TextAsset)Resources.Load("Skills", typeof(TextAsset));
                skillPricesList = JsonMapper.ToObject<List<Dictionary<string, int>>>(skillsJsonContent.text);
            }

            var userLevelsTextAsset = (TextAsset)Resources.Load("UserLevels", typeof(TextAsset));
            userLevelsList = JsonMapper.ToObject<List<int>>(userLevelsTextAsset.text);

            var unlockLevelsTextAsset = (TextAsset)Resources.Load("UnlockLevels", typeof(TextAsset));
            unlockLevelsList = JsonMapper.ToObject<List<int>>(unlockLevelsTextAsset.text);

            // The custom player goes first in its team's list. If playerTag matches no team, the
            // player still loads into customPlayer but appears in no team list.
            if (LoadCustomPlayerInfo())
            {
                List<PlayerObject> teamPlayersList = new List<PlayerObject>();

                if (playersDictionary.TryGetValue(playerTag, out teamPlayersList))
                {
                    teamPlayersList.Insert(0, customPlayer);
                    playersDictionary[playerTag] = teamPlayersList;
                }
                else
                {
                    Debug.Log("Custom player hasn't got a team");
                }
            }
        }
    }

    /// <summary>
    /// Builds the custom player from the editor's static selections, with fixed number 100 and an
    /// id of tag plus number. For example, tag "ABC" gives id "ABC100". It saves the player,
    /// reloads all player data so it is inserted, then points the menu at it. playerMenu must
    /// already be assigned.
    /// </summary>
    public void SaveEditorPlayerToJson ()
    {
        PlayerObject playerObject = new PlayerObject();
        playerObject.TeamId = Singleton<Blackboard>.Instance.playerTag;
        playerObject.Number = 100;
        playerObject.NickName = Singleton<Blackboard>.Instance.editorPlayerName;

        playerObject.PlayerId = Singleton<Blackboard>.Instance.playerTag + playerObject.Number.ToString();
  
        // The editor's skin choice maps to a one-letter code, and any unlisted value falls back to
        // the same letter as White.
        switch(PlayerEditorFather.skinColorSelected)
        {
            case PlayerEditorFather.SkinColor.White:
                {
                    playerObject.SkinColor = "B";
                    break;
                }
            case PlayerEditorFather.SkinColor.Red:
                {
                    playerObject.SkinColor = "R";
                    break;
                }
            case PlayerEditorFather.SkinColor.Brown:
                {
                    playerObject.SkinColor = "M";
                    break;
                }
            case PlayerEditorFather.SkinColor.Black:
                {
                    playerObject.SkinColor = "N";
                    break;
                }
            default:
                {
                    playerObject.SkinColor = "B";
                    break;
                }
        }

        // Removes the resource folder prefix so only the part name is stored. For example,
        // "Tex/BodyParts/Heads/Head3" becomes "Head3".
        playerObject.Head = PlayerEditorFather.headSelected.Replace("Tex/BodyParts/Heads/", string.Empty);
        playerObject.Hair = PlayerEditorFather.hairSelected.Replace("Tex/BodyParts/Hairs/", string.Empty);
        playerObject.Nose = PlayerEditorFather.noseSelected.Replace("Tex/BodyParts/Noses/", string.Empty);
        playerObject.Eyes = PlayerEditorFather.eyesSelected.Replace("Tex/BodyParts/Eyes/", string.Empty);
        playerObject.Mouth = PlayerEditorFather.mouthSelected.Replace("Tex/BodyParts/Mouths/", string.Empty);
        playerObject.Beard = PlayerEditorFather.beardSelected.Replace("Tex/BodyParts/Beards/", string.Empty);

        playerObject.Custom = false;
        
        string newPlayerCreatedJson = JsonMapper.ToJson(playerObject);
        FileUtils.Save(newPlayerCreatedJson, "CustomPlayer", "json"); 

        // The reload reads the file just saved, so afterwards customPlayer is the newly built
        // player parsed back from JSON.
        Singleton<Blackboard>.Instance.LoadPlayersInfo();

        playerMenu.selectedPlayer = customPlayer;
        playerMenu.LoadSelectedPlayer();     
        
    }
	
	
	/* ************************** PlayerPrefs for normal launch ************************** */

    private void CheckPlayerPrefsVersion()
    {
        // A missing marker returns APP_NOTSECURED, which differs from APP_SECURED, so installs
        // without a marker migrate. The migration writes the marker last, so the migration runs
        // once.
        var secured = EncryptedPlayerPrefs.GetString(VERSION, APP_NOTSECURED);

        if (!secured.Equals(APP_SECURED)) // state not secured => migrate
        {
            LoadNotEncryptedPlayerPrefs();

            MigratePlayerPrefsToEncryptedPlayerPrefs();
        }
    }
    /// <summary>
    /// Reads the plain preferences into fields, each with the same fallback as the encrypted
    /// loader. Its only job is to fill values for the migration that follows.
    /// </summary>
    private void LoadNotEncryptedPlayerPrefs()
    {
        coins = DecryptInt(PlayerPrefs.GetString(SettingsCoins, Encrypt(DefaultCoins)));
        gems = DecryptInt(PlayerPrefs.GetString(SettingsGems, Encrypt(DefaultGems)));
        userLevel = PlayerPrefs.GetInt(SettingsUserLevel, 1);
        unlockLevel = PlayerPrefs.GetInt(SettingsUnlockLevel, 0);
        
        rateDone = PlayerPrefs.GetInt(ShopRate, 0);
        facebookDone = PlayerPrefs.GetInt(ShopFacebook, 0);
        twitterDone = PlayerPrefs.GetInt(ShopTwitter, 0);
        videoDone = PlayerPrefs.GetInt(ShopVideo, 0);
        videoRetryDone = PlayerPrefs.GetInt(RetryVideo, 0);
        rewardDone = PlayerPrefs.GetInt(ShopReward, 0);
        
        speedLevel = PlayerPrefs.GetInt(PlayerSpeed, 0);
        kickLevel = PlayerPrefs.GetInt(PlayerKick, 0);
        jumpLevel = PlayerPrefs.GetInt(PlayerJump, 0);
        dashLevel = PlayerPrefs.GetInt(PlayerDash, 0);
        powerLevel = PlayerPrefs.GetInt(PlayerPower, 0);
        
        selectedLeague = PlayerPrefs.GetInt(CompetitionLeague, 0);
        selectedTournament = PlayerPrefs.GetInt(CompetitionCup, 0);
        
        // Toggles are stored as bool text, and only an exact match with true.ToString() counts as
        // enabled. Missing entries default to enabled.
        soundsEnabled = PlayerPrefs.GetString(SettingsSounds, true.ToString()).Equals(true.ToString())? true : false;
        musicEnabled = PlayerPrefs.GetString(SettingsMusic, true.ToString()).Equals(true.ToString())? true : false;
        alertsEnabled = PlayerPrefs.GetString(SettingsAlerts, true.ToString()).Equals(true.ToString())? true : false;
        
        DefaultPowerUpValue = PlayerPrefs.GetInt(DefaultPowerUp, DefaultPowerUpValue);
        
        // A positive stored power-up becomes the selection. Otherwise the current selection is
        // copied into the value, so stored -1 with selectedPowerup 0 gives DefaultPowerUpValue 0.
        if (DefaultPowerUpValue > 0)
        {
            selectedPowerup = DefaultPowerUpValue;
        }
        else
        {
            DefaultPowerUpValue = selectedPowerup;
        }

        //Achievements
        AchievementFirstCupValue = PlayerPrefs.GetInt(AchievementFirstCup, AchievementFirstCupValue);
        AchievementFirstLeagueValue = PlayerPrefs.GetInt(AchievementFirstLeague, AchievementFirstLeagueValue);
        AchievementFirstGoalValue = PlayerPrefs.GetInt(AchievementFirstGoal, AchievementFirstGoalValue);
        AchievementFirstMatchValue = PlayerPrefs.GetInt(AchievementFirstMatch, AchievementFirstMatchValue);

        //Analytics test
        currentWonMatches = PlayerPrefs.GetInt("_currentWonMatches", 0);
        currentLeagues = PlayerPrefs.GetInt("_currentLeagues", 0);
        currentCups = PlayerPrefs.GetInt("_currentCups", 0);
        currentGoals = PlayerPrefs.GetInt("_currentGoals", 0);

        survivalRecord = PlayerPrefs.GetInt(SettingsSurvivalRecord, survivalRecord);

        lastDailyRewardAchieved = PlayerPrefs.GetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
        lastDailyRewardDateString = PlayerPrefs.GetString(LastDailyRewardDateKey, lastDailyRewardDateString);

        FirstLaunchTutorial = PlayerPrefs.GetInt("FirstLaunchTutorial", FirstLaunchTutorial);
    }


    /// <summary>
    /// Fills the runtime fields from encrypted storage. Awake runs this on every launch after any
    /// migration, so it alone decides the live values.
    /// </summary>
    private void LoadEncryptedPlayerPrefs()
    {
        // Coins and gems are encrypted strings inside encrypted preferences. The default encrypted
        // string is used when the key is absent, so a fresh install decodes to 500 coins and 10
        // gems.
        coins = DecryptInt(EncryptedPlayerPrefs.GetString(SettingsCoins, Encrypt(DefaultCoins)));
        gems = DecryptInt(EncryptedPlayerPrefs.GetString(SettingsGems, Encrypt(DefaultGems)));
        userLevel = EncryptedPlayerPrefs.GetInt(SettingsUserLevel, 1);
        unlockLevel = EncryptedPlayerPrefs.GetInt(SettingsUnlockLevel, 0);

        rateDone = EncryptedPlayerPrefs.GetInt(ShopRate, 0);
        facebookDone = EncryptedPlayerPrefs.GetInt(ShopFacebook, 0);
        twitterDone = EncryptedPlayerPrefs.GetInt(ShopTwitter, 0);
        videoDone = EncryptedPlayerPrefs.GetInt(ShopVideo, 0);
        videoRetryDone = EncryptedPlayerPrefs.GetInt(RetryVideo, 0);
        rewardDone = EncryptedPlayerPrefs.GetInt(ShopReward, 0);

        speedLevel = EncryptedPlayerPrefs.GetInt(PlayerSpeed, 0);
        kickLevel = EncryptedPlayerPrefs.GetInt(PlayerKick, 0);
        jumpLevel = EncryptedPlayerPrefs.GetInt(PlayerJump, 0);
        dashLevel = EncryptedPlayerPrefs.GetInt(PlayerDash, 0);
        powerLevel = EncryptedPlayerPrefs.GetInt(PlayerPower, 0);

        selectedLeague = EncryptedPlayerPrefs.GetInt(CompetitionLeague, 0);
        selectedTournament = EncryptedPlayerPrefs.GetInt(CompetitionCup, 0);

        soundsEnabled = EncryptedPlayerPrefs.GetString(SettingsSounds, true.ToString()).Equals(true.ToString()) ? true : false;
        musicEnabled = EncryptedPlayerPrefs.GetString(SettingsMusic, true.ToString()).Equals(true.ToString()) ? true : false;
        alertsEnabled = EncryptedPlayerPrefs.GetString(SettingsAlerts, true.ToString()).Equals(true.ToString()) ? true : false;

        DefaultPowerUpValue = EncryptedPlayerPrefs.GetInt(DefaultPowerUp, DefaultPowerUpValue);

        if (DefaultPowerUpValue > 0)
        {
            selectedPowerup = DefaultPowerUpValue;
        }
        else
        {
            DefaultPowerUpValue = selectedPowerup;
        }

        //Achievements
        AchievementFirstCupValue = EncryptedPlayerPrefs.GetInt(AchievementFirstCup, AchievementFirstCupValue);
        AchievementFirstLeagueValue = EncryptedPlayerPrefs.GetInt(AchievementFirstLeague, AchievementFirstLeagueValue);
        AchievementFirstGoalValue = EncryptedPlayerPrefs.GetInt(AchievementFirstGoal, AchievementFirstGoalValue);
        AchievementFirstMatchValue = EncryptedPlayerPrefs.GetInt(AchievementFirstMatch, AchievementFirstMatchValue);

        //Analytics test
        currentMatchesPlayed = EncryptedPlayerPrefs.GetInt("_currentMatches", 0);
        currentWonMatches = EncryptedPlayerPrefs.GetInt("_currentWonMatches", 0);
        currentLeagues = EncryptedPlayerPrefs.GetInt("_currentLeagues", 0);
        currentCups = EncryptedPlayerPrefs.GetInt("_currentCups", 0);
        currentGoals = EncryptedPlayerPrefs.GetInt("_currentGoals", 0);

        survivalRecord = EncryptedPlayerPrefs.GetInt(SettingsSurvivalRecord, survivalRecord);

        lastDailyRewardAchieved = EncryptedPlayerPrefs.GetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
        lastDailyRewardDateString = EncryptedPlayerPrefs.GetString(LastDailyRewardDateKey, lastDailyRewardDateString);

        FirstLaunchTutorial = EncryptedPlayerPrefs.GetInt("FirstLaunchTutorial", FirstLaunchTutorial);
    }
          
    /// <summary>
    /// Copies the fields loaded from plain preferences into encrypted storage. VERSION is written
    /// last, so if anything throws before that line, the marker stays unset and the migration runs
    /// again on the next launch.
    /// </summary>
    private void MigratePlayerPrefsToEncryptedPlayerPrefs()
    {
        EncryptedPlayerPrefs.SetString(SettingsCoins, Encrypt(coins));
        EncryptedPlayerPrefs.SetString(SettingsGems, Encrypt(gems));
        EncryptedPlayerPrefs.SetInt(SettingsUserLevel, userLevel);
        EncryptedPlayerPrefs.SetInt(SettingsUnlockLevel, unlockLevel);

        EncryptedPlayerPrefs.SetInt(ShopRate, rateDone);
        EncryptedPlayerPrefs.SetInt(ShopFacebook, facebookDone);
        EncryptedPlayerPrefs.SetInt(ShopTwitter, twitterDone);
        EncryptedPlayerPrefs.SetInt(ShopVideo, videoDone);
        EncryptedPlayerPrefs.SetInt(RetryVideo, videoRetryDone);
        EncryptedPlayerPrefs.SetInt(ShopReward, rewardDone);

        EncryptedPlayerPrefs.SetInt(PlayerSpeed, speedLevel);
        EncryptedPlayerPrefs.SetInt(PlayerKick, kickLevel);
        EncryptedPlayerPrefs.SetInt(PlayerJump, jumpLevel);
        EncryptedPlayerPrefs.SetInt(PlayerDash, dashLevel);
        EncryptedPlayerPrefs.SetInt(PlayerPower, powerLevel);

        EncryptedPlayerPrefs.SetInt(CompetitionLeague, selectedLeague);
        EncryptedPlayerPrefs.SetInt(CompetitionCup, selectedTournament);


        EncryptedPlayerPrefs.SetInt(AchievementFirstCup, AchievementFirstCupValue);
        EncryptedPlayerPrefs.SetInt(AchievementFirstLeague, AchievementFirstLeagueValue);
        EncryptedPlayerPrefs.SetInt(AchievementFirstGoal, AchievementFirstGoalValue);
        EncryptedPlayerPrefs.SetInt(AchievementFirstMatch, AchievementFirstMatchValue);

        EncryptedPlayerPrefs.SetInt("_currentMatches", currentMatchesPlayed);
        EncryptedPlayerPrefs.SetInt("_currentWonMatches", currentWonMatches);
        EncryptedPlayerPrefs.SetInt("_currentLeagues", currentLeagues);
        EncryptedPlayerPrefs.SetInt("_currentCups", currentCups);
        EncryptedPlayerPrefs.SetInt("_currentGoals", currentGoals);

        EncryptedPlayerPrefs.SetInt(SettingsSurvivalRecord, survivalRecord);

        EncryptedPlayerPrefs.SetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
        EncryptedPlayerPrefs.SetString(LastDailyRewardDateKey, lastDailyRewardDateString);

        EncryptedPlayerPrefs.SetInt("FirstLaunchTutorial", FirstLaunchTutorial);

        EncryptedPlayerPrefs.SetString(VERSION, APP_SECURED);

    }
	
	/// <summary>
	/// Changes only the alpha of each child SpriteRenderer's material colour and keeps its RGB. A
	/// null root is ignored.
	/// </summary>
	public void SetBatchSpritesAlpha(GameObject menuPlayer, float alpha)
	{
        if(menuPlayer != null) 
        { 
		    SpriteRenderer[] arraySprites = menuPlayer.gameObject.GetComponentsInChildren<SpriteRenderer>();
		
		    for(int i = 0; i < arraySprites.Length; i++)
            {
			    // Reading Renderer.material gives each renderer its own material instance in
			    // Unity, so the alpha change affects only these sprites.
			    arraySprites[i].GetComponent<Renderer>().material.color = new Color(arraySprites[i].GetComponent<Renderer>().material.color.r, arraySprites[i].GetComponent<Renderer>().material.color.g, arraySprites[i].GetComponent<Renderer>().material.color.b, alpha);
		    }
        }
	}

    /// <summary>
    /// Sets alpha on every UITexture under the given root and ignores a null root.
    /// </summary>
    public void SetBatchTexturesAlpha(GameObject menuPlayer, float alpha)
    {
        if(menuPlayer != null) 
        { 
		    UITexture[] arrayTextures = menuPlayer.gameObject.GetComponentsInChildren<UITexture>();
		
		    for(int i = 0; i < arrayTextures.Length; i++)
            {
			    arrayTextures[i].alpha = alpha;
		    }
        }
    }


    /// <summary>
    /// Returns without action when there is no menu HUD or current menu, or when the daily-reward
    /// message is already open. Otherwise it hides the player sprites or editor textures for the
    /// current menu by name, fades the menu out over 0.1 seconds and queues the reward message.
    /// </summary>
    public void ShowDailyReward()
    {
        if (MenuManager.Instance.menuHudInstance != null)
        {
            if (MenuManager.Instance.menuHudInstance.currentMenu != null)
            {
                if (Singleton<SingletonMessagesCenter>.Instance.currentMessageObject != null && Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.name == "MessageDailyReward(Clone)")
                {
                    // Already opened, do nothing
                    return;
                }

                // The menu names are compared as exact strings, so renaming a menu object in the
                // scene stops its sprites from being hidden.
                if (MenuManager.Instance.menuHudInstance.currentMenu.name == "Friendly Team Menu")
                {
                    SetBatchSpritesAlpha(GameObject.FindGameObjectWithTag("Player Menu"), 0);
                    SetBatchSpritesAlpha(GameObject.FindGameObjectWithTag("Enemy Menu"), 0);
                }
                else if (MenuManager.Instance.menuHudInstance.currentMenu.name == "Team Challenge Menu" || MenuManager.Instance.menuHudInstance.currentMenu.name == "Editor Menu")
                {
                    foreach (GameObject player in GameObject.FindGameObjectsWithTag("Editor Menu Player"))
                    {
                        SetBatchSpritesAlpha(player, 0);
                    }

                    SetBatchSpritesAlpha(GameObject.FindGameObjectWithTag ("Editor Menu Enemy"), 0);

                    GameObject[] teamChallengeScrollableElements = GameObject.FindGameObjectsWithTag ("Scrollable Element");

                    for (int i = 0; i < teamChallengeScrollableElements.Length; i++)
                    {
                        SetBatchTexturesAlpha(teamChallengeScrollableElements[i], 0);
                    }
                }


                TweenAlpha.Begin(MenuManager.Instance.menuHud.currentMenu.gameObject, 0.1F, 0);

                // The streak index is advanced inside ShowDailyRewardNumber, not here.
                ShowDailyRewardNumber(lastDailyRewardAchieved);
            }
        }
    }


    /// <summary>
    /// Runs when the internet manager reports it is online and requests the current date unless the
    /// reward message is already showing.
    /// </summary>
    public void InternetOnline()
    {
        if (!IsDailyRewardAlreadyOpen())
        {
            Singleton<SingletonInternetManager>.Instance.GetNistOrSystemDateAsync();
        }
    }

    /// <summary>
    /// Receives the fetched date. When ManageDailyReward reports a reward due, ShowDailyReward is
    /// invoked by name one second later; that name must stay in step with the method name.
    /// </summary>
    private void InternetOrSystemTimeFetched(DateTime timeFetched)
    {
        if (!IsDailyRewardAlreadyOpen())
        {
            if (ManageDailyReward(timeFetched))
            {
                Invoke("ShowDailyReward", 1);
            }
        }
    }

    /// <summary>
    /// Matches the message center's current object by its instantiated clone name.
    /// </summary>
    private bool IsDailyRewardAlreadyOpen()
    {
        if (Singleton<SingletonMessagesCenter>.Instance.currentMessageObject != null && Singleton<SingletonMessagesCenter>.Instance.currentMessageObject.name == "MessageDailyReward(Clone)")
        {
            // Already opened, do nothing
            Debug.LogWarning("Daily reward already open");
            return true;
        }
        return false;
    }

    // It returns true if the player gets the daily reward
    public bool ManageDailyReward(DateTime now)
    {
        if (Application.loadedLevelName == "Menu Scene")
        {

            string nowString = now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);

            DateTime nowDate = DateTime.ParseExact(nowString, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            // Kept so SaveDailyRewardStatus can store today's date once the reward has been
            // handled.
            nowDateCache = nowString;

            // The stored values are reread each time, so changes written since launch are used
            // rather than the fields loaded in Awake.
            lastDailyRewardAchieved = EncryptedPlayerPrefs.GetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
            lastDailyRewardDateString = EncryptedPlayerPrefs.GetString(LastDailyRewardDateKey, lastDailyRewardDateString);

            DateTime lastDailyRewardDate = DateTime.ParseExact(lastDailyRewardDateString, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            TimeSpan timeSpan = nowDate.Subtract(lastDailyRewardDate);
            int days = Math.Abs(Mathf.FloorToInt((float)timeSpan.TotalDays));

            if (days == 1 || days == -1)
            {
                return true;
            }
            else if (days > 1 || days < 0)
            {
                ResetDailyRewardCounter(nowString);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            waitingForTheDailyReward = false;
            return false;
        }
    }

    /// <summary>
    /// Sets the index to -1 and stores today's date at once, so the next ShowDailyRewardNumber
    /// shows reward 0.
    /// </summary>
    private void ResetDailyRewardCounter(string now)
    {
        lastDailyRewardAchieved = -1;
        EncryptedPlayerPrefs.SetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
        EncryptedPlayerPrefs.SetString(LastDailyRewardDateKey, now);
    }

    /// <summary>
    /// Advances the streak index in memory only, for example -1 to 0 or 2 to 3, and sends it as
    /// text in the message. It is not stored until SaveDailyRewardStatus runs.
    /// </summary>
    private void ShowDailyRewardNumber(int previousRewardAchieved)
    {
        lastDailyRewardAchieved++;

        Message dailyRewardMessage = new Message();
        dailyRewardMessage.Type = Message.MessageType.DailyReward;
        dailyRewardMessage.param1 = lastDailyRewardAchieved.ToString();

        Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(dailyRewardMessage);
    }

    /// <summary>
    /// Writes the current streak index with the date cached by the last ManageDailyReward call.
    /// </summary>
    public void SaveDailyRewardStatus()
    {
        EncryptedPlayerPrefs.SetInt(LastDailyRewardAchievedKey, lastDailyRewardAchieved);
        EncryptedPlayerPrefs.SetString(LastDailyRewardDateKey, nowDateCache);
    }


    /// <summary>
    /// The coins parameter hides the property, which is why the property is reached through this.
    /// If an animation for the same currency is running, the value first snaps to its target so
    /// calls add up. For example, 1000 animating to 1500 plus a new add of 200 sets 1500 and then
    /// targets 1700.
    /// </summary>
    public void AddOrSubstractCoinsAnimatingTheLabel(bool coins, bool add, int amount)
    {
        if (coins)
        {
            if (add)
            {
                if (addCoins || subtractCoins)
                    {
                        addCoins = false;
                        subtractCoins = false;
                        this.coins = finalAmountOfCoins;
                    }

                    finalAmountOfCoins = this.coins + amount;
                    lastAmountWhenTheTickSoundWasPlayed = this.coins;
                    addCoins = true;
            }

            else
            {
                if (addCoins || subtractCoins)
                    {
                        addCoins = false;
                        subtractCoins = false;
                        this.coins = finalAmountOfCoins;
                    }

                    finalAmountOfCoins = this.coins - amount;
                    lastAmountWhenTheTickSoundWasPlayed = this.coins;
                    subtractCoins = true;
            }
        }

        else
        {
            if (add)
            {
                if (addGems || substractGems)
                    {
                        addGems = false;
                        substractGems = false;
                        this.gems = finalAmountOfGems;
                    }

                    
                    lastAmountWhenTheTickSoundWasPlayed = this.gems;

                    finalAmountOfGems = this.gems + amount;
                    addGems = true;
            }

            else
            {
                if (addGems || substractGems)
                    {
                        addGems = false;
                        substractGems = false;
                        this.gems = finalAmountOfGems;
                    }
                    
                    lastAmountWhenTheTickSoundWasPlayed = this.gems;

                    finalAmountOfGems = this.gems - amount;
                    substractGems = true;
            }

        }
    }

	/// <summary>
	/// Changes gems at once without animation. It then refreshes the player info through the game
	/// manager in Main Scene and through the menu manager elsewhere.
	/// </summary>
	public void AddGemsInmediate(int delta)
	{
		this.gems = this.gems + delta;

        if (Application.loadedLevelName == "Main Scene")
        {
            GameManager.Instance.UpdatePlayerInformation();
		}
        else
        {
			MenuManager.Instance.UpdatePlayerInformation();
		}
	}
	
	/// <summary>
	/// Picks the per-frame step from the remaining distance. Over 100000 gives 50000, over 10000
	/// gives 5000, over 1000 gives 500, over 100 gives 50, and anything else gives 5. A remaining
	/// 2300 moves 500 per frame until it drops to 1000 or below.
	/// </summary>
	int CalculateTheDeltaToAddCoins()
	{
		int delta = -1;
		
		if (Math.Abs(this.finalAmountOfCoins - this.coins) > 100000)
			{
				delta = 50000;
			}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 10000)
				{
					delta = 5000;
				}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 1000)
				{
					delta = 500;
				}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 100)
				{
					delta = 50;
				}
				else
				{
					delta = 5;
				}
			
		return delta;
	}
	
	/// <summary>
	/// A tick sound and label refresh happen only once coins pass the last tick value by more than
	/// two steps. With delta 50 from 1000, ticks come at 1150, then 1300, so the sound plays about
	/// every third frame.
	/// </summary>
	void AddCoinsWithDelta(int delta)
	{
		
		if (Math.Abs(delta - this.coins) < this.finalAmountOfCoins)
		{
			this.coins = this.coins + delta;
			if (this.coins > this.lastAmountWhenTheTickSoundWasPlayed + delta * 2f)
			{
				this.lastAmountWhenTheTickSoundWasPlayed = this.coins;
				Singleton<SoundManager>.Instance.playSfx("FX_Menu_Score_Adding_Money");

                if (MenuManager.Instance != null)
                {
				    MenuManager.Instance.UpdatePlayerInformation();
				}
                else
                {
                    Debug.LogError("MENU MANAGER IS NULL ADDING COINS.");
                }
			}
		}
		else
		{
			this.coins = this.finalAmountOfCoins;
		}
		
		// Reaching the target ends the animation: the target returns to the -1 sentinel, the flag
		// clears and the label gets a final refresh.
		if (this.coins == this.finalAmountOfCoins)
		{
			this.lastAmountWhenTheTickSoundWasPlayed = 0;
			this.finalAmountOfCoins = -1;
			addCoins = false;

            if (MenuManager.Instance != null)
            {
                MenuManager.Instance.UpdatePlayerInformation();
            }
            else
            {
                Debug.LogError("MENU MANAGER IS NULL ADDING COINS.");
            }
		}
	}
	
	/// <summary>
	/// The sentinel check keeps a stale flag from stepping toward -1.
	/// </summary>
	void AddCoins()
	{
		if (this.finalAmountOfCoins != -1)
		{
			int delta = CalculateTheDeltaToAddCoins();
			
			AddCoinsWithDelta(delta);
		}
	}
	
	/// <summary>
	/// Uses the same distance thresholds as the add case, so spending and earning animate at the
	/// same speed.
	/// </summary>
	int CalculateTheDeltaToSubtractCoins()
	{
		int delta = -1;
			
			if (Math.Abs(this.finalAmountOfCoins - this.coins) > 100000)
			{
				delta = 50000;
			}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 10000)
				{
					delta = 5000;
				}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 1000)
				{
					delta = 500;
				}
			else
				if (Math.Abs(this.finalAmountOfCoins - this.coins) > 100)
				{
					delta = 50;
				}
				else
				{
					delta = 5;
				}
			
		return delta;
	}
	
	/// <summary>
	/// Steps down only while the new value stays above both 0 and the target; otherwise it snaps to
	/// the target, so it never goes past it. From 120 toward 100 with delta 5 it goes 115, 110,
	/// 105, and then 100 by snapping.
	/// </summary>
	void SubtractCoinsWithDelta(int delta)
	{
		
		if (this.coins - delta > 0 && this.coins - delta > this.finalAmountOfCoins)
		{
			this.coins = this.coins - delta;
			if (this.coins < this.lastAmountWhenTheTickSoundWasPlayed - delta * 2f)
			{
				this.lastAmountWhenTheTickSoundWasPlayed = this.coins;
				Singleton<SoundManager>.Instance.playSfx("FX_Menu_Score_Substracting_Money");
				
				if (MenuManager.Instance != null)
				{
					MenuManager.Instance.UpdatePlayerInformation();
				}
				else
				{
					Debug.LogError("MENU MANAGER IS NULL SUBSTRACTING COINS.");
				}
			}
		}
		else
		{
			this.coins = this.finalAmountOfCoins;
		}
		
		if (this.coins == this.finalAmountOfCoins)
		{
			this.lastAmountWhenTheTickSoundWasPlayed = 0;
			this.finalAmountOfCoins = -1;
			subtractCoins = false;
			
			if (MenuManager.Instance != null)
			{
				MenuManager.Instance.UpdatePlayerInformation();
			}
			else
			{
				Debug.LogError("MENU MANAGER IS NULL SUBSTRACTING COINS.");
			}
		}
	}
	
	/// <summary>
	/// Does nothing while the target is the -1 sentinel.
	/// </summary>
	void SubtractCoins()
	{
		if (this.finalAmountOfCoins != -1)
		{
			int delta = CalculateTheDeltaToSubtractCoins();
			
			SubtractCoinsWithDelta(delta);
		}
	}
	
	/// <summary>
	/// Gems use smaller thresholds than coins: over 1000 remaining steps 500, over 100 steps 50,
	/// and anything else steps 5.
	/// </summary>
	int CalculateTheDeltaToAddGems()
	{
		int delta = -1;
		
		if (Math.Abs(this.finalAmountOfGems - this.gems) > 1000)
		{
			delta = 500;
		}
		else
			if (Math.Abs(this.finalAmountOfGems - this.gems) > 100)
			{
				delta = 50;
			}
			else
			{
				delta = 5;
			}
		
		return delta;
	}
	
	/// <summary>
	/// Uses the same tick spacing and completion rules as AddCoinsWithDelta, but on gems and their
	/// target.
	/// </summary>
	void AddGemsWithDelta(int delta)
	{
		
		if (Math.Abs(delta - this.gems) < this.finalAmountOfGems)
		{
			this.gems = this.gems + delta;
			if (this.gems > this.lastAmountWhenTheTickSoundWasPlayed + delta * 2f)
			{
				this.lastAmountWhenTheTickSoundWasPlayed = this.gems;
				Singleton<SoundManager>.Instance.playSfx("FX_Menu_Score_Adding_Money");

                if (MenuManager.Instance != null)
                {
				    MenuManager.Instance.UpdatePlayerInformation();
				}
                else
                {
                    Debug.LogError("MENU MANAGER IS NULL ADDING GEMS.");
                }
			}
		}
		else
		{
			this.gems = this.finalAmountOfGems;
		}
		
		if (this.gems == this.finalAmountOfGems)
		{
			this.lastAmountWhenTheTickSoundWasPlayed = 0;
			this.finalAmountOfGems = -1;
			addGems = false;

            if (MenuManager.Instance != null)
            {
                MenuManager.Instance.UpdatePlayerInformation();
            }
            else
            {
                Debug.LogError("MENU MANAGER IS NULL ADDING GEMS.");
            }
		}
	}
	
	/// <summary>
	/// Does nothing while the gem target is the -1 sentinel.
	/// </summary>
	void AddGems()
	{
		if (this.finalAmountOfGems != -1)
		{
			int delta = CalculateTheDeltaToAddGems();
			
			AddGemsWithDelta(delta);
		}
	}

	
	/// <summary>
	/// Large steps apply only when both the target and the current gems are positive. Spending down
	/// to 0 therefore always moves 5 per frame, so 500 gems take 100 frames.
	/// </summary>
	int CalculateDeltaToSubtractGems()
	{
		int delta = -1;
		
		if (finalAmountOfGems > 0 && gems > 0 && Math.Abs(this.finalAmountOfGems - this.gems) > 1000)
			{
				delta = 500;
			}
			else
				if (finalAmountOfGems > 0 && gems > 0 && Math.Abs(this.finalAmountOfGems - this.gems) > 100)
				{
					delta = 50;
				}
				else
				{
					delta = 5;
				}
			
		
		return delta;
	}
	
	/// <summary>
	/// Steps stop above 0 and above the target, and the last step snaps. The tick sound is skipped
	/// while an add-gems animation is flagged.
	/// </summary>
	void SubtractGemsWithDelta(int delta)
	{
		
		if (this.gems - delta > 0 && this.gems - delta > this.finalAmountOfGems)
		{
			this.gems = this.gems - delta;
			if (this.gems < this.lastAmountWhenTheTickSoundWasPlayed - delta * 2f && !addGems)
			{
				this.lastAmountWhenTheTickSoundWasPlayed = this.gems;
				Singleton<SoundManager>.Instance.playSfx("FX_Menu_Score_Substracting_Money");
				
				if (MenuManager.Instance != null)
				{
					MenuManager.Instance.UpdatePlayerInformation();
				}
				else
				{
					Debug.LogError("MENU MANAGER IS NULL SUBSTRACTING GEMS.");
				}
			}
		}
		else
		{
			this.gems = this.finalAmountOfGems;
		}
		
		// Refreshes the label every frame during the animation, not only on tick frames.
		MenuManager.Instance.UpdatePlayerInformation();
		
		if (this.gems == this.finalAmountOfGems)
		{
			this.lastAmountWhenTheTickSoundWasPlayed = 0;
			this.finalAmountOfGems = -1;
			substractGems = false;
			
			if (MenuManager.Instance != null)
			{
				MenuManager.Instance.UpdatePlayerInformation();
			}
			else
			{
				Debug.LogError("MENU MANAGER IS NULL SUBSTRACTING GEMS.");
			}
		}
	}
	
	void SubtractGems()
	{
		if (this.finalAmountOfGems != -1)
		{
			int delta = CalculateDeltaToSubtractGems();
			
			SubtractGemsWithDelta(delta);
		}
	}
	
	/// <summary>
	/// Steps each flagged animation once per frame. Starting an animation clears both flags for
	/// that currency, so add and subtract don't run together for the same currency.
	/// </summary>
	void Update() {
		
		if (addCoins)
		{
			AddCoins();
		}
		
		if (subtractCoins)
		{
			SubtractCoins();
		}
		
		if (addGems)
		{
			AddGems();
		}
		
		if (substractGems)
		{
			SubtractGems();
		}
	}

	/// <summary>
	/// Persists level, coins, gems and the league and cup selection, then flushes storage.
	/// userLevel is clamped to at least 1 before it is stored. During an animation the coins stored
	/// are the in-between value reached so far.
	/// </summary>
	public void UpdatePlayerInformation()
	{
		bool levelUp = false;
		
		if (Singleton<Blackboard>.Instance.userLevel > EncryptedPlayerPrefs.GetInt(Blackboard.SettingsUserLevel, 1))
		{
			levelUp = true;
		}
		if (Singleton<Blackboard>.Instance.userLevel < 1)
		{
		    Singleton<Blackboard>.Instance.userLevel = 1;
		}
		EncryptedPlayerPrefs.SetInt(SettingsUserLevel, Singleton<Blackboard>.Instance.userLevel);	
		
		EncryptedPlayerPrefs.SetString(SettingsCoins, Singleton<Blackboard>.Instance.Encrypt(Singleton<Blackboard>.Instance.coins));
		EncryptedPlayerPrefs.SetString(SettingsGems, Singleton<Blackboard>.Instance.Encrypt(Singleton<Blackboard>.Instance.gems));
		
		EncryptedPlayerPrefs.SetInt(CompetitionLeague, Singleton<Blackboard>.Instance.selectedLeague);
		EncryptedPlayerPrefs.SetInt(CompetitionCup, Singleton<Blackboard>.Instance.selectedTournament);		
		
		EncryptedPlayerPrefs.Save();
	}
	
	/// <summary>
	/// Stores both scores; a win sets 100 earned coins and a draw sets 50.
	/// </summary>
	public void FinalScores(uint user, uint cpu)
	{
		userScore = user;
		cpuScore = cpu;
		
		if (userScore > cpuScore)
		{
			earnedCoins = 100;
		}
		else
			if (userScore == cpuScore)
		{
			earnedCoins = 50;
		}
	}
	
	/// <summary>
	/// The subtraction happens in uint before the cast. In C#'s default unchecked context, 1 minus
	/// 3 wraps to 4294967294, which becomes -2 as an int.
	/// </summary>
	public int ScoreDelta()
	{
		return (int)(userScore - cpuScore);
	}
	
	public void SetGameType(GameType type)
	{
		gameType = type;
	}
	
	/// <summary>
	/// On first run it copies the bundled UserSkills table to a persistent file. Later launches
	/// read that file, so edits to the saved file override the bundled table.
	/// </summary>
	void LoadUserSkills()
	{
		if (!FileUtils.Exists("UserSkillsData", "json"))
		{
			Debug.Log("Creating User Skills Data json file...");

			var userSkillsTextAsset = (TextAsset)Resources.Load("UserSkills", typeof(TextAsset));
			userSkillsData = JsonMapper.ToObject<Dictionary<string, Dictionary<string, double>>>(userSkillsTextAsset.text);
			string dictionarySavedJson = LitJson.JsonMapper.ToJson(userSkillsData);
			Debug.Log("Saving User Skills Data Json...");
			FileUtils.Save(dictionarySavedJson, "UserSkillsData", "json");	
		}
		else
		{
			userSkillsData = JsonMapper.ToObject<Dictionary<string, Dictionary<string, double>>>(FileUtils.Load("UserSkillsData", "json"));
		}
		
		userSkills = userSkillsData;
	}
	
	/// <summary>
	/// previousLevel gets the old sum before totalLevels is recomputed, so callers can compare the
	/// two. Each float comes from the skill table at the level's text key; a level missing from the
	/// table throws KeyNotFoundException. Headbutt values are indexed by kickLevel.
	/// </summary>
	public void ConvertSkillLevels()
	{
		previousLevel = totalLevels;
		
		totalLevels = speedLevel + kickLevel + jumpLevel + dashLevel + powerLevel;

		speed = (float)userSkills[Speed][speedLevel.ToString()];
		
		kick.x = (float)userSkills[KickX][kickLevel.ToString()];
		kick.y = (float)userSkills[KickY][kickLevel.ToString()];
		
		headbutt.x = (float)userSkills[HeadX][kickLevel.ToString()];
		headbutt.y = (float)userSkills[HeadY][kickLevel.ToString()];
		
		jump = (float)userSkills[Jump][jumpLevel.ToString()];
		
		dash = (float)userSkills[Dash][dashLevel.ToString()];
		
		power = (float)userSkills[Power][powerLevel.ToString()];
		
		//Player Analytics
		Singleton<SingletonAnalyticsManager>.Instance.PlayerSkillLevel(totalLevels);
	}

	/// <summary>
	/// Recomputes and stores the sum as well as returning it, without touching previousLevel.
	/// </summary>
	public int GetPlayerTotalSkillUpgrades()
	{
		totalLevels = speedLevel + kickLevel + jumpLevel + dashLevel + powerLevel;

		return totalLevels;
	}

	/// <summary>
	/// Levels 1 to 9 map to fixed titles. Any other value, including 0, negatives and 10 and above,
	/// gets the default title.
	/// </summary>
	public string UserLevelName()
	{
		string levelName;

		switch (userLevel)
		{
			case 1:
				levelName = "Newbie";
				break;
			case 2:
				levelName = "Amateur";
				break;
			case 3:
				levelName = "Rookie";
				break;
			case 4:
				levelName = "Pro";
				break;
			case 5:
				levelName = "Master";
				break;
			case 6:
				levelName = "Champion";
				break;
			case 7:
				levelName = "All-Star";
				break;
			case 8:
				levelName = "Legend";
				break;
			case 9:
				levelName = "World";
				break;
			default:
				levelName = "Head Soccer";
				break;
		}

		return levelName;
	}

	/// <summary>
	/// These starting values hold until ConvertSkillLevels replaces them with table values in
	/// Awake. Power starts at PowerMax.
	/// </summary>
	public float speed = SpeedMin;
	public Vector2 kick = new Vector2(KickMinX, KickMinY);
	public Vector2 headbutt = new Vector2(HeadMinX, HeadMinY);

	public float jump = JumpMin;
	public float dash = DashMin;
	public float power = PowerMax;
	
	/// <summary>
	/// AI tuning values start at the Worst constants; nothing in this class changes them.
	/// </summary>
	public float maxDistanceToJump = WorstMaxDistanceToJump;
	public float maxHeightToJump = WorstMaxHeightToJump;
	public float timeWaiting = WorstTimeWaiting;
	public float timeAttacking = WorstTimeAttacking;

	#region Hardcoded stuff
	/// <summary>
	/// Fixed Min and Max bounds for each skill; only the Min fields and PowerMax are used here, as
	/// starting values.
	/// </summary>
	public const float SpeedMin = 2.25f;
	public const float SpeedMax = 4f;
	
	public const float KickMinX = 5.5f;
	public const float KickMaxX = 8.5f;
	
	public const float HeadMinX = 10f;
	public const float HeadMaxX = 13f;
	
	public const float KickMinY = 4f;
	public const float KickMaxY = 7f; 
	
	public const float HeadMinY = 4f;
	public const float HeadMaxY = 0.1f;
	
	public const float JumpMin = 3.25f;
	public const float JumpMax = 5f;
	
	public const float DashMin = 6f;
	public const float DashMax = 8.5f;
	
	public const float PowerMin = 15f;
	public const float PowerMax = 30f;

	public const float WorstMaxHeightToJump = 1.75f;
	public const float BestMaxHeightToJump = 2.25f;
	
	public const float WorstMaxDistanceToJump = 1f;
	public const float BestMaxDistanceToJump = 1.75f;

	public const float BestTimeWaiting = 0.1f;
	public const string WatchVideoToRetryTournament = "Watch.Video.To.Retry.Tournament";
	public const string WatchVideoToRetryLeague = "Watch.Video.To.Retry.League";
	public const string TriesTournament = "Tries.Tournament";
	public const string TriesLeague = "Tries.League";
	public const float WorstTimeWaiting = 0.6f;	
	
	public const float BestTimeAttacking = 2f;
	public const float WorstTimeAttacking = 0.5f;	
	#endregion

	/// <summary>
	/// Encrypt and DecryptInt both call this, so stored coin and gem strings decode only under the
	/// same key.
	/// </summary>
	public string GetEncryptionKey()
	{
		return "ENCRYPTION_KEY_PLACEHOLDER";
	}
	
	/// <summary>
	/// Turns the integer into decimal text before encrypting, which DecryptInt reverses with
	/// int.Parse.
	/// </summary>
	public string Encrypt(int data)
	{
		return ElmeNex.Utils.Encryption.SimpleEncryptFromString (data.ToString(), GetEncryptionKey());
	}
	
	/// <summary>
	/// int.Parse throws FormatException if the decrypted text isn't an integer. That exception
	/// would surface from the coins and gems getters and from the load methods.
	/// </summary>
	public int DecryptInt(string encryptData)
	{
		return int.Parse(ElmeNex.Utils.Encryption.SimpleDecryptToString(encryptData, GetEncryptionKey()));
	}
}
