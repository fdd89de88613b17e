/*
 * Routes the game's analytics calls through one singleton that reports to three backends: a
 * GoogleAnalyticsV3 component found in the scene, the static progression, design, resource and
 * business calls of the GameAnalytics SDK, and Adjust. InitAnalytics decides the A/B test mode,
 * either from a value pushed in server data or from encrypted player prefs, and then finds the
 * Google component. Most event methods build their text from game state read at the moment of
 * sending: the game mode and selected league or tournament in Blackboard, competition progress in
 * CompetitionManager, and league and cup lists in MenuManager. The class keeps a little state
 * between calls. lastPhase is written by ProgressionStartMatch and read by
 * ProgressionEndNonFriendlyMatch, so for tournaments the start call must come before the end call.
 * lastMenu is written by navigation events and later read by the Android business event.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Apart from the A/B mode, the last tournament phase and the last menu name, the class holds no
/// state of its own; every other value in an event is looked up when that event is sent.
/// </summary>
public class SingletonAnalyticsManager : Singleton<SingletonAnalyticsManager>
{
	bool cupResultScreenEventSent = false;

	/// <summary>
	/// Can be assigned in the inspector; when it is null, GoogleAnalyticsInit looks for a scene
	/// object named "GAv3". Each Google send method runs that lookup again first if the field is
	/// still null.
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// The text differs by branch: a server push stores the pushed text as given (for example "1"),
	/// while the local branch stores the enum name (for example "A").
	/// </summary>
	public string userTestABMode;			//Ab string debug
	public TestABMode testMode;				//AB test descriptor (Enum)

	/// <summary>
	/// Set only at the end of InitAnalytics, so a call that exits early or throws can be tried
	/// again.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// These Spanish labels become the action and label text of the Google events in
	/// GoogleAnalyticsSendScreen and the shop methods. Changing a value changes the text that is
	/// sent.
	/// </summary>
	public const string kFriendlyMode	   		= "Amistoso";
	public const string kLeagueMode				= "Liga";
	public const string kCupMode					= "Copa";
	public const string kSurvivalMode			= "Desafio";
	public const string kTeamChallengue		= "Reto";
	public const string kPlay						= "Jugar";
	public const string kInteractionCategory	= "Interaccion";
	public const string kConversionCategory   = "Conversion";
	public const string kScorePanelLevelUpAction = "Compra_Doble_Billetes";
	public const string kShopBuyGoldAction = "Compra_Oro";
	public const string kShopWatchAdAction = "Ver_Anuncio";
	public const string kShopBuyNoAds = "Compra App sin anuncios";
	/// <summary>
	/// Written by DesignAndProgressionNavigationWindow and passed into the Google Play business
	/// event. It stays empty until the first navigation event.
	/// </summary>
	public string lastMenu 	= string.Empty;
	/// <summary>
	/// Within this class it is set only by InitAnalytics, together with initialized.
	/// </summary>
	public bool analyticsStarted = false;

	/// <summary>
	/// Captured when a tournament match starts, so the end event reports the same phase as the
	/// start event instead of reading CurrentPhase again.
	/// </summary>
	private Phase lastPhase;

	/// <summary>
	/// Stored as an int under the "TestABMode" prefs key, so A is 0 and B is 1. The value -1 is
	/// used as the "nothing saved yet" marker.
	/// </summary>
	public enum TestABMode
	{
		A,
		B
	};

	/// <summary>
	/// Protected so that instances come through Singleton&lt;T&gt;.Instance rather than through
	/// new.
	/// </summary>
	protected SingletonAnalyticsManager ()
	{
	}

	public void Start ()
	{
	
	}

	/// <summary>
	/// A mode pushed by the server takes priority and is written to prefs. When there is no push, a
	/// mode saved earlier is reused. When nothing is saved, the user gets A and that is saved. The
	/// Google component is looked up last.
	/// </summary>
	public void InitAnalytics ()
	{
		// The early return keeps a second call from reading server data again or rewriting prefs.
		if (initialized)
			return;

		/* GoToMarket Ab test mode loader */

		if (LoadServerData.Instance.serverDataSave != null && LoadServerData.Instance.serverDataSave.testModePushed != null && !LoadServerData.Instance.serverDataSave.testModePushed.Equals ("")) {
			// The pushed text is parsed as an integer and cast to the enum, so "1" becomes B.
			// int.Parse throws on non-numeric text, and the method then leaves before initialized
			// is set.
			userTestABMode = LoadServerData.Instance.serverDataSave.testModePushed.ToString ();
			testMode = (TestABMode)int.Parse (userTestABMode);
			// Writing the pushed mode replaces any mode saved before, so later launches without a
			// push keep it.
			EncryptedPlayerPrefs.SetInt ("TestABMode", (int)testMode);				// We force the PushTest Mode
			EncryptedPlayerPrefs.Save ();
		} else {
			// GetInt returns the -1 default only when the key has never been written, which marks
			// a first run without a pushed mode.
			if (EncryptedPlayerPrefs.GetInt ("TestABMode", -1) == -1) {
				// Seeds Unity's random generator from the clock. The long tick count is cast to
				// int, which keeps its low 32 bits. The choice below does not use the generator: a
				// user with no push always gets A.
				UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
				testMode = TestABMode.A;
				userTestABMode = testMode.ToString ();
				EncryptedPlayerPrefs.SetInt ("TestABMode", (int)testMode);			// We save the new testMode (=A) and is not changed anymore
				EncryptedPlayerPrefs.Save ();
			} else {
				// Reads the saved int back. If an earlier push stored 1, userTestABMode becomes
				// "B".
				testMode = (TestABMode)EncryptedPlayerPrefs.GetInt ("TestABMode", -1);
				userTestABMode = testMode.ToString ();						// We get the test mode (=A)
			}
		}
		Debug.Log ("Loaded Analytics Mode " + testMode);

		// The flags are set only after both the mode and the Google component have been handled.
		GoogleAnalyticsInit();
		initialized 	= true;
		analyticsStarted = true;
	}

	/// <summary>
	/// Searches only when no reference is set yet, so a component assigned in the inspector is
	/// kept. If no object named "GAv3" exists, the field stays null.
	/// </summary>
	public void GoogleAnalyticsInit ()
	{
		if (googleAnalytics == null && GameObject.Find ("GAv3") != null) {
			googleAnalytics = GameObject.Find ("GAv3").GetComponent<GoogleAnalyticsV3> ();
			Debug.Log ("Loaded Google Analytics: " + googleAnalytics.name);
		}
	}

	#region Google_Analytics_Calls
	public void GoogleAnalyticsSendDoubleMoney(){
	}

	/// <summary>
	/// Like the other Google shop events, this one builds a hit with an action and a category, logs
	/// it, and then calls DispatchHits to send queued hits right away.
	/// </summary>
	public void GoogleAnalyticsSendNoAds(){
		if (googleAnalytics == null) {
			GoogleAnalyticsInit ();
		}
		googleAnalytics.LogEvent (new EventHitBuilder().SetEventAction(kShopBuyNoAds).SetEventCategory(kConversionCategory));
		googleAnalytics.DispatchHits();
	}

	/// <summary>
	/// The int overload turns the amount into its decimal text, so 500 is sent as the label "500".
	/// The string overload below passes its label through unchanged.
	/// </summary>
	public void GoogleAnalyticsBuyGold( int amount ){
		if (googleAnalytics == null) {
			GoogleAnalyticsInit ();
		}
		googleAnalytics.LogEvent (new EventHitBuilder().SetEventAction(kShopBuyGoldAction).SetEventCategory(kConversionCategory).SetEventLabel(amount.ToString()));
		googleAnalytics.DispatchHits();
	}

	public void GoogleAnalyticsBuyGold(string amount ){
		if (googleAnalytics == null) {
			GoogleAnalyticsInit ();
		}
		googleAnalytics.LogEvent (new EventHitBuilder().SetEventAction(kShopBuyGoldAction).SetEventCategory(kConversionCategory).SetEventLabel(amount));
		googleAnalytics.DispatchHits();
	}

	/// <summary>
	/// Uses the interaction category, unlike the purchase events above, which use the conversion
	/// category.
	/// </summary>
	public void GoogleAnalyticsWatchAd (){
		if (googleAnalytics == null) {
			GoogleAnalyticsInit ();
		}
		googleAnalytics.LogEvent (new EventHitBuilder().SetEventAction(kShopWatchAdAction).SetEventCategory(kInteractionCategory));
		googleAnalytics.DispatchHits();
	}
	/// <summary>
	/// Maps a known screen name to a mode action. Any other name returns without sending. The menu
	/// screens are skipped once Blackboard.matchPlayed is true, so coming back to a menu after a
	/// match is not counted again. "Survival Menu" has no such check.
	/// </summary>
	public void GoogleAnalyticsSendScreen (string screenName)
	{
		EventHitBuilder googleEvent = new EventHitBuilder();
		googleEvent.SetEventCategory(kInteractionCategory);

		if (googleAnalytics == null) {
			GoogleAnalyticsInit ();
		}
		switch (screenName) {
		case "Friendly Team Menu":
			// The friendly screen needs two conditions: no match played yet, and the current mode
			// being Friendly. Otherwise nothing is sent.
			if (Singleton<Blackboard>.Instance.matchPlayed) return;
			if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly) {
				googleEvent.SetEventAction (kFriendlyMode);
			} else
				return;
			break;
		case "Survival Menu":
			googleEvent.SetEventAction(kSurvivalMode);
			break;
		case "Tournament Menu":
			if ( Singleton<Blackboard>.Instance.matchPlayed ) return;
			googleEvent.SetEventAction(kCupMode);
			break;
		case "League Menu":
			if ( Singleton<Blackboard>.Instance.matchPlayed ) return;
			googleEvent.SetEventAction(kLeagueMode);
			break;
		// "Partido" always sends the play action and adds the current mode as its label. A mode
		// outside these five still sends the event, just without a label.
		case "Partido": googleEvent.SetEventAction(kPlay);
			switch (Singleton<Blackboard>.Instance.gameMode) {
			case Blackboard.GameMode.Friendly:
				googleEvent.SetEventLabel (kFriendlyMode);
				break;
			case Blackboard.GameMode.League:
				googleEvent.SetEventLabel (kLeagueMode);
				break;
			case Blackboard.GameMode.Tournament:
				googleEvent.SetEventLabel (kCupMode);
				break;
			case Blackboard.GameMode.Survival:
				googleEvent.SetEventLabel (kSurvivalMode);
				break;
			case Blackboard.GameMode.TeamChallenge:
				googleEvent.SetEventLabel (kTeamChallengue);
				break;
			}
			break;
		default: return;
		}
		googleAnalytics.LogEvent(googleEvent);
		googleAnalytics.DispatchHits();
	}
	#endregion

	#region GameAnalytics_Calls_Progression
	/// <summary>
	/// Only send this call in the creation of the starting menu of a match
	/// </summary>
	public void ProgressionStartMatch ()
	{
		// Each case sends a Start progression event with three parts: a stage, phase or round; a
		// competition id; and "Level_N" for the player's total skill upgrades. For example, league
		// stage 3 in selected league 2 with 12 upgrades gives "League_03", "League_02" and
		// "Level_12". Any other mode sends nothing.
		switch (Singleton<Blackboard>.Instance.gameMode) {
		case Blackboard.GameMode.Friendly:
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"Friendly",
				"Friendly",
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
			break;
		case Blackboard.GameMode.League:
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"League_"+CompetitionManager.Instance.CurrentLeague.CurrentStage.ToString("00"),
				"League_"+Singleton<Blackboard>.Instance.selectedLeague.ToString("00"),
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
			break;
		case Blackboard.GameMode.Tournament:
			// Saved here for ProgressionEndNonFriendlyMatch, which has no other way of knowing the
			// phase.
			lastPhase = CompetitionManager.Instance.CurrentTournament.CurrentPhase;
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"Tournament_"+lastPhase.ToString(),
				"Tournament_"+Singleton<Blackboard>.Instance.selectedTournament.ToString("00"),
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
			break;
		case Blackboard.GameMode.Survival:
			// Rounds are padded to three digits, so round 7 gives "Survival_007". Team challenge
			// counts below are not padded, so 4 gives "TeamChallenge_4".
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"Survival_"+CompetitionManager.Instance.CurrentSurvival.Round.ToString("000"),
				"Survival",
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
			break;
		case Blackboard.GameMode.TeamChallenge:
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"TeamChallenge_"+Singleton<Blackboard>.Instance.challengeMatchesPlayed,
				"TeamChallenge",
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// A goal difference of zero or more counts as Complete, so a draw completes the progression; a
	/// negative difference fails it. The difference itself is sent as the score.
	/// </summary>
	public void ProgressionEndFriendlyMatch (int goalsDelta)
	{
		GameAnalyticsSDK.GA_Progression.GAProgressionStatus gaProgressionStatus;
		if (goalsDelta >= 0)
		{
			gaProgressionStatus = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
		}
		else
		{
			gaProgressionStatus = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
		}
			
		GameAnalyticsSDK.GA_Progression.NewEvent(gaProgressionStatus,
			"Friendly",
			"Friendly",
			PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() ),
			goalsDelta
		);
	}

	/// <summary>
	/// Uses the same Complete/Fail rule as the friendly version. Both names are built from the
	/// mode's enum name. For example, League with CurrentStage already at 4 and selected league 2
	/// gives "League_03" and "League_02". A mode without a case here, such as Friendly, leaves both
	/// strings empty and sends "Friendly_" for both names.
	/// </summary>
	public void ProgressionEndNonFriendlyMatch (int goalsDelta)
	{
		GameAnalyticsSDK.GA_Progression.GAProgressionStatus gaProgressionStatus;
		string phase = string.Empty;
		string competitionId = string.Empty;

		if (goalsDelta >= 0)
		{
			gaProgressionStatus = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
		}
		else
		{
			gaProgressionStatus = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
		}
		switch (Singleton<Blackboard>.Instance.gameMode) {
		case Blackboard.GameMode.League:
			//We send the stage of the match as phase. If not the -1 it's send twice.
			phase = (CompetitionManager.Instance.CurrentLeague.CurrentStage-1).ToString("00");
			competitionId = (Singleton<Blackboard>.Instance.selectedLeague).ToString("00");
			break;
		case Blackboard.GameMode.Tournament:
			phase = lastPhase.ToString();
			competitionId = (Singleton<Blackboard>.Instance.selectedTournament).ToString("00");
			break;
		case Blackboard.GameMode.Survival:
			// As in the start event, the round is zero-padded here, so round 7 is sent as
			// "007".
			phase = CompetitionManager.Instance.CurrentSurvival.Round.ToString("000");
			competitionId = "Survival";
			break;
		case Blackboard.GameMode.TeamChallenge:
			phase = Singleton<Blackboard>.Instance.challengeMatchesPlayed.ToString();
			competitionId = "TeamChallenge";
			break;
		default:
			break;
		}

		// The competition id is prefixed with the mode name except when it already equals that
		// name. So Survival sends plain "Survival" rather than "Survival_Survival", and League
		// sends "League_02".
		GameAnalyticsSDK.GA_Progression.NewEvent(gaProgressionStatus,
			Singleton<Blackboard>.Instance.gameMode.ToString()+"_"+phase,
			(competitionId == Singleton<Blackboard>.Instance.gameMode.ToString() ? competitionId : Singleton<Blackboard>.Instance.gameMode.ToString()+"_"+competitionId),
			PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() ),
			goalsDelta
		);
	}
	#endregion

	#region GameAnalytics_Calls_Dimensions
	/// <summary>
	/// Acts only when matchesPlayed is exactly 1, so the dimension is set on the first match and
	/// ignored on later calls. Below 4 points the result is "Newbie", which is the same text the
	/// mapping itself returns for that range.
	/// </summary>
	public void CustomDimensionCheckPlayerSkillToSend(int matchesPlayed, int skillPointsUnlocked)
	{
		if (matchesPlayed == 1)
		{
			//If the player has unlocked very few skills => Newbie, else seek out the player level
			if (skillPointsUnlocked < 4)
				GameAnalyticsSDK.GameAnalytics.SetCustomDimension01("Newbie");
			else
				PlayerSkillLevel(skillPointsUnlocked);
		}
	}

	/// <summary>
	/// Updator of the GA CD for Player skill level
	/// </summary>
	public void PlayerSkillLevel(int skillPointsUnlocked)
	{
		// Sets the dimension on every call, with no match-count check.
		GameAnalyticsSDK.GameAnalytics.SetCustomDimension01(PlayerLevelIntToCustomDimension(skillPointsUnlocked));
	}

	/// <summary>
	/// Player skill level int to level name (String)
	/// </summary>
	string PlayerLevelIntToString (int skillPointsUnlocked)
	{
		// No padding is applied: 12 gives "Level_12" and 5 gives "Level_5".
		return "Level_" + skillPointsUnlocked;
	}

	/// <summary>
	/// Players the level int to custom dimension string.
	/// </summary>
	/// <returns>The level int to custom dimension string.</returns>
	/// <param name="skillPointsUnlocked">The total number of skill points unlocked by the current player</param>
	string PlayerLevelIntToCustomDimension (int skillPointsUnlocked)
	{
		// The ranges are half-open and follow on from each other, so each value matches at most
		// one test. Anything below 4, negatives included, stays "Newbie", and 75 or more is
		// "World". For example, 20 gives "Pro_1" and 21 gives "Pro_2".
		string customDimension = "Newbie";
		if (skillPointsUnlocked >= 4 && skillPointsUnlocked < 6)
			customDimension = "Amateur_1";
		if (skillPointsUnlocked >= 6 && skillPointsUnlocked < 9)
			customDimension = "Amateur_2";
		if (skillPointsUnlocked >= 9 && skillPointsUnlocked < 13)
			customDimension = "Rookie_1";
		if (skillPointsUnlocked >= 13 && skillPointsUnlocked < 16)
			customDimension = "Rookie_2";
		if (skillPointsUnlocked >= 16 && skillPointsUnlocked < 21)
			customDimension = "Pro_1";
		if (skillPointsUnlocked >= 21 && skillPointsUnlocked < 25)
			customDimension = "Pro_2";
		if (skillPointsUnlocked >= 25 && skillPointsUnlocked < 30)
			customDimension = "Master_1";
		if (skillPointsUnlocked >= 30 && skillPointsUnlocked < 36)
			customDimension = "Master_2";
		if (skillPointsUnlocked >= 36 && skillPointsUnlocked < 40)
			customDimension = "Champion_1";
		if (skillPointsUnlocked >= 40 && skillPointsUnlocked < 44)
			customDimension = "Champion_2";
		if (skillPointsUnlocked >= 44 && skillPointsUnlocked < 48)
			customDimension = "Champion_3";
		if (skillPointsUnlocked >= 48 && skillPointsUnlocked < 53)
			customDimension = "AllStar_1";
		if (skillPointsUnlocked >= 53 && skillPointsUnlocked < 57)
			customDimension = "AllStar_2";
		if (skillPointsUnlocked >= 57 && skillPointsUnlocked < 61)
			customDimension = "AllStar_3";
		if (skillPointsUnlocked >= 61 && skillPointsUnlocked < 66)
			customDimension = "Legend_1";
		if (skillPointsUnlocked >= 66 && skillPointsUnlocked < 71)
			customDimension = "Legend_2";
		if (skillPointsUnlocked >= 71 && skillPointsUnlocked < 75)
			customDimension = "Legend_3";
		if (skillPointsUnlocked >= 75)
			customDimension = "World";

		return customDimension;
	}

	#endregion

	#region GameAnalytics_Calls_Design_Base
	/// <summary>
	/// The member name goes into the IAP design event text through ToString, so renaming a member
	/// changes the event id.
	/// </summary>
	public enum PurchaseResult
	{
		OK,
		Cancel,
		Error,
		Restore
	};

	/// <summary>
	/// The member names ("mainCurrency", "premiumCurrency") are sent as the currency string of
	/// every resource event that takes this type.
	/// </summary>
	public enum resourceCurrency{
		mainCurrency, premiumCurrency
	};


	/// <summary>
	/// Called after finishing any IAP operation with final status (success pr not)
	/// IAP:@cartType:@productID:@result
	/// </summary>
	public void DesignIAP(string cartType, string iap_id, PurchaseResult result)
	{
		//Trim ID
		iap_id = iap_id.Remove(0, iap_id.LastIndexOf('.') + 1);
		// The Remove above kept only the text after the last dot. An id with no dot stays whole,
		// because LastIndexOf returns -1 and Remove(0, 0) removes nothing. This line then drops
		// every "_v3", so "x.y.coins_v3" becomes "coins" and the event reads "IAP:cart:coins:OK".
		iap_id = iap_id.Replace("_v3", string.Empty);

		GameAnalyticsSDK.GA_Design.NewEvent( "IAP:"+cartType+":"+iap_id+":"+result.ToString() );
	}

	public void DesignStartGame()
	{
		GameAnalyticsSDK.GA_Design.NewEvent("Start_Game" );
	}

	/// <summary>
	/// Only send this call if it's not friendly, for any options of result
	/// </summary>
	public void DesignEndGame(int timePlayed, int goalsDelta)
	{
		// timePlayed is not part of the event; only the result and the goal difference are sent.
		string result = string.Empty;
		if (goalsDelta > 0)
			result = "Win";
		else
			result = "Lose";
		// Zero first falls into the "Lose" branch and is replaced here, so 2 gives "Win", -1 gives
		// "Lose" and 0 gives "Tie".
		if (goalsDelta == 0)
			result = "Tie";

		GameAnalyticsSDK.GA_Design.NewEvent( "End_Game:"+result, goalsDelta );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Progression
	/// <summary>
	/// Navigation:@where
	/// </summary>
	public void DesignAndProgressionNavigationWindow(MenuTypes selectedMenu)
	{
		string menuName = GetMenuName(selectedMenu);
		// Saved before sending so that a purchase made next can report the menu it came from.
		lastMenu = menuName;
		
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:"+menuName );

		// Back still sends the Navigation design event but opens no Menu progression.
		if (selectedMenu != MenuTypes.Back)
		{
			GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
				"Menu",
				menuName,
				PlayerLevelIntToString( Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades() )
			);
		}
	}

	string GetMenuName (MenuTypes selectedMenu)
	{
		// Starts from the enum name. In League, Tournament and Survival modes, three menu types
		// are renamed with the mode as a prefix, so League with MenuTypes.Survival gives
		// "League.Player Selection". In Friendly and any other mode, the plain enum name is kept.
		string menuName = selectedMenu.ToString();
		
		//Check the gameMode overrided menu
			if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
			{
			}
			else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League)
			{
				if (selectedMenu == MenuTypes.Survival) {
					menuName = Singleton<Blackboard>.Instance.gameMode + ".Player Selection";
				}
				else
					if (selectedMenu == MenuTypes.FriendlyTeam) {
						menuName = Singleton<Blackboard>.Instance.gameMode + ".Prev Match";
					}
					else
						if (selectedMenu == MenuTypes.PlayerConfiguration) {
							menuName = Singleton<Blackboard>.Instance.gameMode + ".Skills";
						}
			}
			else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament)
			{
				if (selectedMenu == MenuTypes.Survival) {
					menuName = Singleton<Blackboard>.Instance.gameMode + ".Player Selection";
				}
				else
					if (selectedMenu == MenuTypes.FriendlyTeam) {
						menuName = Singleton<Blackboard>.Instance.gameMode + ".Prev Match";
					}
					else
						if (selectedMenu == MenuTypes.PlayerConfiguration) {
							menuName = Singleton<Blackboard>.Instance.gameMode + ".Skills";
						}
			}
			else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival)
			{
				if (selectedMenu == MenuTypes.Survival) {
					menuName = Singleton<Blackboard>.Instance.gameMode + ".Player Selection";
				}
				else
					if (selectedMenu == MenuTypes.FriendlyTeam) {
						menuName = Singleton<Blackboard>.Instance.gameMode + ".Prev Match";
					}
					else
						if (selectedMenu == MenuTypes.PlayerConfiguration) {
							menuName = Singleton<Blackboard>.Instance.gameMode + ".Skills";
						}
			}

		return menuName;
	}
	#endregion

	#region GameAnalytics_Calls_Design_Shop
	/// <summary>
	///  Navigation:Shop:Main
	/// </summary>
	public void DesignMainShopSelected ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Shop:Main");
	}

	/// <summary>
	/// Navigation:Shop:Premium
	/// </summary>
	public void DesignPremiumShopSelected ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Shop:Premium");
	}

	/// <summary>
	/// Navigation:Shop:Free
	/// </summary>
	public void DesignFreeShopSelected ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Shop:Free");
	}

	/// <summary>
	/// Navigation:Ad:Fullscreen
	/// </summary>
	public void DesignAdFullscreenWatched ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Ad:Fullscreen");
	}

	/// <summary>
	/// Navigation:Ad:Video:@where
	/// </summary>
	public void DesignAdVideoWatched (string where)
	{
		// The location text is added as given, with no trimming.
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Ad:Video:"+where);
	}

	/// <summary>
	/// Navigation:Retry:Video:@canWatchVideo
	/// </summary>
	public void DesignVideoRetry (bool canWatchVideo)
	{
		// bool.ToString gives "True" or "False", so the event reads, for example,
		// "Navigation:Retry:Video:True".
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:Retry:Video:"+canWatchVideo );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Misc
	/// <summary>
	/// Install:@device
	/// </summary>
	public void DesignFirstRun ()
	{
		//Take the device name
		string deviceName = SystemInfo.deviceModel;

		//Parse to recognized characters
		char[] characters = deviceName.Where (c => char.IsLetterOrDigit (c)).ToArray ();
		// Only letters and digits are kept, so spaces and punctuation in the model name are
		// dropped. A model with neither gives "Install:".
		string charactersInDevice = new string (characters);

		GameAnalyticsSDK.GA_Design.NewEvent( "Install:"+charactersInDevice );
	}

	/// <summary>
	/// Start_app:@timesStarted
	/// </summary>
	/// <param name="timesStarted">Times started.</param>
	public void DesignStartApp (int timesStarted)
	{
		// The start count goes in as the event's numeric value, not as part of the event id.
		GameAnalyticsSDK.GA_Design.NewEvent( "Start_app", (float)timesStarted );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Competition
	/// <summary>
	/// Ranking:League:@ranking
	/// </summary>
	public void RankingLeague (int rankingInClasification)
	{
		// The ranking arrives zero-based and is sent one-based, so index 0 is reported as 1.
		GameAnalyticsSDK.GA_Design.NewEvent( "Ranking:League", (rankingInClasification+1) );
	}

	public void DesignRankingCupPreLeague (int rankingInClasification)
	{
		GameAnalyticsSDK.GA_Design.NewEvent("Ranking:CupPreleague", (rankingInClasification+1));
	}

	/// <summary>
	/// Ranking:League:@phase
	/// </summary>
	public void DesignRankingCup(float phase)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Ranking:League", phase );
	}

	/// <summary>
	/// Start_league:@league
	/// </summary>
	public void DesignNewLeagueStarted ()
	{
		// The entry at selectedLeague in MenuManager's list has its start counter raised. The
		// league's end count, which is not changed here, is sent as the value, so a league ended
		// twice before is sent with 2.
		LeagueCup league = MenuManager.Instance.leagueList[Singleton<Blackboard>.Instance.selectedLeague];
		league.TimesStarted++;

		GameAnalyticsSDK.GA_Design.NewEvent("Start_league:"+league.name, league.TimesEnded);
	}

	/// <summary>
	/// Start_cup:@cup
	/// </summary>
	public void DesignNewCupStarted ()
	{
		// Uses the same order as the league version: raise the start counter, then send the cup's
		// end count as the value.
		TournamentCup tournament = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament];
		tournament.TimesStarted++;

		GameAnalyticsSDK.GA_Design.NewEvent("Start_cup:"+tournament.name, tournament.TimesEnded);
	}

	/// <summary>
	/// End_cup:@cup:Win
	/// </summary>
	public void DesignCupWin ()
	{
		TournamentCup tournament = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament];
		// The end counter goes up for a win and for a loss alike; the start events read it back as
		// their value.
		tournament.TimesEnded++;
		
		GameAnalyticsSDK.GA_Design.NewEvent( "End_cup:"+tournament.name+":Win" );
	}

	/// <summary>
	/// End_cup:@cup:Lose
	/// </summary>
	public void DesignCupLose ()
	{
		TournamentCup tournament = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament];
		tournament.TimesEnded++;

		GameAnalyticsSDK.GA_Design.NewEvent( "End_cup:"+tournament.name+":Lose" );
	}

	/// <summary>
	/// End_League:@league:Win
	/// </summary>
	public void DesignLeagueWin ()
	{
		LeagueCup league = MenuManager.Instance.leagueList[Singleton<Blackboard>.Instance.selectedLeague];
		// Uses the same counting as the cup end events, on the selected league's entry.
		league.TimesEnded++;

		GameAnalyticsSDK.GA_Design.NewEvent( "End_League:"+league.name+":Win" );
	}

	/// <summary>
	/// End_League:@league:Lose
	/// </summary>
	public void DesignLeagueLose ()
	{
		LeagueCup league = MenuManager.Instance.leagueList[Singleton<Blackboard>.Instance.selectedLeague];
		league.TimesEnded++;

		GameAnalyticsSDK.GA_Design.NewEvent( "End_League:"+league.name+":Lose" );
	}

	/// <summary>
	/// Select_team:@team
	/// </summary>
	public void DesignSelectedTeam (string teamName)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Select_team:"+teamName );
	}

	/// <summary>
	/// Select_player:@player:FromTeam:@team
	/// </summary>
	public void DesignSelectedPlayer(string player, string team)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Select_player:"+player+":FromTeam:"+team );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Social
	/// <summary>
	///  Social:Share:@where
	/// </summary>
	public void DesignFacebookShare (string where)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Social:Share:"+where );
	}

	/// <summary>
	/// Social:GameCenter
	/// </summary>
	public void DesignGameCenter ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Social:GameCenter" );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Unlocks
	public enum UnlockMode
	{
		Purchase,
		Play,
	};

	/// <summary>
	/// Unlock:Cup:@id:@Mode
	/// </summary>
	public void DesignUnlockedCupDesign(string cupId, UnlockMode mode)
	{
		// The UnlockMode member name ("Purchase" or "Play") is the last part of the event id.
		GameAnalyticsSDK.GA_Design.NewEvent( "Unlock:Cup:"+cupId+":"+mode.ToString() );
	}

	/// <summary>
	/// Unlock:League:@id:@Mode
	/// </summary>
	public void DesignUnlockedLeagueDesign(string leagueId, UnlockMode mode)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Unlock:League:"+leagueId+":"+mode.ToString() );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Help
	/// <summary>
	///  Navigation:HelpShift:Open
	/// </summary>
	public void DesignOHelpShiftOpen ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:HelpShift:Open" );
	}

	/// <summary>
	///  Navigation:HelpShift:Close
	/// </summary>
	public void DesignHelpShiftClose ()
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:HelpShift:Close" );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Apps
	/// <summary>
	/// Navigation:MoreApps:@app
	/// </summary>
	public void DesignMoreAppsButtonPressed (string app)
	{
		GameAnalyticsSDK.GA_Design.NewEvent( "Navigation:MoreApps:"+app );
	}

	public void SendBRIBERIXAdvertisement (bool accepted, string appName)
	{
		// The bool becomes "True" or "False", and Blackboard's userLevel is added at the end.
		GameAnalyticsSDK.GA_Design.NewEvent( "BRIBERIXAdvertisement:"+accepted.ToString()+":"+appName+":"+Singleton<Blackboard>.Instance.userLevel );
	}
	#endregion

	#region GameAnalytics_Calls_Design_Settings
	/// <summary>
	/// Settings:Music:@status
	/// </summary>
	public void DesignMusicSettingChanged(bool enabled)
	{
		// Each settings method maps its bool to "On" or "Off" and adds it to a fixed prefix.
		string newStatus = enabled? "On" : "Off";
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Music:"+newStatus);
	}

	/// <summary>
	/// Settings:Sounds:@status
	/// </summary>
	public void DesignSoundSettingsChanged(bool enabled)
	{
		string newStatus = enabled? "On" : "Off";
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Sounds:"+newStatus);
	}

	/// <summary>
	/// Settings:Alerts:@status
	/// </summary>
	public void DesignAlertsSettingChanged(bool enabled)
	{
		string newStatus = enabled? "On" : "Off";
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Alerts:"+newStatus);
	}

	/// <summary>
	/// Settings:Everyplay:@status
	/// </summary>
	public void DesignEveryPlaySettingChanged(bool enabled)
	{
		string newStatus = enabled? "On" : "Off";
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Everyplay:"+newStatus);
	}

	/// <summary>
	/// Settings:Gamepad:@status
	/// </summary>
	public void DesignGamepadSettingChanged(bool enabled)
	{
		string newStatus = enabled? "On" : "Off";
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Gamepad:"+newStatus);
	}

	/// <summary>
	/// Settings:Language:@language
	/// </summary>
	public void DesignLanguageSettingChanged(string language)
	{
		// The language text is added as given.
		GameAnalyticsSDK.GA_Design.NewEvent("Settings:Language:"+language);
	}
	#endregion

	#region GameAnalytics_Calls_Resource
	/// <summary>
	/// Example: Source:@currency:@amount:Reward:@id
	/// </summary>
	public void ResourceGetFreeCurrency(resourceCurrency currency, float amount, string itemId)
	{
		//Trim ID
		itemId = itemId.Remove(0, itemId.LastIndexOf('.') + 1);
		// The id is trimmed the same way as in DesignIAP: keep the text after the last dot, then
		// remove "_v3".
		itemId = itemId.Replace("_v3", string.Empty);

		// A Source flow records currency gained; the sink methods below record currency spent.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"Reward",
			itemId
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:WinLeague:@league
	/// </summary>
	public void ResourceWinLeague(resourceCurrency currency, float amount)
	{
		// The item id is the name of the league at selectedLeague, read when the event is sent.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"WinLeague",
			MenuManager.Instance.leagueList[Singleton<Blackboard>.Instance.selectedLeague].name
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:WinCup:@cup
	/// </summary>
	public void ResourceWinCup(resourceCurrency currency, float amount)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"WinCup",
			MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].name
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:WinMatch:@matchId
	/// </summary>
	public void ResourceWinMatch(resourceCurrency currency, float amount, string matchId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"WinMatch",
			matchId
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:TieMatch:@matchId
	/// </summary>
	public void ResourceTieMatch(resourceCurrency currency, float amount, string matchId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"TieMatch",
			matchId
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:IAP:@id
	/// </summary>
	public void ResourceGetCurrency(resourceCurrency currency, float amount, string itemId)
	{
		//Trim ID
		itemId = itemId.Remove(0, itemId.LastIndexOf('.') + 1);
		// The id is trimmed as in DesignIAP before being sent as an IAP source.
		itemId = itemId.Replace("_v3", string.Empty);

		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"IAP",
			itemId
		);
	}

	/// <summary>
	/// Example: Sink:@currency:@amount:Cash:@id
	/// </summary>
	public void ResourceExcangeGoldForCash(resourceCurrency currency, float amount, string itemId)
	{
		// A Sink flow with item type "Cash" records the spent currency given to this method.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"Cash",
			itemId
		);
	}

	public void ResourceGetCoins(resourceCurrency currency, float amount, string coinsPack)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"Purchase",
			coinsPack
		);
	}

	public void ResourceUseGemsToRetry(resourceCurrency currency, float amount)
	{
		// The item type and id are fixed here, so only the currency and amount change between
		// calls.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"RetryMatch",
			"GemsToRety"
		);
	}

	public void ResourceUnlockPowerUp(resourceCurrency currency, float amount, string powerUpId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"UnlockPowerup",
			powerUpId
		);
	}

	public void ResourceUnlockedCup(resourceCurrency currency, float amount, string cupId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"UnlockCup",
			cupId
		);
	}

	public void ResourceUnlockedLeague(resourceCurrency currency, float amount, string leagueId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"UnlockLeague",
			leagueId
		);
	}

	public void ResourceUnlockedUniform(resourceCurrency currency, float amount, string uniformId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"Uniform",
			uniformId
		);
	}

	/// <summary>
	/// Example: Source:Skills:1:Upgrade:@skillId
	/// </summary>
	public void ResourceUpgradeSkill(resourceCurrency currency, float amount, string skillId)
	{
		// One call records both sides of an upgrade: the currency spent, and a source of one
		// "Skills" unit for the same skill id.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			currency.ToString(),
			amount,
			"Skill",
			skillId
		);
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			"Skills",
			1,
			"Upgrade",
			skillId
		);
	}

	/// <summary>
	/// Example: Source:PowerUp:1:Game:passMaster
	/// </summary>
	public void ResourcePowerUpReady(string powerUpId)
	{
		// Together with ResourcePowerUpUsed, this records a power-up gained and spent, one unit
		// each, under the same id.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			"PowerUp",
			1,
			"Game",
			powerUpId
		);
	}

	/// <summary>
	/// Example: Sink:PowerUp:1:Game:passMaster
	/// </summary>
	public void ResourcePowerUpUsed(string powerUpId)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			"PowerUp",
			1,
			"Game",
			powerUpId
		);
	}

	public void ResourceMatchEndedGoals(int playerGoals, int opponentGoals)
	{
		// Goals are counted as a resource: the player's goals are a source and the opponent's a
		// sink. A 3–1 result records a source of 3 and a sink of 1.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			"Goal",
			playerGoals,
			"Game",
			"Points"
		);
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			"Goal",
			opponentGoals,
			"Game",
			"Points"
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:Challenge:@team
	/// </summary>
	public void ResourceChallengeCompleted(resourceCurrency currency, float amount, string team)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"Challenge",
			team
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:Video:@location
	/// </summary>
	public void ResourceVideoWatched(resourceCurrency currency, float amount, string location)
	{
		// The location text is passed through unchanged as the item id.
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"Video",
			location
		);
	}

	/// <summary>
	/// Example: Source:@currency:@amount:Social:@action
	/// </summary>
	public void ResourceSocial(resourceCurrency currency, float amount, string action)
	{
		GameAnalyticsSDK.GA_Resource.NewEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			currency.ToString(),
			amount,
			"Social",
			action
		);
	}

	#endregion

	#region GameAnalytics_Calls_Design_Inmaps
	/// <summary>
	/// Every product defaults to the "premiumCurrency" cart; only the two product ids matched below
	/// get their own cart names. lastMenu, the most recent navigation name, is passed with the
	/// event.
	/// </summary>
	public void BusinessTransactionCompletedAndroid (GooglePurchase purchase, GoogleSkuInfo product)
	{
		string cartId = "premiumCurrency";
		switch (product.productId) {
		case "com.peltara.headsoccerlaliga.doublecoins_v3":
			cartId = "DoubleCash";
			break;
		case "com.peltara.headsoccerlaliga.removeads":
			cartId = "RemoveAds";
			break;
		default:
			break;
		}
		string priceString = product.price;
		// Keeps only the digits of the price text and parses them, so "$1.99" becomes 199 and
		// "0,99 €" becomes 99. Text with no digits leaves an empty string, and int.Parse throws on
		// that.
		int amount = int.Parse (new string (priceString.Where (c => char.IsDigit (c)).ToArray ()));

		//Trim ID
		string itemId = product.productId.Remove(0, product.productId.LastIndexOf('.')+1);
		// Trimmed the same way as in DesignIAP, so the sent item id matches the ids used in the
		// IAP design events.
		itemId = itemId.Replace("_v3", string.Empty);

		GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(
			product.priceCurrencyCode,
			amount,
			cartId,
			itemId,
			lastMenu,
			purchase.signature,
			"YOUR_GOOGLE_PLAY_PUBLIC_KEY"
		);
	}
	#endregion

	public void SendAdjustEvent(string token)
	{
		Adjust.trackEvent(token);
	}

	public void SendAdjustPurchasedItem(string token, double value)
	{
		// The revenue is passed before the token, the reverse of this method's parameter order.
		Adjust.trackRevenue(value, token);
	}
}
