/*
 * Sets up and runs the main menu. Awake runs a fixed chain of steps: language, social login, saved
 * settings, audio clip lists, and JSON data for power-ups, AI values, leagues, tournaments, teams,
 * shop and awards. Most of the results go into the shared Blackboard singleton. After that, NGUI
 * button handlers flip settings checkboxes and save them through EncryptedPlayerPrefs. Other
 * methods center the team, opponent and survival emblem scroll views by team index and start
 * league, tournament and survival matches through CompetitionManager. Other components reach this
 * object through the static Instance and subscribe to its events, while teamsIdList positions
 * double as the emblem grid child indices.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ZennoTix.Audio;
using LitJson;
using GameSparks.Api.Responses;
using ElmeNex.HeadSoccer.Social.Identity;
using ElmeNex.HeadSoccer.Social.Gaming;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;
using ZennoTix.Social;
using Heyzap;
using Prime31;

/// <summary>
/// Scene-level component reached through the static Instance property. Most of its public methods
/// are NGUI button callbacks or calls made by other menu scripts after Awake has filled the team,
/// power-up and competition lists.
/// </summary>
public class MenuManager : MonoBehaviour
{
	//------------------ References ------------------
	public GameObject alertsCheckbox;
	/// <summary>
	/// Each settings checkbox object must have children named Checkmark and Background. The
	/// handlers below show one child and hide the other directly instead of reading UIToggle state.
	/// </summary>
	public GameObject musicCheckbox;
	public GameObject soundsCheckbox;
	public GameObject everyplayCheckbox;
	public GameObject gamepadCheckbox;
	/// <summary>
	/// languageSelector and the settings checkboxes are shown in turn by
	/// ChooseLanguageButtonPressed. Whether alertsCheckbox is active is the only test used to tell
	/// which view is currently up.
	/// </summary>
	public GameObject languageSelector;
	public GameObject languageButton;

	/// <summary>
	/// The parent of each of these grids carries a UIPanel and possibly a SpringPanel. Centering a
	/// team sets that parent's x to -index * emblemCellWidth and its clipOffset x to +index *
	/// emblemCellWidth.
	/// </summary>
	public GameObject teamsScrollViewGrid;
	public GameObject opponentsScrollViewGrid;
	public GameObject playersScrollViewGrid;
	public GameObject survivalScrollViewGrid;

	/// <summary>
	/// Cup prefabs built by LoadLeagueInfo and LoadTournamentInfo are parented to these grids and
	/// laid out left to right. The league table grid instead receives one row per team, stacked
	/// downwards.
	/// </summary>
	public GameObject leagueCupScrollViewGrid;
	public GameObject leagueTableScrollViewGrid;
	public GameObject tournamentCupScrollViewGrid;
	public GameObject tournamentTableScrollViewGrid;

	public GameObject powerupsScrollViewGrid;

    public GameObject speedSlider;
    public GameObject kickSlider;
    public GameObject jumpSlider;
    public GameObject dashSlider;

	public GameObject playerSelectionTitle;

	public GameObject survivalRecord;

    public GameObject opponentEmblem;
	public GameObject opponentPlayer;
	public GameObject userEmblem;
	public GameObject userEmblemSingle;
	public GameObject userPlayer;
	public GameObject userPlayerSingle;

	/// <summary>
	/// A value of -1 means no equipment is being unlocked. SetEquipmentUnlocking writes either the
	/// player or the CPU copy and mirrors it here, so this field holds whichever of the two was
	/// written last.
	/// </summary>
	public int equipmentUnlocking = -1;
	public int equipmentUnlockingPlayer = -1;
	public int equipmentUnlockingCpu = -1;

	public bool unlockCupMessageLoaded = false;

	//------------------ 
	/*
	 * All the list are ordered with the same standard to all the application
	 * The info for the teams is :
	 * key:
	 * teamsIdList index
	 * value:
	 * teamsNamesList index
	 */
	//LISTS
	public List<string> teamsIdList = new List<string>();
	/// <summary>
	/// Filled together with teamsIdList by LoadTeamsInfoAndUpdateNgui. A position in teamsIdList is
	/// also the child index in each emblem grid and the value kept in Blackboard.indexTeam,
	/// indexOpponent and indexSurvival.
	/// </summary>
	public List<string> teamsNamesList = new List<string>();

	//--
	public List<PlayerObject> playersOfTheUserTeam;
	/// <summary>
	/// Both player lists are taken from Blackboard.playersDictionary by DetectTeams. DetectPlayers
	/// then indexes them, so they must be non-null and hold at least one player.
	/// </summary>
	public List<PlayerObject> playersOfTheCPUTeam;

	/// <summary>
	/// Position of the selected team id in teamsIdList, set by DetectTeams. It becomes -1 when the
	/// id is absent, because FirstOrDefault yields null and IndexOf(null) finds nothing.
	/// </summary>
	public int userEmblemIndex;
	public int cpuEmblemIndex;

	/// <summary>
	/// Positions inside playersOfTheUserTeam and playersOfTheCPUTeam. DetectPlayers never leaves
	/// them at -1; an unknown player falls back to position 0.
	/// </summary>
	public int userPlayerIndex;
	public int cpuPlayerIndex;

	public bool isPlayerLocked = false;
	public bool isCpuLocked = false;

	/// <summary>
	/// Loaded from EncryptedPlayerPrefs in Start by LoadEquipmentUnlocked and set to true by
	/// SetEquipmentUnlocked.
	/// </summary>
	public bool secondEquipmentUnlocked = false;
	public bool thirdEquipmentUnlocked = false;

	public bool editorPlayerIsSaved = false;

	public List<PlayerObject> playersList;

	public List<LeagueCup> leagueList = new List<LeagueCup>();

	public List<TournamentCup> tournamentList = new List<TournamentCup>();

	/// <summary>
	/// Parsed from the PowerUpsData resource. Each entry is a string map with at least the keys id
	/// and locked, and locked is overwritten from the saved LockedPowerUps file on later launches.
	/// </summary>
	public List<Dictionary<string, string>> powerupsList;

	public List<Dictionary<string, string>> teamsJsonList;

	public List<Dictionary<string, string>> teamsAndPowerupsList;

	/// <summary>
	/// Locked flags in the same order as powerupsList, saved to disk as a JSON array of booleans
	/// named LockedPowerUps.
	/// </summary>
	public List<bool> powerupStatus;

	/// <summary>
	/// Per-key tables of numbers read from AIValuesData.json (or the AIValues resource on first
	/// run) and handed to Blackboard.aiValues.
	/// </summary>
	public Dictionary<string, Dictionary<string,double>> aiValuesData;

	public TeamsDisplayer teamsDisplayer;

	//Events
	public event System.Action OnLanguageChange;
	/// <summary>
	/// Every raiser in this class checks for null before invoking, so raising an event with no
	/// subscribers does nothing.
	/// </summary>
	public event System.Action OnGameModeChange;
	public event System.Action OnLeagueChange;
	public event System.Action OnTournamentChange;
	public event System.Action OnSelectedTeam;
	public event System.Action OnSelectedPowerUp;
	public event System.Action OnRefreshListeners;
	public event System.Action<string> OnMenuChanged;
	public event System.Action OnChangeClothes;
	public event System.Action<int> OnUnlockEquipment;

	//Prefabs for user Leagues and Tournaments
	public List<GameObject> cupTournamentPrefabs;
	/// <summary>
	/// These flags guard UnloadTournamentInfo and UnloadLeagueInfo. They become true only after the
	/// matching Load method has built its prefab list.
	/// </summary>
	public bool areCupPrefabsCreated = false;

	public List<GameObject> leagueTournamentPrefabs;
	public bool areLeaguePrefabsCreated = false;

	bool _leagueEndedAndPrizeNotReceived;
	/// <summary>
	/// Every get rereads the stored key, so the backing field only mirrors the latest read or
	/// write. The value is kept as bool.ToString(), that is "True" or "False".
	/// </summary>
	public bool leagueEndedAndPrizeNotReceived {
		get
		{
			// The compare is case-sensitive against "True", so a missing key (default "False") or
			// any other text reads as false.
			_leagueEndedAndPrizeNotReceived = EncryptedPlayerPrefs.GetString("LeagueWonAndPrizeNotReceived", false.ToString()).Equals(true.ToString()) ? true: false;
			return _leagueEndedAndPrizeNotReceived;
		}
		set
		{
			_leagueEndedAndPrizeNotReceived = value;
			EncryptedPlayerPrefs.SetString("LeagueWonAndPrizeNotReceived",_leagueEndedAndPrizeNotReceived.ToString());
		}
	}

	bool _tournamentEndedAndPrizeNotReceived;
	/// <summary>
	/// Same storage scheme as leagueEndedAndPrizeNotReceived, under its own key.
	/// </summary>
	public bool tournamentEndedAndPrizeNotReceived {
		get
		{
			_tournamentEndedAndPrizeNotReceived = EncryptedPlayerPrefs.GetString("TournamentWonAndPrizeNotReceived", false.ToString()).Equals(true.ToString()) ? true: false;
			return _tournamentEndedAndPrizeNotReceived;
		}
		set
		{
			_tournamentEndedAndPrizeNotReceived = value;
			EncryptedPlayerPrefs.SetString("TournamentWonAndPrizeNotReceived",_tournamentEndedAndPrizeNotReceived.ToString());
		}
	}

	/// <summary>
	/// emblemCellWidth is used exactly as set on the component. cupCellWidth and teamSlotCellHeight
	/// are overwritten from prefab BoxCollider sizes each time the cup or table rows are built.
	/// </summary>
	public float emblemCellWidth, playerCellWidth, cupCellWidth, powerupCellWidth, teamSlotCellHeight;

	//private variables
	private string selectedTeam;
	private string selectedOpponent;
	private int selectedPlayer;

	/// <summary>
	/// Set true by InitSomeStuff and cleared by the first call to LoadLanguageSelector, which
	/// returns without doing anything else.
	/// </summary>
	private bool firstTime;

	/// <summary>
	/// Snapshots of each grid's children in transform order. Index i here matches teamsIdList[i].
	/// </summary>
	private List<GameObject> teamChildren;
	private List<GameObject> opponentChildren;
	private List<GameObject> survivalChildren;

	/// <summary>
	/// The child whose emblem is currently loaded in each grid. The ShowXScrollViewWithId methods
	/// unload it before loading a newly centered child.
	/// </summary>
	public GameObject opponentCentered;
	public GameObject teamCentered;
	public GameObject survivalCentered;

	public MenuHud menuHudInstance;

	private static MenuManager instance;

	private PlayerSelectionEnabler scriptPlayerSelection;

	private bool deviceCapabilitiesMeasurementHasStarted = false;
	private float accumulatedFPS;
	/// <summary>
	/// framesCounter starts at 1 so the first measured frame divides its FPS by 1. For example, a
	/// first frame of 0.02 s gives accumulatedFPS 50 and averageFPS 50.
	/// </summary>
	private float framesCounter = 1;
	private float averageFPS;

	/// <summary>
	/// Static, so the count survives scene reloads within one run. It only grows when
	/// LoginToService reports failure.
	/// </summary>
	private static ushort loginToPlayGamesAttemps = 0;

	private GameObject shopMenu;

	public static bool enabledTapjoy;

	public Dictionary<string, string> iapDatabaseAndroid;
	public List<IAPProduct> sortedGemsIAPListAndroid;

	public MenuHud menuHud;

	[Space(15)]
	public TournamentPanel tournamentPanel = null;
	public LeaguePanel leaguePanel = null;
	/// <summary>
	/// Lazily finds the scene's MenuManager with FindObjectOfType on first access and caches it in
	/// the static field. Later calls return the cached object without searching again.
	/// </summary>
	public static MenuManager Instance
	{
		get {
            if (instance == null)
            {
				//ALL SINGLETONS INSTANCING WITH "FindObjectOfType()" SHOULD HAVE 
				//A BEHAVIOUR LIKE THIS SO THERE ARE NO 2 INSTANCES OF THE SAME SINGLETON
			    instance = (MenuManager) FindObjectOfType(typeof(MenuManager));
			    
			    if (FindObjectsOfType(typeof(MenuManager)).Length > 1)
			    {
				    return instance;
			    }
            }
			return instance;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// Awake order matters because later steps read what earlier ones stored.
		// LoadTeamsInfoAndUpdateNgui fills teamsIdList before DetectTeams uses it, DetectTeams
		// fills the player lists before DetectPlayers, and HandleLanguages loads Localization
		// before RefreshSurvivalRecord reads localized strings.
		areCupPrefabsCreated = false;
		areLeaguePrefabsCreated = false;

		isPlayerLocked = false;
		isCpuLocked = false;

		editorPlayerIsSaved = false;

		// Resets the FPS counters and schedules the measurement one second later, so the first
		// frames of scene loading do not drag the average down.
		InitSomeStuff ();

		LoginToSocialPlatform();

		HandleLanguages ();

		FacebookLogin ();

		GetTheInstancesOfMenuHudAndShopMenu();

		LoadPlayerPrefs ();

		RefreshSurvivalRecord ();

		SetupMusicAndSound ();

		LoadPowerUpsInfo ();

		InitLeagueJson ();

		LoadAIValues ();
        
		LoadLeagueTableInfo ();

		InitTournamentJson();

		LoadTournamentTableInfo ();

		// Must run before DetectTeams and DetectPlayers, which look up teamsIdList and the team
		// player lists.
		LoadTeamsInfoAndUpdateNgui ();

		LoadShopInfo ();

		LoadAwardsInfo ();

		CompetitionManager.Instance.LoadTeams ();

		LoadVideoAdsManager ();

		LoadAnalytics ();

		//Cargar info de los retos
		ChallengeManager.Instance.LoadChallenges ();

		// DetectTeams then DetectPlayers: the second needs the player lists that the first
		// assigns.
		DetectTeams ();

		DetectPlayers ();
	}


	private void Start()
	{
		// Runs after every Awake in the scene, so the daily reward check and the equipment flags
		// see the fully loaded Blackboard.
		ShowDailyRewardIfNeeded();
		LoadEquipmentUnlocked();
	}

	private void OnEnable()
	{
		// Each time the menu is re-enabled, both kit (clothes) choices go back to 0 and the lock
		// flags are cleared.
		Blackboard.Instance.clothes = 0;
		Blackboard.Instance.enemieClothes = 0;
		isPlayerLocked = false;
		isCpuLocked = false;
	}

	void Update()
	{
		// Once measurement has started, the average of per-frame FPS values is kept. For example,
		// frames of 0.02, 0.02 and 0.025 s give 50, 50 and 40 FPS; the averages are 50, 50 and
		// 46.7, and the third frame clears deviceSupportsHighQuality.
		if (deviceCapabilitiesMeasurementHasStarted)
		{
			// Time.deltaTime is 0 while Time.timeScale is 0 (OnHideUnity sets that), so those
			// frames are skipped instead of dividing by zero.
			if (Time.deltaTime > 0)
			{
				accumulatedFPS += 1.0f / Time.deltaTime;
				averageFPS = accumulatedFPS / framesCounter;
				framesCounter++;
			}
			// The flag only ever moves from true to false here, and only InitSomeStuff sets it
			// back to true. A single slow stretch therefore keeps high quality off for the rest of
			// the scene.
			if (averageFPS < 50f)
			{
				if (Blackboard.Instance.deviceSupportsHighQuality)
				{
					Blackboard.Instance.deviceSupportsHighQuality = false;
				}
			}
		}
	}

	void OnDestroy()
	{
		isPlayerLocked = false;
		isCpuLocked = false;
	}

	void OnDisable()
	{
		// Removes the handler added by InitGamepadControllers so a disabled menu no longer reacts
		// to gamepad connection changes. The null test covers the controller singleton being gone
		// first.
		if(SingletonGamePadController.Instance != null)
		{
			SingletonGamePadController.Instance.SingletonGamePadControllerChanged -= ToggleGamePadCheckboxClicked;
		}
	}

	private void GetTheInstancesOfMenuHudAndShopMenu()
	{
		// Both lookups use exact scene object names. Renaming "UI Root" or "Player Configuration
		// Menu" in the scene breaks them.
		menuHudInstance = GameObject.Find("UI Root").GetComponent<MenuHud>();
		shopMenu = GameObject.Find("Player Configuration Menu");
	}

    private void InitSomeStuff()
	{
		// Target of 60 frames per second, against which Update's 50 FPS threshold is judged.
		Application.targetFrameRate = 60;
		firstTime = true;

		Blackboard.Instance.deviceSupportsHighQuality = true;
		accumulatedFPS = 0;
		framesCounter = 1;
		averageFPS = 0;

		// Invoke calls the method by its string name, so renaming
		// StartDeviceCapabilitiesMeasurement without updating this string silently stops the
		// measurement.
		Invoke("StartDeviceCapabilitiesMeasurement", 1f);
	}

	private void StartDeviceCapabilitiesMeasurement()
	{
		deviceCapabilitiesMeasurementHasStarted = true;
	}

	private void LoginToSocialPlatform()
	{
		try
		{
			Debug.Log("MenuManager - SocialGamingFactory LoginToService");
			
			// Skips login when a user is already authenticated. Otherwise it tries at most while
			// fewer than two failures have been counted, and exceptions are logged but not
			// counted.
			if (!SocialGamingFactory.Build(false).IsUserAuthenticated())
			{
				// Example: two earlier failed attempts leave the counter at 2, so every later menu
				// load logs the warning instead of trying again.
				if (MenuManager.loginToPlayGamesAttemps < 2)
				{
					if (!SocialGamingFactory.Build(false).LoginToService())
					{
						MenuManager.loginToPlayGamesAttemps++;
					}
				}
				else
				{
					Debug.Log("<color=yellow>The game has reached the maximum attempts to connect to a social platform. The device might have internet connection issues. Disabling the autologin feature ...</color>");
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError("In SocialGamingFactory.Build ().LoginToService (). Error: " + e.Message);
		}
	}

	void LoadLanguageFiles()
	{
		string currentLanguage;

		currentLanguage = Localization.language;
		// Loads the active NGUI Localization language from its Resources text asset. It then
		// copies every known language's text into a json file through FileUtils, which
		// HandleLanguages and the LanguageSelected handlers read back later.
		Localization.Load(currentLanguage, ((TextAsset)Resources.Load("Languages/Strings/" + currentLanguage, typeof(TextAsset))).text);

		// Each name in Blackboard.knownLanguages must have a TextAsset under
		// Resources/Languages/Strings; otherwise file is null and reading its text throws.
		for(int i = 0; i < Blackboard.Instance.knownLanguages.Length; i++)
		{
			TextAsset file = (TextAsset)Resources.Load("Languages/Strings/" + Blackboard.Instance.knownLanguages[i], typeof(TextAsset));
			FileUtils.Save(file.text, Blackboard.Instance.knownLanguages[i], "json");
            Debug.Log("Created " + Blackboard.Instance.knownLanguages[i] + " json localization file...");
		}
	}

	void LoadAIValues()
	{
		// The first run builds AIValuesData.json by parsing the AIValues resource and writing it
		// back with LitJson. Later runs read only the saved file, so changes to the resource do
		// not reach an install that already has it.
		if (!FileUtils.Exists("AIValuesData", "json"))
		{
            Debug.Log("Creating AI Values Data json file...");
			TextAsset aiValues = (TextAsset)Resources.Load("AIValues", typeof(TextAsset));
			aiValuesData = JsonMapper.ToObject<Dictionary<string, Dictionary<string, double>>>(aiValues.text);

			string teamsInfo = JsonMapper.ToJson(aiValuesData);

            Debug.Log("Saving AI Values Data Json...");
			FileUtils.Save(teamsInfo, "AIValuesData", "json");
		}
		else
			aiValuesData = JsonMapper.ToObject<Dictionary<string, Dictionary<string, double>>>(FileUtils.Load("AIValuesData", "json"));

		// Both branches end with aiValuesData set, so Blackboard.aiValues is assigned the same way
		// either way.
		Blackboard.Instance.aiValues = aiValuesData;
	}

	void ShowDailyRewardIfNeeded()
	{
		// Clears the flag before starting the asynchronous internet check, so the reward path
		// starts at most once per request.
		if(Blackboard.Instance.waitingForTheDailyReward)
		{
			Blackboard.Instance.waitingForTheDailyReward = false;
			SingletonInternetManager.Instance.CheckInternetConnectionAsync();
		}
	}

	void DetectTeams()
	{
		// Indexing the dictionary with a team id absent from playersDictionary throws
		// KeyNotFoundException, so both selected team ids must be valid keys.
		Instance.playersOfTheUserTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.userPlayerSelectedTeam];
		Instance.playersOfTheCPUTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.cpuPlayerSelectedTeam];
		
		// The Where/FirstOrDefault yields the matching id or null, and IndexOf turns it into a
		// position or -1. For example, if the selected id is third in teamsIdList, userEmblemIndex
		// becomes 2.
		var utequipes = teamsIdList.Where(p => p == Blackboard.Instance.userPlayerSelectedTeam).FirstOrDefault();
		userEmblemIndex = teamsIdList.IndexOf(utequipes);
		var ctequipes = teamsIdList.Where(p => p == Blackboard.Instance.cpuPlayerSelectedTeam).FirstOrDefault();
		cpuEmblemIndex = teamsIdList.IndexOf(ctequipes);
	}

	void DetectPlayers()
	{
		// Looks up the saved player by Number inside the selected team.
		var uplayerselected = playersOfTheUserTeam.Where(p => Blackboard.Instance.userPlayerSelectedID == p.Number).FirstOrDefault();
		userPlayerIndex = playersOfTheUserTeam.IndexOf(uplayerselected);
		// An unknown saved player falls back to the first player of the team.
		if (userPlayerIndex == -1)
		{
			userPlayerIndex = 0;
		}

		// Writes the resolved Number back, so the Blackboard always names a player in the team.
		// Example: a saved ID of 9 in a team whose first player has Number 4 becomes 4.
		Blackboard.Instance.userPlayerSelectedID = playersOfTheUserTeam[userPlayerIndex].Number;

		var cplayerselected = playersOfTheCPUTeam.Where(p => Blackboard.Instance.cpuPlayerSelectedID == p.Number).FirstOrDefault();
		cpuPlayerIndex = playersOfTheCPUTeam.IndexOf(cplayerselected);
		if (cpuPlayerIndex == -1)
		{
			cpuPlayerIndex = 0;
		}

		Blackboard.Instance.cpuPlayerSelectedID = playersOfTheCPUTeam[cpuPlayerIndex].Number;
	}

	public void HandleLanguages()
	{
		// Reads the system language once for the fallback choice below.
		var systemLanguage = GetSystemLanguage();

        Debug.Log("Application System Language is:  " + systemLanguage);

		// If a json file named after the saved Language exists, it is loaded directly and no
		// language files are regenerated.
		if (FileUtils.Exists(EncryptedPlayerPrefs.GetString("Language"), "json"))
		{
			Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		}
		else
		{
			// First run, or a missing file: writes every language file, defaults to English, then
			// switches to the system language if that exact string appears in knownLanguages.
			LoadLanguageFiles();
			
			EncryptedPlayerPrefs.SetString("Language", "English");

			// The compare is exact and case-sensitive. Application.systemLanguage names such as
			// "French" match only when knownLanguages uses the same spelling, and a value from
			// GetSystemLanguageFromJNDI is compared as returned.
			for(int i = 0; i < Blackboard.Instance.knownLanguages.Length; i++)
			{
				if(Blackboard.Instance.knownLanguages[i] == systemLanguage)
				{
					EncryptedPlayerPrefs.SetString("Language", systemLanguage);
					break;
				}
			}

            Debug.Log("Loading " + EncryptedPlayerPrefs.GetString("Language") + " after fetching the language files...");
			Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		}
	}

	string GetSystemLanguage()
	{
		string language = Application.systemLanguage.ToString();
		// SystemLanguage.Unknown's ToString is "Unknown", which the lowercase compare catches
		// before asking the Java side.
		if (language.ToLower() == "unknown")
		{
			language = GetSystemLanguageFromJNDI();
		}
		return language;


	}

	string GetSystemLanguageFromJNDI()
	{
		// Calls java.util.Locale.getDefault().getLanguage() through Unity's Android bridge. The
		// result is the locale's language code, not an English language name.
		AndroidJavaObject locale = new AndroidJavaClass("java/util/Locale").CallStatic<AndroidJavaObject>("getDefault");
		return locale.Call<string>("getLanguage");
	}

	public void HideLanguageSelector()
	{
		// An inactive alertsCheckbox means the language selector is open, so toggling here returns
		// to the settings view; when it is already closed nothing happens.
		if(!alertsCheckbox.activeSelf)
		{
			ChooseLanguageButtonPressed();
		}
	}

	/// <summary>
	/// Each LanguageSelected handler stores its language name, loads the json written by
	/// LoadLanguageFiles, then calls ChooseLanguageButtonPressed. Because the selector is open at
	/// that point, the toggle closes it and reports the new language to analytics.
	/// </summary>
	public void EnglishLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "English");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void FrenchLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "French");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void ItalianLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Italian");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void SpanishLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Spanish");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void GermanLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "German");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void JapaneseLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Japanese");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void PortugueseLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Portuguese");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void ChineseLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Chinese");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void RussianLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Russian");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void HebrewLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Hebrew");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void ArabicLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Arabic");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void KoreanLanguageSelected()
	{
		EncryptedPlayerPrefs.SetString("Language", "Korean");
		Localization.Load(EncryptedPlayerPrefs.GetString("Language"), FileUtils.Load(EncryptedPlayerPrefs.GetString("Language"), "json"));
		ChooseLanguageButtonPressed();
	}

	public void ChooseLanguageButtonPressed()
	{
		SoundManager.Instance.playSfx("FX_Menu_Button");
		// Toggles between the settings checkboxes and the language selector, with
		// alertsCheckbox.activeSelf standing for the settings view being open.
		if(!alertsCheckbox.activeSelf)
		{
			soundsCheckbox.SetActive(true);
			alertsCheckbox.SetActive(true);
			musicCheckbox.SetActive(true);
			everyplayCheckbox.SetActive(true);
			languageButton.SetActive(true);
			languageSelector.SetActive(false);
			SingletonAnalyticsManager.Instance.DesignLanguageSettingChanged(EncryptedPlayerPrefs.GetString("Language"));
		}
		else
		{
			soundsCheckbox.SetActive(false);
			alertsCheckbox.SetActive(false);
			musicCheckbox.SetActive(false);
			everyplayCheckbox.SetActive(false);
			languageButton.SetActive(false);
			languageSelector.SetActive(true);
			// Opening the selector also hides the gamepad checkbox.
			gamepadCheckbox.SetActive(false);

			UIButton[] buttons = languageSelector.GetComponentsInChildren<UIButton>();
			string currentLanguage = EncryptedPlayerPrefs.GetString("Language");

			foreach(UIButton button in buttons)
			{
				// Disables the button whose parent name contains the current language, so the
				// active one cannot be picked again. Example: with Language "French", a parent
				// named "French Button" is disabled and the others are enabled.
				button.isEnabled = !button.transform.parent.name.Contains(currentLanguage);
			}
		}
	}

	private void SetupMusicAndSound()
	{
		// The Count check keeps repeat calls from appending every clip again. Resources.Load with
		// "as AudioClip" yields null for a missing path, and that null is still added to the list.
		if (SoundManager.Instance.musicClips.Count == 0)
		{
			SoundManager.Instance.musicClips.Add(Resources.Load("Music/Music_Menu") as AudioClip);
			SoundManager.Instance.musicClips.Add(Resources.Load("Music/Music_Game_Ended") as AudioClip);
			SoundManager.Instance.musicClips.Add(Resources.Load("Music/Ambience_Crowd1") as AudioClip);
			SoundManager.Instance.musicClips.Add(Resources.Load("Music/Ambience_Crowd2") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Music/Ambience_Batukada1") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Music/Ambience_Batukada2") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Music/Ambience_Carixola") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Music/Ambience_Pitos") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Music/Ambience_Vuvuzelas") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Jingle_Win") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Jingle_Lose") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Versus") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Player_Select") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tween") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Button") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Button_Coins") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Button_Gems") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Gems") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Up") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_1") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_2") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_3") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_4") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_5") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_Tick_6") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/FX_Menu_PowerUp_Select") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_BackFoot") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_BackFootLine") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Bubble") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Crossbar") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Crossbar3") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Crossbar_Bubble") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Ease_MB") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Ice") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_MassiveThunder") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_MediumHeadElectric") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_MediumHeadFire") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_MediumHeadPoison") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_MediumHeadTele") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Multikick") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Multishot") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Multishot_Rock") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_Poison") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_ScissorKick") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_ScissorKickIce") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsVoices/FX_Power_Voice_ScissorKickThunder") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_BackFoot") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_BackFootLine") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Bubble") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Crossbar") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Crossbar3") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Crossbar_Bubble") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Ease_MB") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Ice_Left") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Ice_Right") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MassiveThunder") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MediumHeadElectric") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MediumHeadFire") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MediumHeadPoison") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MediumHeadTele") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_MultiKick") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Multishot") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Multishot_Rock") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Poison") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_ScissorKick") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_ScissorKickIce") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_ScissorKickThunder") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUps/FX_Power_Load_PowerUp") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_ardiendo") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_bubble") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_electrocutado") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_envenenado") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_mareado") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/Fx_power_Ice_break") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/fx_teletransporte") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/PowerUpsSideEffects/Fx_power_Ice") as AudioClip);

			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Whisle_Start") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Whisle_End") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_bouncing_ball_1") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_bouncing_ball_2") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_bouncing_ball_3") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_bouncing_ball_4") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Crowd_Goal") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Goal") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Dash") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Goal_en_contra") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Head_impact") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Jump") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_KickBall") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Palo") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_pelotazo") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_Rain") as AudioClip);
			SoundManager.Instance.sfxClips.Add(Resources.Load("Sounds/Gameplay/FX_PowerUp_Stop") as AudioClip);
		}

		// Only a return to the Menu scene plays Music_Game_Ended; Scene.None and other values play
		// nothing here.
		if (Blackboard.Instance.sceneToLoad == Blackboard.Scene.None)
		{}
		else if (Blackboard.Instance.sceneToLoad == Blackboard.Scene.Menu)
		{
			SoundManager.Instance.playMusic("Music_Game_Ended");
		}
	}

	private void LoadPlayerPrefs()
	{
		//If the number of gems or coins is less than 0, the player has messed around with the editor
		//So assign a default value to restrict any global access like the shop
		if(Blackboard.Instance.gems < 0)
			Blackboard.Instance.gems = 20;
		// Negative balances are replaced by fixed defaults before anything else reads them.
		if(Blackboard.Instance.coins < 0)
			Blackboard.Instance.coins = 1000;
		
		//Retrieve the preferences for the sound checkbox
		if(soundsCheckbox == null)
			soundsCheckbox = GameObject.Find("Sounds Checkbox");

		// For each checkbox, the Blackboard flag decides whether Checkmark or Background is
		// visible. UIToggle.startsActive is set to match, so NGUI initializes the toggle
		// consistent with the drawn children.
		if(Blackboard.Instance.soundsEnabled)
		{
			soundsCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			soundsCheckbox.transform.Find("Background").gameObject.SetActive(false);
			soundsCheckbox.GetComponent<UIToggle>().startsActive = true;
		}
		else
		{
			soundsCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
			soundsCheckbox.transform.Find("Background").gameObject.SetActive(true);
			soundsCheckbox.GetComponent<UIToggle>().startsActive = false;
		}
		
		//Retrieve the preferences for the music checkbox
		if(musicCheckbox == null)
			musicCheckbox = GameObject.Find("Music Checkbox");
		
		if(Blackboard.Instance.musicEnabled)
		{
			musicCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			musicCheckbox.transform.Find("Background").gameObject.SetActive(false);
			musicCheckbox.GetComponent<UIToggle>().startsActive = true;
		}
		else
		{
			musicCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
			musicCheckbox.transform.Find("Background").gameObject.SetActive(true);
			musicCheckbox.GetComponent<UIToggle>().startsActive = false;
		}

		//Retrieve the preferences for the alerts checkbox
		if(alertsCheckbox == null)
			alertsCheckbox = GameObject.Find("Alerts Checkbox");

		if(Blackboard.Instance.alertsEnabled)
		{
			alertsCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			alertsCheckbox.transform.Find("Background").gameObject.SetActive(false);
			alertsCheckbox.GetComponent<UIToggle>().startsActive = true;
		}
		else
		{
			alertsCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
			alertsCheckbox.transform.Find("Background").gameObject.SetActive(true);
			alertsCheckbox.GetComponent<UIToggle>().startsActive = false;
		}

		Debug.Log("[MENUMANAGER] - Everyplay is enabled: " + SingletonEngagementManager.Instance.everyplayEnabled);

		// The Everyplay flag comes from SingletonEngagementManager rather than the Blackboard, and
		// this checkbox has no lookup by name if the reference is unset.
		if(SingletonEngagementManager.Instance.everyplayEnabled)
		{
			everyplayCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			everyplayCheckbox.transform.Find("Background").gameObject.SetActive(false);
			everyplayCheckbox.GetComponent<UIToggle>().startsActive = true;
		}
		else
		{
			everyplayCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
			everyplayCheckbox.transform.Find("Background").gameObject.SetActive(true);
			everyplayCheckbox.GetComponent<UIToggle>().startsActive = false;
		}
	}

	public void RefreshSurvivalRecord()
	{
		// Loads the saved survival record, defaulting to 0 when absent.
		Blackboard.Instance.survivalRecord = EncryptedPlayerPrefs.GetInt("Settings.Survival.Record", 0);

		//If the survival record is 0, then show the no record string and 
		//Format the label in case the language is RTL
		if(Blackboard.Instance.survivalRecord == 0)
		{
			// A record of 0 is treated as no record at all.
			survivalRecord.GetComponent<UILabel>().text = Localization.Get("NORECORD");
		}
		else if(EncryptedPlayerPrefs.GetString("Language") == "Arabic" || EncryptedPlayerPrefs.GetString("Language") == "Hebrew")
		{
			// For Arabic and Hebrew the number comes first, so after right-to-left rendering it
			// reads after the label. Example: record 12 gives "12 :" plus the label, instead of
			// the label plus ": 12".
			survivalRecord.GetComponent<UILabel>().text = Blackboard.Instance.survivalRecord.ToString() + " :" + Localization.Get("RECORDROUND");
		}
		else
		{
			survivalRecord.GetComponent<UILabel>().text = Localization.Get("RECORDROUND") + ": " + Blackboard.Instance.survivalRecord.ToString();
		}
	}

	public void LoadPowerUpsInfo()
	{
		// The power-up catalogue is always read from Resources. Only the locked flags live on
		// disk, in LockedPowerUps.json, created on first run.
		TextAsset powerupsInfo= (TextAsset)Resources.Load("PowerUpsData", typeof(TextAsset));
		powerupsList = JsonMapper.ToObject<List<Dictionary<string, string>>>(powerupsInfo.text); 
		
		//Create a file with locked and unlocked powerups and save only once
		//This file with dictionary will store the locked status of each power up
		if(!FileUtils.Exists("LockedPowerUps", "json"))
		{
            Debug.Log("Creating powerups json file...");
			
			//ASSIGN JSON STATUS LOCKED AS TRUE or FALSE
			powerupStatus = new List<bool>();
			
			// First run: the catalogue's own locked values seed the flags; only the exact
			// lowercase text "true" counts as locked.
			for(int i=0; i < powerupsList.Count; i++)
			{
				powerupStatus.Add(powerupsList[i]["locked"] == "true" ? true : false);
			}
			
			//Take the id of the first powerup as a default of the array if it's the first time the app is launched from the disk
			Blackboard.Instance.selectedPowerup = int.Parse(powerupsList[0]["id"]);
			
			string jsonPowerUpStatus = JsonMapper.ToJson(powerupStatus);
			
			//Save LOCKED POWERUPS Json
            Debug.Log("Saving PowerUps Json..." + jsonPowerUpStatus);
			FileUtils.Save(jsonPowerUpStatus, "LockedPowerUps", "json");
		}
		//Retrieve the powerup file from disk file from disk using its index key
		else
		{
			// Later runs: the saved flags are applied by position onto the catalogue, so the
			// catalogue order must match the saved array and the array must not be longer than
			// powerupsList.
			string jsonLockedPowerups = FileUtils.Load("LockedPowerUps", "json");
			List<bool> tmpPowerupStatus = JsonMapper.ToObject<List<bool>>(jsonLockedPowerups);
			
			// Walks the saved flags and copies each one into powerupStatus and into the matching
			// catalogue entry.
			for(int i = 0; i < tmpPowerupStatus.Count; i++)
			{
				//If the locked is true
				//set the selected powerup to the first one
				if(i == 0 && Blackboard.Instance.selectedPowerup == 0)
				{
					//0 has to be the first powerup id in the PowerUpsJson file
					Blackboard.Instance.selectedPowerup = int.Parse(powerupsList[i]["id"]);
				}
				
				// Written back as bool.ToString(), so after this branch locked reads "True" or
				// "False" rather than the catalogue's lowercase text.
				powerupStatus.Add(tmpPowerupStatus[i]);
				powerupsList[i]["locked"] =  tmpPowerupStatus[i].ToString();
			}
		}
		
		//Handle any case of 0 powerup returned (in case there's nothing in disk, just the faked value of 0)
		if (Instance.powerupsList != null)
		{
			// The first catalogue entry becomes the user's power-up only when none is chosen yet.
			if (Blackboard.Instance.userPowerUpEntry == null)
			Blackboard.Instance.userPowerUpEntry = instance.powerupsList[0];
		}
		else
		{
			// Without a catalogue, a fixed entry is built with the same keys the catalogue entries
			// use: publicName, privateName, locked, prize and id.
			if (Blackboard.Instance.userPowerUpEntry == null)
			{
				Blackboard.Instance.userPowerUpEntry = new Dictionary<string, string>();
				Blackboard.Instance.userPowerUpEntry.Add("publicName", "PYRO BLAST");
				Blackboard.Instance.userPowerUpEntry.Add("privateName", "MediumHeadFire");
				Blackboard.Instance.userPowerUpEntry.Add("locked", "false");
				Blackboard.Instance.userPowerUpEntry.Add("prize", "0");
				Blackboard.Instance.userPowerUpEntry.Add("id", "13");
			}
		}
	}
	
	//Notify the listeners so they refresh their powerup information
	public void LoadPowerUpPrefabWithIndex(int i)
	{
		//if these globals exist, notify to the script component through the property setter
		if(OnRefreshListeners != null)
			OnRefreshListeners();
	}
	
	//LEAGUE INFOS

	//Copy the content from assets to persistentdatapath
	//Use the JSON info to build the LeagueCup list
	private void InitLeagueJson()
    {
        // First run copies the bundled League.json to the persistent data path; after that the
        // persistent copy is the one always read.
        if (!FileUtils.Exists("League", "json"))
        {
            Debug.Log("League menu info doesn't exist, copying...");
			FileUtils.CopyToPersistentDataPath("League", "json");
        }

        // Parses the whole file on every call, even when leagueList is already filled.
        var leagueJson = FileUtils.Load("League", "json");
        var leagues = JsonMapper.ToObject<List<LeagueCup>>(leagueJson);

        // Fills leagueList only while it is empty. Repeated calls, such as from LoadLeagueInfo, do
        // not duplicate entries, but they also do not refresh them.
        if (leagueList.Count == 0)
        {
            //Save JSON info into a temporal editor list 
            foreach (LeagueCup league in leagues)
            {
                leagueList.Add(league);
            }
        }
    }
	
	//Instantiate the prefabs retrieved from the file saved on memory.
	public void LoadLeagueInfo()
    {
		//Put the information in the appropiate prefab rows
		InitLeagueJson();

		//Instances
		GameObject tmpObj = (GameObject)Resources.Load("Prefabs/CupPrefab");

		//Obtain the cell width from the prefab
		cupCellWidth = tmpObj.GetComponent<BoxCollider>().size.x;
		
		// Builds one CupPrefab per league and records each instance so UnloadLeagueInfo can
		// destroy them.
		leagueTournamentPrefabs = new List<GameObject>();
		//Instance for each line
		for(int i = 0; i < leagueList.Count; i++)
		{
			//Instance a new object
			GameObject newObj = (GameObject)Instantiate(tmpObj);
			Transform newObjTransform = newObj.transform;
			
			//Manage the position of the new instance
			newObjTransform.parent = leagueCupScrollViewGrid.transform;
			// Cups sit side by side. Example: with a collider width of 200, the first three go to
			// x = 0, 200 and 400.
			newObjTransform.localPosition = new Vector3(cupCellWidth * i, 0, 0);
			newObjTransform.localRotation = Quaternion.identity;
			newObjTransform.localScale = Vector3.one;
			// The instance takes the grid's layer, which NGUI cameras use to decide what they draw
			// and raycast.
			newObj.layer = leagueCupScrollViewGrid.layer;;

			leagueTournamentPrefabs.Add(newObj);
		}

		areLeaguePrefabsCreated = true;
    }
	
    public void UnloadLeagueInfo()
    {
        // Returns early when nothing was built, so calling it twice, or before LoadLeagueInfo, is
        // harmless.
        if (!areLeaguePrefabsCreated)
        {
            return;
        }

		// Walks backwards so RemoveAt never shifts an element still to be visited.
		for (int i = leagueTournamentPrefabs.Count - 1; i >= 0; i--)
		{
            Destroy(leagueTournamentPrefabs[i]);
            leagueTournamentPrefabs.RemoveAt(i);
		}

        leagueTournamentPrefabs.Clear();
        // Dropping the list lets Resources.UnloadUnusedAssets release the prefab asset once no
        // instance refers to it.
        leagueTournamentPrefabs = null;

        areLeaguePrefabsCreated = false;

        //Clear all assets consumed on this scene
        Resources.UnloadUnusedAssets();
    }

	//Instance as much team prefabs as the total number of teams in the league classification
	public void LoadLeagueTableInfo()
	{
        // Without a running league, no table rows are built.
        if (CompetitionManager.Instance.CurrentLeague == null)
            return;

        GameObject tmpObj = (GameObject)Resources.Load("Prefabs/TeamDataPrefab");


		//Obtain the cell height from the prefab
		teamSlotCellHeight = tmpObj.GetComponent<BoxCollider>().size.y;

		// One row per team in the classification, named "Team 1", "Team 2" and so on.
		for(int i=0; i<CompetitionManager.Instance.CurrentLeague.GetClasification().Count; i++)
		{
            //Instance a new object
			GameObject newObj = (GameObject)Instantiate(tmpObj);
			Transform newObjTransform = newObj.transform;

            newObjTransform.parent = leagueTableScrollViewGrid.transform;
            // Rows go downwards. Example: a collider height of 40 puts rows at y = 0, -40, -80.
            newObjTransform.localPosition = new Vector3(0, -teamSlotCellHeight*i, 0 );
            newObjTransform.localRotation = Quaternion.identity;
            newObjTransform.localScale = Vector3.one;
			newObjTransform.name = "Team " + (i+1).ToString();
			newObj.layer = leagueTableScrollViewGrid.layer;;
		}
	}

	//TOURNAMENT INFOS

	//Copy the content from assets to persistentdatapath
	private void InitTournamentJson()
	{
		// Same copy-then-read scheme as InitLeagueJson, using Tournament.json and tournamentList.
		if (!FileUtils.Exists("Tournament", "json"))
		{
			Debug.Log("Tournament menu info doesn't exist, copying...");
			FileUtils.CopyToPersistentDataPath("Tournament", "json");
		}
		
		var tournamentJson = FileUtils.Load("Tournament", "json");
		var tournaments = JsonMapper.ToObject<List<TournamentCup>>(tournamentJson);
		
		if (tournamentList.Count == 0)
		{
			//Save JSON info into a temporal editor list 
			foreach (TournamentCup tournament in tournaments)
			{
				tournamentList.Add(tournament);
			}
		}
	}
	
	//Instantiate the prefabs retrieved from the file saved on memory.
	public void LoadTournamentInfo()
	{
		//Put the information in the appropiate prefab rows
		InitTournamentJson();

		//Instances
		GameObject tmpObj = (GameObject)Resources.Load("Prefabs/CupPrefab");
		
		//Obtain the cell width from the prefab
		cupCellWidth = tmpObj.GetComponent<BoxCollider>().size.x;
		
		// One CupPrefab per tournament, laid out and recorded the same way as the league cups.
		cupTournamentPrefabs = new List<GameObject>();
		//Instance for each line
		for(int i = 0; i < tournamentList.Count; i++)
		{
			//Instance a new object
			GameObject newObj = (GameObject)Instantiate(tmpObj);
			Transform newObjTransform = newObj.transform;
			
			//Manage the position of the new instance
			newObjTransform.parent = tournamentCupScrollViewGrid.transform;
			// Horizontal step of cupCellWidth, starting at x = 0.
			newObjTransform.localPosition = new Vector3(cupCellWidth * i, 0, 0);
			newObjTransform.localRotation = Quaternion.identity;
			newObjTransform.localScale = Vector3.one;
			newObj.layer = tournamentCupScrollViewGrid.layer;

			cupTournamentPrefabs.Add(newObj);


		}
		
		areCupPrefabsCreated = true;
	}

	private void LoadTournamentTableInfo()
	{
	}

	public void UnloadTournamentInfo()
	{
		// Same guard and backwards destroy as UnloadLeagueInfo, using areCupPrefabsCreated and
		// cupTournamentPrefabs.
		if (!areCupPrefabsCreated)
		{
			return;
		}
		
		for (int i = cupTournamentPrefabs.Count-1; i >= 0; i--)
		{
            Destroy(cupTournamentPrefabs[i]);

            cupTournamentPrefabs.RemoveAt(i);
		} 
		cupTournamentPrefabs.Clear();
		cupTournamentPrefabs = null;

		areCupPrefabsCreated = false;
		
		//Clear all assets consumed on this scene
		Resources.UnloadUnusedAssets();
	}

	
	private void LoadTeamsInfoAndUpdateNgui()
	{
        // Teams-Only holds a list of id-to-name maps; Teams holds the team-to-power-up data kept
        // in teamsAndPowerupsList.
        CompetitionManager.Instance.LoadTeams();

		//Load Information in 2 JSONS for assigning Team names and IDS and load all the players of each team to
		//the Blackboard
		TextAsset teamsInfo = (TextAsset)Resources.Load("Teams-Only", typeof(TextAsset));
		// teamsIdList and teamsNamesList are appended to, not cleared, so a second call would add
		// every team again.
		teamsJsonList = JsonMapper.ToObject<List<Dictionary<string, string>>>(teamsInfo.text); 
		
		//Create two new idKeys (ID)
		//and valueNames ( Name)
		foreach(Dictionary<string,string> line in teamsJsonList)
		{
			// A Dictionary's Keys and Values enumerate in matching order, which keeps each id at
			// the same position as its name.
			foreach (var item in line.Keys)
			{
				teamsIdList.Add(item);   
			}
			
			foreach (var item in line.Values)
			{
				teamsNamesList.Add(item);    
			}
		}
		
		//Load the teams with their power ups
		TextAsset teamsPowerUpsInfo= (TextAsset)Resources.Load("Teams", typeof(TextAsset));
		teamsAndPowerupsList = JsonMapper.ToObject<List<Dictionary<string, string>>>(teamsPowerUpsInfo.text); 
		
		//Load teams prefab in grids
		teamChildren = new List<GameObject>();
		foreach (Transform item in teamsScrollViewGrid.transform)
		{
			teamChildren.Add(item.gameObject);
		}
		
		// Grid child i is given teamsIdList[i], so each grid must not have more children than
		// there are team ids.
		for (int i = 0; i < teamChildren.Count; i++)
		{
			//Get the script for this current child
			EmblemPrefabComponent emblem = teamChildren[i].GetComponent<EmblemPrefabComponent>();
			
			//Pass information
			emblem.loadTeamId(teamsIdList[i], i, false);
			// Only the child at the saved index gets its emblem loaded and becomes teamCentered.
			// The call below then only moves the scroll view, because that child is already
			// centered.
			if (i == Blackboard.Instance.indexTeam)
			{
				emblem.ShowAndLoadObject();
				teamCentered = teamChildren[i];
				ShowPlayerUserScrollViewWithId(teamsIdList[i]);
			}

			// After the loop only the first child stays active. The ShowXScrollViewWithId methods
			// activate a child when it becomes centered.
			teamChildren[i].SetActive((i == 0));
		}
		
		//Load opponents in grids
		opponentChildren = new List<GameObject>();
		foreach (Transform item in opponentsScrollViewGrid.transform)
		{
			opponentChildren.Add(item.gameObject);
		}
		
		for (int i = 0; i < opponentChildren.Count; i++)
		{
			//Get the script for this current child
			EmblemPrefabComponent emblem = opponentChildren[i].GetComponent<EmblemPrefabComponent>();
			//Pass information
			emblem.loadTeamId(teamsIdList[i], i,true);
			// Same as the team grid, but keyed on indexOpponent and passing true as the third
			// argument to loadTeamId.
			if (i == Blackboard.Instance.indexOpponent)
			{
				emblem.ShowAndLoadObject();
				opponentCentered = opponentChildren[i];
				ShowOpponentScrollViewWithId(teamsIdList[i]);
			}

			opponentChildren[i].SetActive((i == 0));
		}

		//Load survival in grids
		survivalChildren = new List<GameObject>();
		foreach (Transform item in survivalScrollViewGrid.transform)
		{
			survivalChildren.Add(item.gameObject);
		}
		
		for (int i = 0; i < survivalChildren.Count; i++)
		{
			//Get the script for this current child
			EmblemPrefabComponent emblem = survivalChildren[i].GetComponent<EmblemPrefabComponent>();
			//Pass information
			emblem.loadTeamId(teamsIdList[i], i, false);
			// The survival grid follows the same pattern, keyed on indexSurvival.
			if (i == Blackboard.Instance.indexSurvival)
			{
				emblem.ShowAndLoadObject();
				survivalCentered = survivalChildren[i];
				ShowPlayerSurvivalUserScrollViewWithId(teamsIdList[i]);
			}

			// Again only the first survival child is left active.
			survivalChildren[i].SetActive((i == 0));
        }
		
		//Move the teams and enemies grids to the appropiate position depending on the index of the blackboard
		GameObject ScrollViewHolder = teamsScrollViewGrid.transform.parent.gameObject;
		// The grid moves left by index cells and the clip window moves right by the same amount,
		// so the panel keeps showing the content under it. Example: index 3 with 150-wide cells
		// gives x = -450 and clipOffset x = 450.
		ScrollViewHolder.transform.localPosition = new Vector3(Blackboard.Instance.indexTeam * emblemCellWidth * -1, 0, 0);
		UIPanel panelEquipLocal = ScrollViewHolder.GetComponent<UIPanel>();
		// clipOffset must move with the transform; changing only one of them leaves the clipping
		// out of step with the content.
		panelEquipLocal.clipOffset = new Vector2(Blackboard.Instance.indexTeam * emblemCellWidth, 0);
		
		ScrollViewHolder = opponentsScrollViewGrid.transform.parent.gameObject;
        ScrollViewHolder.transform.localPosition = new Vector3(Blackboard.Instance.indexOpponent * emblemCellWidth * -1, 0, 0);
		UIPanel panelEquipVisitor = ScrollViewHolder.GetComponent<UIPanel>();
		panelEquipVisitor.clipOffset = new Vector2(Blackboard.Instance.indexOpponent * emblemCellWidth, 0);

		ScrollViewHolder = survivalScrollViewGrid.transform.parent.gameObject;
		ScrollViewHolder.transform.localPosition = new Vector3(Blackboard.Instance.indexSurvival * emblemCellWidth * -1, 0, 0);

		UIPanel panelEquipSurvival = ScrollViewHolder.GetComponent<UIPanel>();
		panelEquipSurvival.clipOffset = new Vector2(Blackboard.Instance.indexSurvival * emblemCellWidth, 0);
	}
	
	void LoadShopInfo()
	{
		//Load SHOP-FREE INFO for random elements here in MENU FIRST CHECKPOINT
		TextAsset shopFreeInfo = (TextAsset)Resources.Load("Shop-Free", typeof(TextAsset));
		// Each shop entry is parsed as a string-to-int map and stored on the Blackboard.
		Blackboard.Instance.shopFreeList = JsonMapper.ToObject<List<Dictionary<string, int>>>(shopFreeInfo.text);
	}
	void LoadAwardsInfo()
	{
		//AWARDS GOALS FILE
		TextAsset teamsInfo = (TextAsset)Resources.Load("Awards-Goals", typeof(TextAsset));
		// Each award table is loaded from a Resources text file and stored on the Blackboard. The
		// goals table is a list of string-to-int maps, and the rest are plain int lists.
		Blackboard.Instance.awardsGoalsList = JsonMapper.ToObject<List<Dictionary<string, int>>>(teamsInfo.text);
		
		//AWARDS FRIENDLY FILE
		TextAsset matchFriendlyInfo = (TextAsset)Resources.Load("Awards-Match-Friendly", typeof(TextAsset));
		Blackboard.Instance.awardsFriendlyList = JsonMapper.ToObject<List<int>>(matchFriendlyInfo.text);
		
		//AWARDS SURVIVAL FILE
		TextAsset matchSurvivalInfo = (TextAsset)Resources.Load("Awards-Match-Survival", typeof(TextAsset));
		Blackboard.Instance.awardsSurvivalList = JsonMapper.ToObject<List<int>>(matchSurvivalInfo.text);
		
		//AWARDS LEAGUE FILE
		TextAsset matchLeagueInfo = (TextAsset)Resources.Load("Awards-Match-League", typeof(TextAsset));
		Blackboard.Instance.awardsLeagueList = JsonMapper.ToObject<List<int>>(matchLeagueInfo.text);
		
		//AWARDS TOURNAMENT FILE
		TextAsset matchTournamentInfo = (TextAsset)Resources.Load("Awards-Match-Tournament", typeof(TextAsset));
		Blackboard.Instance.awardsTournamentList = JsonMapper.ToObject<List<int>>(matchTournamentInfo.text);
		
		//AWARDS DRAW FILE
		TextAsset matchAwardsInfo = (TextAsset)Resources.Load("Awards-Draw-Tournament", typeof(TextAsset));
		Blackboard.Instance.awardsDrawList = JsonMapper.ToObject<List<int>>(matchAwardsInfo.text);
		
		//DAILY REWARD LIST
		TextAsset matchDailyReward = (TextAsset)Resources.Load("Awards-Daily-Reward", typeof(TextAsset)); 
		Blackboard.Instance.dailyRewardList = JsonMapper.ToObject<List<int>>(matchDailyReward.text);
	}
	
	public string PowerUpOfTheTeamWithIndex(int powerupId)
	{
		// Returns an empty string for an out-of-range position.
		string powerUpInString = string.Empty;
		// The argument is a list position in powerupsList, not the entry's id field.
		if (powerupId >= 0 && powerupId < Instance.powerupsList.Count)
		{
			Dictionary<string, string> dictionaryPowerUp = Instance.powerupsList[powerupId];
			
			foreach( string str in dictionaryPowerUp.Values)
			{
				powerUpInString += str;
			}
		}
		return powerUpInString;
	}

	#region DetectTeams
	public void updatePlayersNgui()
	{}

	public void DetectSelectedPlayerFriendly()
	{
		// A linear search sets indexTeam to the position of the selected team. If the id is
		// absent, indexTeam keeps its old value while selectedTeam is still updated.
		int i = 0;
		while (i < teamsIdList.Count)
		{
			if (teamsIdList[i] == Blackboard.Instance.userPlayerSelectedTeam)
			{
				Blackboard.Instance.indexTeam = i;
				break;
			}
			i++;
		}

		// selectedTeam is what CreateTournament, CreateLeague and CreateSurvival pass to
		// CompetitionManager.GetTeamWithID.
		selectedTeam = Blackboard.Instance.userPlayerSelectedTeam;

		Debug.Log("Selected player: " + selectedTeam);
	}

	public void DetectSelectedTeam()
	{
        // Same search as DetectSelectedPlayerFriendly, followed by DetectTeams so the player lists
        // and emblem indices follow the new team.
        int i = 0;
        while (i < teamsIdList.Count)
        {
            if (teamsIdList[i] == Blackboard.Instance.userPlayerSelectedTeam)
            {
                Blackboard.Instance.indexTeam = i;
                break;
            }
            i++;
        }

        selectedTeam = Blackboard.Instance.userPlayerSelectedTeam;
        
        Debug.Log("Selected team: " + selectedTeam);

        // Refreshes playersOfTheUserTeam, playersOfTheCPUTeam and both emblem indices from the
        // Blackboard ids.
        DetectTeams();
	}

	public void DetectSelectedOpponent()
	{
		// Finds the CPU team's position in teamsIdList and stores it as indexOpponent.
		int i = 0;
		while (i < teamsIdList.Count)
		{
			if (teamsIdList[i] == Blackboard.Instance.cpuPlayerSelectedTeam)
			{
				Blackboard.Instance.indexOpponent = i;
				break;
			}
			i++;
		}

		selectedOpponent = Blackboard.Instance.cpuPlayerSelectedTeam;

		Debug.Log("Selected opponent: " + selectedOpponent);

		// Listeners run before DetectTeams below, so during the event playersOfTheCPUTeam and
		// cpuEmblemIndex still describe the previous opponent.
		if(OnSelectedTeam != null)
		{
			OnSelectedTeam();
		}

		DetectTeams();
	}
    
    public string DetectCurrentSelectedOpponent()
    {
		// Same search as DetectSelectedOpponent, but without the event or the DetectTeams refresh.
		// It returns the Blackboard id as is, found or not.
		int i = 0;
		while (i < teamsIdList.Count)
		{
			if (teamsIdList[i] == Blackboard.Instance.cpuPlayerSelectedTeam)
			{
				Blackboard.Instance.indexOpponent = i;
				break;
			}
			i++;
		}

		return Blackboard.Instance.cpuPlayerSelectedTeam;
    }
	
	public void DetectSelectedPlayer()
	{}
	
    
	public void ResetScrollView( MenuTypes menuType)
	{
		//Move the grids properly
		GameObject ScrollView = new GameObject();
		// FriendlyTeam resets the team grid and FriendlyPlayer the player grid. Each moves the
		// grid's parent back to x = 0 before the clipOffset is zeroed below.
		if (menuType == MenuTypes.FriendlyTeam)
		{
			
			ScrollView = teamsScrollViewGrid.transform.parent.gameObject;
			ScrollView.transform.localPosition = new Vector3(0, 0, 0);
		}
		else if (menuType == MenuTypes.FriendlyPlayer )
		{	
			ScrollView = playersScrollViewGrid.transform.parent.gameObject;
			ScrollView.transform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{}
		
        UIPanel panelEquipLocal = ScrollView.GetComponent<UIPanel>();
        panelEquipLocal.clipOffset = new Vector2(0,0);
	}
	
	public void PlayerLeft()
	{
		Debug.Log("PlayerLeft");
	}
	
	public void PlayerRight()
    {
		Debug.Log("PlayerRight");
	}
	
    void AllowPlayerChange()
    {
        // menuHud is the inspector reference, separate from the menuHudInstance found by name in
        // Awake.
        menuHud.isLoadingThePlayer = false;
    }

    void AllowOpponentChange()
    {
        // Clears the HUD's opponent-loading flag so another opponent change can begin.
        menuHud.isLoadingAnOpponent = false;
    }

	/// <summary>
	/// Caches the PlayerSelectionEnabler on the object tagged "Friendly Team". While none is found,
	/// each call searches again and does nothing else.
	/// </summary>
	void NotifyScrollingToScript()
	{
		//If the script is not already referenced
		if (scriptPlayerSelection == null)
		{
			// Tag lookup happens only until a component is cached.
			GameObject goFriendlyTeam = GameObject.FindGameObjectWithTag("Friendly Team");
			if (goFriendlyTeam)
			{
				PlayerSelectionEnabler enabler = goFriendlyTeam.GetComponent<PlayerSelectionEnabler>();
				scriptPlayerSelection = enabler;
			}
		}

		//To notify the challenge and medal to the right ngui
		if (scriptPlayerSelection != null)
		{
			scriptPlayerSelection.UpdateLabelChallengeAndMedal();
		}
	}

	public bool PlayerEqualToOpponent()
	{
		// Because centering sets x = -index * emblemCellWidth, equal absolute x values mean the
		// same team index is centered in both grids. Example: both at index 5 give 5 * width.
		GameObject ScrollViewHolder = opponentsScrollViewGrid.transform.parent.gameObject;
		float scrollValueOpponent = Mathf.Abs(ScrollViewHolder.transform.localPosition.x);

		GameObject ScrollViewHolderPlayer = teamsScrollViewGrid.transform.parent.gameObject;
		float scrollValuePlayer = Mathf.Abs(ScrollViewHolderPlayer.transform.localPosition.x);

		// Exact float equality holds because both positions are produced by the same
		// multiplication.
		if(scrollValuePlayer == scrollValueOpponent)
		{
			return true;
		}
		return false;
	}
	#endregion
	#region ButtonDispatchers
	//Button Dispatchers
	//Powerup select
	public void SelectPowerUpPressed()
	{
		SoundManager.Instance.playSfx("FX_Menu_Button");
		// Power-up choice is shown as a message through SingletonMessagesCenter instead of a
		// direct panel call.
		Message message = new Message();
		message.Type = Message.MessageType.PowerUpSelection;
		SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
	}

    public void SoundsCheckboxClicked()
    {
		SoundManager.Instance.playSfx("FX_Menu_Button");

		// The drawn children flip according to which one is visible, while the Blackboard flag
		// flips on its own. They stay in step only because LoadPlayerPrefs drew them from that
		// same flag.
		if(soundsCheckbox.transform.Find("Checkmark").gameObject.activeSelf)
		{
			soundsCheckbox.transform.Find("Background").gameObject.SetActive(true);
			soundsCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
		}
		else
		{
			soundsCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			soundsCheckbox.transform.Find("Background").gameObject.SetActive(false);
		}

		// Flips the Blackboard setting.
		Blackboard.Instance.soundsEnabled = Blackboard.Instance.soundsEnabled ? false : true;

		// Saved as "True" or "False" under Settings.Sounds.
		EncryptedPlayerPrefs.SetString("Settings.Sounds",Blackboard.Instance.soundsEnabled.ToString());

		// The sound manager mutes effects when the setting is off.
		SoundManager.Instance.muteSfx = !Blackboard.Instance.soundsEnabled;

		SingletonAnalyticsManager.Instance.DesignSoundSettingsChanged(Blackboard.Instance.soundsEnabled);
    }
	
    public void MusicCheckboxClicked()
	{
		SoundManager.Instance.playSfx("FX_Menu_Button");

		// Same child flip as the sounds checkbox.
		if(musicCheckbox.transform.Find("Checkmark").gameObject.activeSelf)
		{
			musicCheckbox.transform.Find("Background").gameObject.SetActive(true);
			musicCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
		}
		else
		{
			musicCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			musicCheckbox.transform.Find("Background").gameObject.SetActive(false);
		}

		Blackboard.Instance.musicEnabled = Blackboard.Instance.musicEnabled ? false : true;

		EncryptedPlayerPrefs.SetString("Settings.Music",Blackboard.Instance.musicEnabled.ToString());

		SoundManager.Instance.muteMusic = !Blackboard.Instance.musicEnabled;

		// Unmuting always restarts Music_Menu, whichever track was playing before.
		if(SoundManager.Instance.muteMusic)
		{
			SoundManager.Instance.stopMusic();
		}
		else
		{
			SoundManager.Instance.playMusic("Music_Menu");
		}

		SingletonAnalyticsManager.Instance.DesignMusicSettingChanged(Blackboard.Instance.musicEnabled);
	}
	
	
	public void AlertsCheckboxClicked()
    {
		SoundManager.Instance.playSfx("FX_Menu_Button");

		// Same toggle pattern. It only saves and reports the alerts setting; the alert manager
		// itself is not called here.
		if(alertsCheckbox.transform.Find("Checkmark").gameObject.activeSelf)
		{
			alertsCheckbox.transform.Find("Background").gameObject.SetActive(true);
			alertsCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
		}
		else
		{
			alertsCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			alertsCheckbox.transform.Find("Background").gameObject.SetActive(false);
		}

		// Saved under Settings.Alerts.
		Blackboard.Instance.alertsEnabled = Blackboard.Instance.alertsEnabled ? false : true;

		EncryptedPlayerPrefs.SetString("Settings.Alerts",Blackboard.Instance.alertsEnabled.ToString());


		SingletonAnalyticsManager.Instance.DesignAlertsSettingChanged(Blackboard.Instance.alertsEnabled);
	}

	public void EveryplayCheckboxClicked()
    {
		SoundManager.Instance.playSfx("FX_Menu_Button");

		// The Everyplay state lives in SingletonEngagementManager; this handler does not write it
		// to EncryptedPlayerPrefs.
		if(everyplayCheckbox.transform.Find("Checkmark").gameObject.activeSelf)
		{
			everyplayCheckbox.transform.Find("Background").gameObject.SetActive(true);
			everyplayCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
		}
		else
		{
			everyplayCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
			everyplayCheckbox.transform.Find("Background").gameObject.SetActive(false);
		}

		// Flips the engagement manager's value, then logs and reports it.
		SingletonEngagementManager.Instance.everyplayEnabled = SingletonEngagementManager.Instance.everyplayEnabled ? false : true;

		Debug.Log("[MENUMANAGER] - Switching Everyplay to: " + SingletonEngagementManager.Instance.everyplayEnabled);

		SingletonAnalyticsManager.Instance.DesignEveryPlaySettingChanged(SingletonEngagementManager.Instance.everyplayEnabled);
	}

	public void ToggleGamePadCheckboxClicked(bool connected)
	{
		SoundManager.Instance.playSfx("FX_Menu_Button");

		// Sets the checkbox from the connection state passed in rather than flipping it. Nothing
		// happens when the checkbox or either child is missing.
		if(gamepadCheckbox != null && gamepadCheckbox.transform.Find("Background") != null && gamepadCheckbox.transform.Find("Checkmark") != null)
		{
			// Disconnected shows Background; connected shows Checkmark.
			if(!connected)
			{
				gamepadCheckbox.transform.Find("Background").gameObject.SetActive(true);
				gamepadCheckbox.transform.Find("Checkmark").gameObject.SetActive(false);
			}
			else
			{
                gamepadCheckbox.transform.Find("Checkmark").gameObject.SetActive(true);
                gamepadCheckbox.transform.Find("Background").gameObject.SetActive(false);
			}
		}
	}

	public void LanguagePopupListClicked()
	{
		// UIPopupList.current is the popup whose callback is running, so this must be called from
		// that popup's change event.
		Blackboard.Instance.language = UIPopupList.current.value;

		// Uses the key Settings.Language, separate from the Language key read by HandleLanguages.
		// SpecificCulture reads this Blackboard.language value.
		EncryptedPlayerPrefs.SetString("Settings.Language",Blackboard.Instance.language);
		if (OnLanguageChange != null)
			OnLanguageChange();
	}
	#endregion
	#region generals

	public void UpdatePlayerInformation ()
    {

		// Compares against the stored level before overwriting it, so a level-up is detected
		// exactly once per increase. Example: stored 3 and current 4 shows the message for level
		// 4.
		bool levelChanged = false;

		// The stored level defaults to 1 when absent.
		if (Blackboard.Instance.userLevel > EncryptedPlayerPrefs.GetInt("Settings.User.Level", 1))
		{
			levelChanged = true;
		}

		// The clamp happens after the comparison, so a level below 1 is saved as 1 without
		// counting as a level change.
		if (Blackboard.Instance.userLevel < 1)
		{
			Blackboard.Instance.userLevel = 1;
		}

        EncryptedPlayerPrefs.SetInt("Settings.User.Level", Blackboard.Instance.userLevel);
        // Coins and gems are stored as strings produced by Blackboard.Encrypt rather than as ints.
        EncryptedPlayerPrefs.SetString("Settings.Coins", Blackboard.Instance.Encrypt(Blackboard.Instance.coins));
        EncryptedPlayerPrefs.SetString("Settings.Gems", Blackboard.Instance.Encrypt(Blackboard.Instance.gems));
        EncryptedPlayerPrefs.SetInt("Competition.League", Blackboard.Instance.selectedLeague);
        EncryptedPlayerPrefs.SetInt("Competition.Cup", Blackboard.Instance.selectedTournament);
		// Forces the writes to disk before listeners react.
		EncryptedPlayerPrefs.Save();

		// OnLanguageChange is raised as a general refresh after every save, not only on language
		// changes.
		if (OnLanguageChange != null)
		{
			OnLanguageChange();
		}

		if (levelChanged)
		{
			LevelChangedTo(Blackboard.Instance.userLevel);
		}

    }

	public void LoadEquipmentUnlocked()
	{
		// A missing key counts as "False"; any stored text other than exactly "False" counts as
		// unlocked.
		if (EncryptedPlayerPrefs.GetString("SecondEquipmentUnlocked", "False") == "False")
        {
            secondEquipmentUnlocked = false;
        }
        else
        {
			secondEquipmentUnlocked = true;
        }
		
		// Same rule for the third equipment.
		if (EncryptedPlayerPrefs.GetString("ThirdEquipmentUnlocked", "False") == "False")
		{
            thirdEquipmentUnlocked = false;
		}
        else
        {
            thirdEquipmentUnlocked = true;
        }
	}


    public void SetEquipmentUnlocked(int equipmentIndex, bool unlocked)
    {
        // Index 1 maps to the second equipment and 2 to the third; any other index only logs an
        // error.
        switch (equipmentIndex)
        {
            case 1:
                secondEquipmentUnlocked = true;
                EncryptedPlayerPrefs.SetString("SecondEquipmentUnlocked", unlocked.ToString());
                break;
            case 2:
                thirdEquipmentUnlocked = true;
                EncryptedPlayerPrefs.SetString("ThirdEquipmentUnlocked", unlocked.ToString());
                break;
            default:
                Debug.LogError("Variable equipmentIndex has to be 1 or 2 and it's: " + equipmentIndex);
                break;
        }

        // OnUnlockEquipment is raised with the same index only when unlocked is true.
        if (unlocked)
        {
            TriggerOnUnlockEquipment(equipmentIndex);
			Debug.Log ("Equipment has been unlocked");
        }
    }

	public void SetEquipmentUnlocking(int index, bool isCpu)
	{
		// The player and CPU values are kept apart, and equipmentUnlocking mirrors whichever was
		// set last.
		if(!isCpu)
		{
			equipmentUnlockingPlayer = index;
			equipmentUnlocking = equipmentUnlockingPlayer;
		}
		else
		{
			equipmentUnlockingCpu = index;
			equipmentUnlocking = equipmentUnlockingCpu;
		}
	}

	#endregion

	public void CreateFriendly()
	{
		// Updates indexTeam from the user team id, then indexOpponent from the CPU id. That second
		// step also raises OnSelectedTeam and refreshes the team lists.
		DetectSelectedPlayerFriendly();
		DetectSelectedOpponent();
	}

    public void CreateTournament()
    {
        // Sets selectedTeam, which GetTeamWithID uses below.
        DetectSelectedTeam();

        // Clears both tournament candidate keys before a new tournament is created.
        if (EncryptedPlayerPrefs.GetString("Candidate1ForTournament") != null)
        {
			EncryptedPlayerPrefs.DeleteKey("Candidate1ForTournament");
        }

        if (EncryptedPlayerPrefs.GetString("Candidate2ForTournament") != null)
        {
            EncryptedPlayerPrefs.DeleteKey("Candidate2ForTournament");
        }

		// The match count selects the size: 8 is Light, 16 Medium, 32 Complete; any other count
		// creates no tournament.
		if (tournamentList[Blackboard.Instance.selectedTournament].matches == 8)
		{
			//light
			CompetitionManager.Instance.CreateTournament(TournamentType.Light, CompetitionManager.Instance.GetTeamWithID(selectedTeam));
		}
		else if (tournamentList[Blackboard.Instance.selectedTournament].matches == 16)
		{
			//medium
			CompetitionManager.Instance.CreateTournament(TournamentType.Medium, CompetitionManager.Instance.GetTeamWithID(selectedTeam));
		}
		else if (tournamentList[Blackboard.Instance.selectedTournament].matches == 32)
		{
			//complete
			CompetitionManager.Instance.CreateTournament(TournamentType.Complete, CompetitionManager.Instance.GetTeamWithID(selectedTeam));
		}
    }

    public void GetNewTournamentMatch()
    {
        // Logs an error when no tournament is running.
        if (CompetitionManager.Instance.CurrentTournament == null)
        {
            Debug.LogError("Trying to continue a Tournament that does not exists.");
        }

		// The next match's Local team becomes the user's team and its Visitor the CPU team.
		Blackboard.Instance.currentTournamentMatch = CompetitionManager.Instance.CurrentTournament.GetNextMatchForUser();
		Blackboard.Instance.userPlayerSelectedTeam = Blackboard.Instance.currentTournamentMatch.Local.ID;
		Blackboard.Instance.cpuPlayerSelectedTeam = Blackboard.Instance.currentTournamentMatch.Visitor.ID;

		// Updates the title from the current phase, then both emblems.
		ShowCurrentTournamentPhase();

		ShowUserEmblem(Blackboard.Instance.currentTournamentMatch.Local.ID);
		
		ShowOpponentEmblem(Blackboard.Instance.currentTournamentMatch.Visitor.ID);
    }

    public void CreateLeague()
	{
		// Integer division: 10 matches give a goal of 6, and 9 matches give 5. selectedLeague must
		// be a valid position in leagueList.
		int roundsGoal = leagueList[Blackboard.Instance.selectedLeague].matches/2 + 1;

        // Sets selectedTeam, which CreateLeague passes below.
        DetectSelectedTeam();

		CompetitionManager.Instance.CreateLeague(roundsGoal, CompetitionManager.Instance.GetTeamWithID(selectedTeam));
	}

	public void GetNewLeagueMatch()
	{
		if (CompetitionManager.Instance.CurrentLeague == null)
		{
			Debug.LogError("Trying to continue a League that does not exists.");
		}

		// Same flow as GetNewTournamentMatch, with the league round shown as the title.
		Blackboard.Instance.currentLeagueMatch = CompetitionManager.Instance.CurrentLeague.GetNextMatchForUser();
		Blackboard.Instance.userPlayerSelectedTeam = Blackboard.Instance.currentLeagueMatch.Local.ID;
		Blackboard.Instance.cpuPlayerSelectedTeam = Blackboard.Instance.currentLeagueMatch.Visitor.ID;

		ShowCurrentLeagueRound();

        ShowUserEmblem(Blackboard.Instance.currentLeagueMatch.Local.ID);

		ShowOpponentEmblem(Blackboard.Instance.currentLeagueMatch.Visitor.ID);
	}

	public void CreateSurvival()
    {
        DetectSelectedTeam();
		// The user's team data is looked up by selectedTeam and handed to CompetitionManager to
		// start the survival run.
		Team playerTeamData = CompetitionManager.Instance.GetTeamWithID(selectedTeam);		
		CompetitionManager.Instance.CreateSurvival(playerTeamData);
    }

    public void GetNewSurvivalMatch()
    {
        // Unlike the league and tournament paths, only the opponent emblem is refreshed; the user
        // emblem stays as it was.
        Blackboard.Instance.currentSurvivalMatch = CompetitionManager.Instance.CurrentSurvival.GetNewMatch();
		Blackboard.Instance.userPlayerSelectedTeam = Blackboard.Instance.currentSurvivalMatch.Local.ID;
		Blackboard.Instance.cpuPlayerSelectedTeam = Blackboard.Instance.currentSurvivalMatch.Visitor.ID;

		Debug.Log("Player Team: " + Blackboard.Instance.currentSurvivalMatch.Local.ID);
		Debug.Log("Next Rival: " + Blackboard.Instance.currentSurvivalMatch.Visitor.ID);

		// Shows the round number before the opponent emblem updates.
		ShowCurrentSurvivalRound();
		
		ShowOpponentEmblem(Blackboard.Instance.currentSurvivalMatch.Visitor.ID);
    }

	void ShowUserEmblem(string id)
	{
		// The search runs until it finds the id, so the id must be present in teamsIdList.
		bool found = false;
		int index = 0;
		while (!found)
		{
			if (id == Instance.teamsIdList[index])
			{
				found = true;
			}
			else
			{
				index++;
			}
		}

		if (found)
		{
			// The EmblemLoader on userEmblem takes the team id and updates its own index.
			userEmblem.GetComponent<EmblemLoader>().ShowUserEmblemAndUpdateIndex(id);
		}
	}

    public void LoadLanguageSelector()
    {
		// The first call only clears firstTime and returns.
		if(firstTime){
			firstTime = false;
			return;
		}
    }
    
	void ShowOpponentEmblem(string id)
	{
		// Also shows a random player of the opponent team through the PlayerLoader.
		opponentEmblem.GetComponent<EmblemLoader>().ShowOpponentEmblem(id);
		opponentPlayer.GetComponent<PlayerLoader>().ShowRandomOpponentPlayer();
	}
	
	public void ShowCurrentTournamentPhase()
	{
		// Phases not listed below leave the title as it was.
		Phase phase = CompetitionManager.Instance.CurrentTournament.CurrentPhase;

		if(phase == Phase.GroupStage)
		{
			playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("GROUPSTAGE");
		}
		else if(phase == Phase.RoundOf16)
		{
			playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("ROUNDOF16");
		}
		else if(phase == Phase.QuarterFinal)
		{
			playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("QUARTER");
		}
		else if(phase == Phase.SemiFinal)
		{
			playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("SEMIFINAL");
		}
		else if(phase == Phase.Final)
		{
			playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("FINAL");
		}
	}

	public void ShowCurrentLeagueRound()
	{
		// CurrentStage counts from 0. Example: stage 2 of 10 stages shows "MATCHDAY 3 / 10" in the
		// loaded language.
		playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("MATCHDAY") + " " + (CompetitionManager.Instance.CurrentLeague.CurrentStage + 1).ToString() + " / " + CompetitionManager.Instance.CurrentLeague.Stages.Count;
	}

    public void ShowCurrentSurvivalRound()
    {
        // The survival Round is shown as stored, without adding 1.
        playerSelectionTitle.GetComponent<UILabel>().text = Localization.Get("ROUND") + " " + CompetitionManager.Instance.CurrentSurvival.Round.ToString();
    }

	#region ShowScrollViews	
	public void ShowPlayerUserScrollViewWithId(string id)
	{
		//Create another method to detect movement, and move
		//Detect the index with id
		int index = 0;
		// If the id is absent, the loop ends with index equal to teamsIdList.Count. The scroll
		// view then moves one cell past the last team, and the centered emblem is not changed.
		bool found = false;
		while (!found && index <teamsIdList.Count)
		{
			if (id.Equals(teamsIdList[index]))
			{
				found = true;
			}
			else
			{
				//no return available, needs if and else
				index++;
			}
		}//Index is our good friend here

		GameObject ScrollViewHolder = teamsScrollViewGrid.transform.parent.gameObject;
		// A running SpringPanel would animate the panel back to its own target, so it is disabled
		// before the position is set directly.
		SpringPanel tmpPanel = ScrollViewHolder.GetComponent<SpringPanel>();
		if (tmpPanel != null)
			tmpPanel.enabled = false;
		
		// Example: index 2 with 150-wide cells gives x = -300 and clipOffset x = 300.
		float finalPosition = emblemCellWidth * index;
		ScrollViewHolder.transform.localPosition = new Vector3( -finalPosition, 0, 0);
		UIPanel panelEquipLocal = ScrollViewHolder.GetComponent<UIPanel>();
		panelEquipLocal.clipOffset = new Vector2(finalPosition,0);
		


		// The emblem is swapped only when a centered child already exists. The old one unloads and
		// the new one is activated and loaded.
		if (found)
		{
			if (teamCentered != null)
			{
				GameObject newCentered = teamChildren[index];
				if (newCentered != teamCentered)
				{
					EmblemPrefabComponent emblem = teamCentered.GetComponent<EmblemPrefabComponent>();
					emblem.UnLoadObjects();
					newCentered.SetActive(true);
					newCentered.GetComponent<EmblemPrefabComponent>().ShowAndLoadObject();
					teamCentered = newCentered;
				}
			}
		}
	}	
	
	public void ShowPlayerSurvivalUserScrollViewWithId(string id)
    {
        // A null or empty id falls back to the fixed id "SPA".
        if(id == string.Empty || id == null)
            id = "SPA";
        
        //Create another method to detect movement, and move
        //Detect the index with id
        int index = 0;
        bool found = false;
		while (!found && index <teamsIdList.Count)
        {
            if (id.Equals(teamsIdList[index]))
            {
                found = true;
            }
            else
            {
                //no return available, needs if and else
                index++;
            }
        }//Index is our good friend here
        
        GameObject ScrollViewHolder = survivalScrollViewGrid.transform.parent.gameObject;

        float finalPosition = emblemCellWidth * index;
		// Same SpringPanel handling and position math as ShowPlayerUserScrollViewWithId, applied
		// to the survival grid.
		SpringPanel tmpPanel = ScrollViewHolder.GetComponent<SpringPanel>();
		if (tmpPanel != null)
			tmpPanel.enabled = false;


		ScrollViewHolder.transform.localPosition = new Vector3( -finalPosition, 0, 0 );
		UIPanel panelEquipLocal = ScrollViewHolder.GetComponent<UIPanel>();
		panelEquipLocal.clipOffset = new Vector2(finalPosition, 0);
        

        
        if (found)
        {
            if (survivalCentered != null)
            {
				GameObject newCentered = survivalChildren[index];
                if (newCentered != survivalCentered)
                {
					EmblemPrefabComponent emblem = survivalCentered.GetComponent<EmblemPrefabComponent>();
					emblem.UnLoadObjects();
					newCentered.SetActive(true);
					newCentered.GetComponent<EmblemPrefabComponent>().ShowAndLoadObject();
					survivalCentered = newCentered;
                }
            }
        }
    }
	
	public void ShowOpponentScrollViewWithId(string id)
	{
		//Create another method to detect movement, and move
		//Detect the index with id
		int index = 0;
		bool found = false;
		while (!found && index <teamsIdList.Count)
		{
			if (id.Equals(teamsIdList[index]))
			{
				found = true;
			}
			else
			{
				//no return available, needs if and else
				index++;
			}
		}//Index is our good friend here
		
        GameObject ScrollViewHolder = opponentsScrollViewGrid.transform.parent.gameObject;
        
        // Same centering for the opponent grid, using opponentChildren and opponentCentered.
        float finalPosition = emblemCellWidth * index;
        SpringPanel tmpPanel = ScrollViewHolder.GetComponent<SpringPanel>();
        if (tmpPanel != null)
            tmpPanel.enabled = false;
        
        
        ScrollViewHolder.transform.localPosition = new Vector3( -finalPosition, 0, 0);
        UIPanel panelEquipVisitor = ScrollViewHolder.GetComponent<UIPanel>();
        panelEquipVisitor.clipOffset = new Vector2(finalPosition, 0);

		

		// As in the other grids, the emblem is swapped only for a found id that differs from the
		// one already centered.
		if (found)
		{
			if (opponentCentered != null)
			{
				GameObject newCentered = opponentChildren[index];
				if (newCentered != opponentCentered)
				{
					EmblemPrefabComponent emblem = opponentCentered.GetComponent<EmblemPrefabComponent>();
					emblem.UnLoadObjects();
					newCentered.SetActive(true);
					newCentered.GetComponent<EmblemPrefabComponent>().ShowAndLoadObject();
					opponentCentered = newCentered;
				}
			}
		}
	}
	#endregion

	public void TournamentEnded()
	{
		if(OnTournamentChange != null)
			OnTournamentChange();
	}

	public void LeagueEnded()
	{
		if(OnLeagueChange != null)
			OnLeagueChange();
	}

	public void GameModeChanged()
	{
		if(OnGameModeChange != null)
			OnGameModeChange();
	}

	public void TriggerOnMenuChanged(string menuName)
	{
		// Passes the menu name straight to the subscribers.
		if(OnMenuChanged != null)
		{
			OnMenuChanged(menuName);
		}
	}

    public void TriggerOnChangeClothes()
    {
        if (OnChangeClothes != null)
        {
            OnChangeClothes();
        }
    }

	public void TriggerOnUnlockEquipment(int equipIndex)
	{
		if (OnUnlockEquipment != null)
		{
			OnUnlockEquipment(equipIndex);
		}
	}

	public static string SpecificCulture()
    {
		string culture;

		// The compare is case-sensitive against upper-case names; any other value, including
		// "English" in mixed case, falls back to "en-US". Example: "GERMAN" gives "de-DE".
		if(Blackboard.Instance.language.Equals("ENGLISH"))
		{
			culture = "en-US";
		}
		else if(Blackboard.Instance.language.Equals("FRENCH"))
		{
			culture = "fr-FR";
		}
		else if(Blackboard.Instance.language.Equals("ITALIAN"))
		{
			culture = "it-IT";
		}
		else if(Blackboard.Instance.language.Equals("GERMAN"))
		{
			culture = "de-DE";
		}
		else if(Blackboard.Instance.language.Equals("SPANISH"))
		{
			culture = "es-ES";
		}
		else
		{
			culture = "en-US";
		}

		return culture;
    }
	
	/// <summary>
	/// Asks the in-app manager to initialize its products.
	/// </summary>
	void LoadInappProducts()
	{
        SingletonInAppManager.Instance.InitializeInapps();
	}

	void LoadAnalytics()
	{
        // Turns on the alert manager and starts analytics; this runs in Awake after all the data
        // loading.
        SingletonAlertManager.Instance.enableAlerts();
        SingletonAnalyticsManager.Instance.InitAnalytics();
	}

	void LoadVideoAdsManager()
	{
	}
	
	public int indexForButtonType(MenuHudInput.MenuHudButtonTypes buttonType)
	{
		// Tournament1 to Tournament9 and League1 to League9 each map to 0 to 8. Any other button
		// returns 0.
		int index = 0;
		
		//TOURNAMENT
		if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament1)
		{
			index = 0;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament2)
		{
			index = 1;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament3)
		{
			index = 2;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament4)
		{
			index = 3;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament5)
		{
			index = 4;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament6)
		{
			index = 5;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament7)
		{
			index = 6;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament8)
		{
			index = 7;
		}
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.Tournament9)
		{
			index = 8;
		}
		
		//LEAGUE
		if(buttonType == MenuHudInput.MenuHudButtonTypes.League1)
		{
			// The league chain runs on its own after the tournament chain. A tournament button
			// matches nothing here and keeps its index. Example: League4 gives 3.
			index = 0;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League2)
		{
			index = 1;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League3)
		{
			index = 2;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League4)
		{
			index = 3;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League5)
		{
			index = 4;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League6)
		{
			index = 5;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League7)
		{
			index = 6;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League8)
		{
			index = 7;
		}
		
		else if(buttonType == MenuHudInput.MenuHudButtonTypes.League9)
		{
			index = 8;
		}
		
		return index;
	}
	
	public bool isTournamentLocked(MenuHudInput.MenuHudButtonTypes buttonType)
	{
		bool _lock = false;
		
		//TOURNAMENT
		
		int index = indexForButtonType(buttonType);
		
		// A position past the end of the list counts as unlocked rather than throwing.
		if(index >= Instance.tournamentList.Count)
			return false;
		
		_lock = Instance.tournamentList[index].locked;

		return _lock;
	}
	
	public bool isLeagueLocked(MenuHudInput.MenuHudButtonTypes buttonType)
	{
		bool _lock = false;
		
		//LEAGUE
		
		
		int index = indexForButtonType(buttonType);
		
		// Same bound check for leagues.
		if(index >= Instance.leagueList.Count)
			return false;

		_lock = Instance.leagueList[index].locked;
		
		return _lock;
	}
	
	void LevelChangedTo(int newLevel)
	{
		Debug.Log("New Level to" + newLevel);
		// The level-up message carries the new level as text in param1.
		Message message = new Message();
		
		message.Type = Message.MessageType.LevelUp;
		message.param1 = newLevel.ToString();
		// param2 is a fixed value passed along with the level.
		message.param2 = "5";

		SingletonMessagesCenter.Instance.EnqueueAndShowNow(message);
	}

	public void RefreshPowerupScroll()
	{
		// Raises OnSelectedTeam, the same event DetectSelectedOpponent raises, so power-up
		// listeners refresh.
		if(OnSelectedTeam != null)
		{
			OnSelectedTeam();
		}
	}
	
	public void RefreshPlayerUserSelectedPowerUp()
	{
		// Raises OnSelectedPowerUp for listeners that show the user's chosen power-up.
		if(OnSelectedPowerUp != null)
		{
			OnSelectedPowerUp();
		}
	}

	public string StringToCamelCase(string stringToConvert)
	{
		// Upper-cases the first character and lower-cases the rest. Example: "FRENCH" becomes
		// "French". An empty string throws because Substring(0, 1) needs one character.
		string result = stringToConvert.Substring(0, 1).ToUpper() + stringToConvert.Substring(1, stringToConvert.Length - 1).ToLower();

		return result;
    }
	
	//FACEBOOK
	private void SetInit()
	{
		// Callback for FB.Init; FB.ActivateApp logs an app activation event once the SDK is ready.
		Debug.Log("Facebook activated app");
		FB.ActivateApp();
	}
	
	private void FacebookLogin()
	{
		Debug.Log("FacebookLogin--------");
		// Only initializes the Facebook SDK, once per run; no login is requested here.
		if (!FB.IsInitialized)
			FB.Init(SetInit, OnHideUnity, null);
	}
	
	void OnHideUnity(bool isGameShown)
	{
		// Time.timeScale 0 freezes gameplay time while the SDK covers the game. It also makes
		// Time.deltaTime 0, which Update skips.
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
		
	}



	private void InitGamepadControllers()
	{
		// Subscribes to connection changes, then syncs the checkbox to the current state at once.
		// OnDisable removes the same handler.
		SingletonGamePadController.Instance.SingletonGamePadControllerChanged += ToggleGamePadCheckboxClicked;
		ToggleGamePadCheckboxClicked(SingletonGamePadController.Instance.connected);
	}
}
