/*
 * Runs a stack-based menu system in which the top of `menuStack` is the menu on screen. Every
 * pushed menu is activated and given a slide-in start point off screen to the right. On scene
 * start, `Start` reads the game mode and the league or tournament state, then rebuilds the stack
 * so it ends on a score screen with earlier menus beneath it, and Back walks down through them.
 * Navigation is two-step and relies on shared state. `ShowMenu` stores the target in
 * `selectedMenu` and starts the current menu's scale tween. `OnFinished` then resets the tweens,
 * pushes or pops according to `selectedMenu`, and starts the new top's position tween, and
 * `TweenPositionEnded` clears the busy flag. Analytics screen reports are sent on push, except for
 * table menus, which are reported when they are revealed.
 */
using UnityEngine;
using System.Collections;
using ProgressionDesignNavigation;

public class MenuHud : MonoBehaviour {
	
	/// <summary>
	/// Holds menu GameObjects only; pops and peeks cast each entry back to `GameObject`. It is
	/// created in `Start`, so no push, pop or peek can run before `Start`, and peeking an empty
	/// stack throws.
	/// </summary>
	public Stack menuStack;
	/// <summary>
	/// Last target requested through `ShowMenu`. `OnFinished` and `ThePrizePanelIsAboutToBeShown`
	/// read it later, so it must hold the request that started the running tween.
	/// </summary>
	public MenuTypes selectedMenu;
	public DeviceType device;
	
	/// <summary>
	/// Each menu pushed through `PushToStackActivating` needs a `TweenPosition`, and any menu that
	/// can sit on top when `ShowMenu` or `OnFinished` runs also needs a `TweenScale`; the code
	/// fetches both without null checks.
	/// </summary>
	public GameObject splashMenu;
	public GameObject mainMenu;
	public GameObject settingsMenu;
	public GameObject friendlyTeamMenu;
	public GameObject friendlyPlayerMenu;
	public GameObject leagueMenu;
	public GameObject tournamentMenu;
	public GameObject survivalMenu;
	public GameObject playerConfigMenu;
	public GameObject shopMenu;
	public GameObject scoreMenu;
	public GameObject prizeMenu;
	public GameObject leagueTableMenu;
	public GameObject tournamentPreviousLeagueMenu;
	public GameObject tournamentTableMenu;
	public GameObject rankingLeagueMenu;
	public GameObject rankingCupGroupsMenu;
	public GameObject rankingCupPlayoffMenu;
	public GameObject playerEditorMenu;
	public GameObject teamChallengeMenu;
	public GameObject teamChallengeScoreMenu;
	public GameObject teamChallengePodiumMenu;
	public GameObject moreAppsMenu;
	
	/// <summary>
	/// X offset that every pushed menu's position tween starts from, so a menu slides in from the
	/// right. It is set in `Start` before the first push.
	/// </summary>
	private Vector3 initialTweenPosition;
	
	/// <summary>
	/// Menu on top of the stack as last read by `ShowMenu`, `OnFinished` or one of the rebuild
	/// paths. Its name is also compared against fixed strings for analytics.
	/// </summary>
	public GameObject currentMenu;
	
	/// <summary>
	/// Set when `ShowMenu` begins and cleared either by `TweenPositionEnded` or when `ShowMenu`
	/// rejects a repeated request.
	/// </summary>
	public bool isInTheMiddleOfATween;
	//This boolean is used for preventing the Player from loading another player scene while the previous 
	//load of a player has not finished yet
	public bool isLoadingThePlayer;
	public bool isLoadingAnOpponent; //Trying to prevent the same problem but with the opponents
	public bool lockInput;
	
	
	private void OnApplicationQuit() {		
	}
	
	/// <summary>
	/// Builds the stack from scratch. For every mode except None, the lower menus are placed off
	/// screen at the computed width and only the last menu pushed sits at the origin.
	/// </summary>
	void Start() {		
		
		// Must come before any push below, because `PushToStackActivating` writes into this stack.
		menuStack = new Stack();
		selectedMenu = MenuTypes.None;
		
		//push menu off screen tween to the right
		var worldUnitsDisplayHeight = 200*Camera.main.orthographicSize;
		// Example: orthographicSize 1 and aspect 1.5 give a height of 200 and a width of 200 × 1.5
		// × 1.5 = 450.
		var worldUnitsDisplayWidth = worldUnitsDisplayHeight * Camera.main.aspect * 1.5f;
		// Set before any push, because `PushToStackActivating` copies this value into each menu's
		// tween start point.
		initialTweenPosition = new Vector3(worldUnitsDisplayWidth,0,0);
		
		//for button not being responsive
		UICamera.onScreenResize();
		
		//for button not being responsive
		if (Time.timeScale != 1.0f) {
			Time.timeScale = 1.0f;	
        }
		
		if (CompetitionManager.Instance.CurrentTournament != null) {
			Debug.Log("------> MenuHUD Start CurrentTournament in Phase: " + CompetitionManager.Instance.CurrentTournament.CurrentPhase);
		} else {
			Debug.Log("------> MenuHUD Start: CurrentTournament is null.");
		}
		
		//Check if this is the first time
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.None) {
			// With no mode recorded, the splash is the only entry on the stack and keeps its scene
			// position.
			PushToStackActivating(splashMenu);
			currentMenu = splashMenu;
			MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			
			//Animate logo and the ADS logo.
			splashMenu.GetComponent<SplashPanel>().AnimateLogoEntrance();
			
		}//Check if the game mode is Friendly
		else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly) {
			// Same lower order as the other modes (splash, then main), so Back from the score
			// screen retraces these menus in reverse.
			PushToStackActivating(splashMenu);
			// Lower menus sit off screen at the computed width; only the top one is placed at the
			// origin.
			splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
			
			PushToStackActivating(mainMenu);
			mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
			
			PushToStackActivating(friendlyTeamMenu);
			friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
			
			PushToStackActivating(scoreMenu);
			scoreMenu.transform.localPosition = Vector3.zero;
			currentMenu = scoreMenu;
			MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
		}
		//Check if the game mode is Survival
		else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
			
			// Only a user win includes the team menu. Example: 2–1 pushes it; 1–1 or 0–1 skips it,
			// so Back from the score screen lands on main.
			if ( Singleton<Blackboard>.Instance.userScore > Singleton<Blackboard>.Instance.cpuScore ) {
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;
				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
				
			} else {
				
				// The team menu is left out here, so popping the score screen reveals `mainMenu`
				// and triggers its `EntryMenu` in `PopFromStackActivating`.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
	
				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;
				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
				
			}
			
		}
		//Check if the game mode is League
		else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
			
			// Assumes `CurrentLeague` is set in League mode; it is dereferenced without a null
			// check.
			var allStagesLenght = CompetitionManager.Instance.CurrentLeague.Stages.Count;
			var currentStage = CompetitionManager.Instance.CurrentLeague.CurrentStage;
			
			//Check if we are not at the last stage yet
			if( currentStage < allStagesLenght ) {
				
				// Not the last stage. Example: with 10 stages and `CurrentStage` 9, Back from
				// score shows the league table, then the team menu. The next Back reaches
				// `leagueMenu`, which `PopFromStackActivating` skips automatically, landing on
				// main.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(leagueMenu);
				leagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);				

				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(leagueTableMenu);
				leagueTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;

				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			}//If we are already on the last stage
			else {
				
				// Last stage (`CurrentStage` is not below `Stages.Count`). The prize menu is
				// pushed under the league table, so Back from the table reveals it;
				// `ThePrizePanelIsAboutToBeShown` reports this case.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(leagueMenu);
				leagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				// Stays off screen until Back uncovers it.
				PushToStackActivating(prizeMenu);
				prizeMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(leagueTableMenu);
				leagueTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;

				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			}
			
			
		}
		//Check if the game mode is Tournament
		else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
					
			//El usuario aun sigue en la pantalla de puntajes del mini torneo de la fase de grupos.
			if( ( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended) ||
				 ( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.GroupStage) && (CompetitionManager.Instance.CurrentTournament.Groups[0].CurrentStage == 3) && (CompetitionManager.Instance.CurrentTournament.PlayerTeamStillContinueInTournamentAfterGroupPhase() == false) ) ) ) {

				// Handles an ended tournament, and also a group stage where
				// `Groups[0].CurrentStage` equals 3 and the player's team does not continue.
				// `CurrentTournament` must be non-null here.
				PushScreensForEndTournament();
			}//El usuario ha avanzado a octavos de final.
			else if( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.RoundOf16) && (CompetitionManager.Instance.CurrentTournament.Teams.Count == 32 ) && (CompetitionManager.Instance.CurrentTournament.Groups[0].CurrentStage == 3)) {

				// Reached when in the round of 16 with 32 teams and `Groups[0].CurrentStage` equal
				// to 3. The stack matches the group-stage branch: previous league table under the
				// score screen.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentMenu);
				tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentPreviousLeagueMenu);
				tournamentPreviousLeagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;
				
				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
				
			}//El usuario aun sigue en la pantalla de puntajes del mini torneo de la fase de grupos.
			else if( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.GroupStage) ) {
				
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentMenu);
				tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentPreviousLeagueMenu);
				tournamentPreviousLeagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;

				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			
			}//El usuario aun sigue en la pantalla de puntajes del mini torneo de la fase octavos de final.
			else if ( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal) && 
				(CompetitionManager.Instance.CurrentTournament.Type != TournamentType.Complete)) {
					
					// Quarter final for any tournament type other than Complete: the tournament
					// table sits under the previous league table, and both sit under score.
					PushToStackActivating(splashMenu);
					splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
					
					PushToStackActivating(mainMenu);
					mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
					
					PushToStackActivating(tournamentMenu);
					tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
					
					PushToStackActivating(friendlyTeamMenu);
					friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
					PushToStackActivating(tournamentTableMenu);
					tournamentTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
					PushToStackActivating(tournamentPreviousLeagueMenu);
					tournamentPreviousLeagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

					PushToStackActivating(scoreMenu);
					scoreMenu.transform.localPosition = Vector3.zero;
					
					currentMenu = scoreMenu;
					MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
					
			}//Aceptar torneo al completo
			else if ( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal) && 
				(CompetitionManager.Instance.CurrentTournament.Type == TournamentType.Complete) ) {
				
				// Quarter final of a Complete tournament: same as the branch above but without the
				// previous league table.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentMenu);
				tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
					
				PushToStackActivating(tournamentTableMenu);
				tournamentTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;
					
				currentMenu = scoreMenu;
					
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			}//El usuario aun sigue en la pantalla de puntajes.
			else if ( (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.SemiFinal) || 
				 (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Final)) {
				
				// Semi final and final push the same stack as the Complete quarter-final case.
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentMenu);
				tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(friendlyTeamMenu);
				friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentTableMenu);
				tournamentTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;

				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
				
			}//El usuario puede que este en la tabla del campeon o viendo los premios de lo largo del torneo.
			else if ( CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended ) {
				
				PushToStackActivating(splashMenu);
				splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(mainMenu);
				mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(tournamentMenu);
				tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(prizeMenu);
				prizeMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
				
				PushToStackActivating(scoreMenu);
				scoreMenu.transform.localPosition = Vector3.zero;

				currentMenu = scoreMenu;
				MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
				
			}

		}//Check if the game mode is TeamChallenge
		else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
			
			// Team challenge mode uses its own score and podium menus; the podium is revealed by
			// Back from the score screen.
			PushToStackActivating(splashMenu);
			splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
			
			PushToStackActivating(mainMenu);
			mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
			
			PushToStackActivating(teamChallengePodiumMenu);
			teamChallengePodiumMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

			PushToStackActivating(teamChallengeScoreMenu);
			teamChallengeScoreMenu.transform.localPosition = Vector3.zero;
			
			currentMenu = teamChallengeScoreMenu;
			MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
			
		}

			
		
		if (CompetitionManager.Instance.CurrentTournament != null) {
			Debug.Log ("Current Tournament Phase: " + CompetitionManager.Instance.CurrentTournament.CurrentPhase);
			Debug.Log("Local: " + Singleton<Blackboard>.Instance.userScore + " - Visitor: " + Singleton<Blackboard>.Instance.cpuScore);
		}
		if (CompetitionManager.Instance.CurrentLeague != null) {
			Debug.Log ("Current League Stage: " + CompetitionManager.Instance.CurrentLeague.CurrentStage);
			Debug.Log("Local: " + Singleton<Blackboard>.Instance.userScore + " - Visitor: " + Singleton<Blackboard>.Instance.cpuScore);
		}

	
	}

	/// <summary>
	/// Starts a transition only. It records the target and enables the current menu's scale tween,
	/// and the push or pop happens later in `OnFinished`. The stack must be non-empty.
	/// </summary>
	public void ShowMenu(MenuTypes menu) {
		
		isInTheMiddleOfATween = true;
		
		/*No mostar 2 veces el mismo menú*/
		if (menu != MenuTypes.Back && menu == selectedMenu ) {
			// A repeat of the selected menu is dropped and the busy flag is released at once. Back
			// is always let through, so consecutive Back requests both run.
			Debug.Log("Dismissed ShowMenu "+menu+" "+currentMenu);
			isInTheMiddleOfATween = false;
			return; 
		}
				
		//For analytics
		Singleton<SingletonAnalyticsManager>.Instance.DesignAndProgressionNavigationWindow(menu);

		// ---------------------------
		//inform the stack which type of tween to use
		selectedMenu = menu;
		
		// get the current menu from the stack
		currentMenu = menuStack.Peek() as GameObject;
		
		//enable open menu tween
		currentMenu.GetComponent<TweenScale>().enabled = true;
		
		// `PushToStackActivating` does not report the league table, so the report is sent here,
		// when Back from the score screen is about to reveal it. That happens only before the
		// league's last stage.
		if ((selectedMenu == MenuTypes.Back) && (currentMenu.name == "Score Panel")){
			//Check if we are on the league score menu
			if( Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League ) {
				//Check if we are not on the last stage of the league
				if( CompetitionManager.Instance.CurrentLeague.CurrentStage < CompetitionManager.Instance.CurrentLeague.Stages.Count ) {
					// Only in this case does the league table sit directly under the score screen,
					// per `Start`.
					Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen("League Table Menu");	
				}
			}else if( Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
				//Check if we are on the group stage of the tournament
				if( CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.GroupStage ) {
					Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen("Tournament Previous League Menu");	
				}
			}
		}
		
		// The panel is refreshed before the tween that reveals it ends, so its data is current
		// when it becomes visible.
		if (selectedMenu == MenuTypes.Score) {
			// Refresh ScorePanel Table Scores once it is active
			MenuManager.Instance.menuHudInstance.scoreMenu.GetComponent<ScorePanel>().ViewWillAppear();
		}else if( (selectedMenu == MenuTypes.Prize) || ThePrizePanelIsAboutToBeShown()) {
			// Also refreshes the prize panel when a Back request is about to uncover it from below
			// a table menu.
			MenuManager.Instance.menuHudInstance.prizeMenu.GetComponent<PrizePanel>().ViewWillAppear();
		}
	}
	
	/// <summary>
	/// Reads the `currentMenu` and `selectedMenu` values that `ShowMenu` has just set, so it is
	/// only meaningful when called from there. It matches the stacks built in `Start` and
	/// `PushScreensForEndTournament`, where the prize menu lies directly under a table menu.
	/// </summary>
	bool ThePrizePanelIsAboutToBeShown() {
		
		var itIsGoingToBeShown = false;
		
		if( ( selectedMenu == MenuTypes.Back) &&
		   ( currentMenu == leagueTableMenu) ) {
			//Check if we are on the last stage of the league.
			if( (CompetitionManager.Instance.CurrentLeague != null) && (CompetitionManager.Instance.CurrentLeague.CurrentStage == CompetitionManager.Instance.CurrentLeague.Stages.Count) ) {
				// Example: with 10 stages and `CurrentStage` 10, Back from the league table
				// uncovers the prize menu pushed under it.
				itIsGoingToBeShown = true;
			}
		}else if( ( selectedMenu == MenuTypes.Back) &&
		   ( currentMenu == tournamentTableMenu) ) {
			//Check if the tournament has ended.
			if( (CompetitionManager.Instance.CurrentTournament != null) && (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended) ) {
				// A null tournament or any phase other than Ended leaves the result false.
				itIsGoingToBeShown = true;
			}
		}
		
		return itIsGoingToBeShown;
	}
	
	/// <summary>
	/// Pops right away, without any tween, but still applies every skip and side effect in
	/// `PopFromStackActivating`.
	/// </summary>
	public void RemoveCurrentMenuFromStack() {
		PopFromStackActivating();
	}
	
	/// <summary>
	/// Rebuilds an end-of-tournament stack with prize and table menus under the score screen. It
	/// pushes onto whatever the stack already holds and takes its tween start point from
	/// `initialTweenPosition`, so `Start` must have run first.
	/// </summary>
	public void PushScreensForEndTournament() {
		
		// Same width formula as `Start`, recomputed because only the tween offset is stored.
		var worldUnitsDisplayHeight = 200*Camera.main.orthographicSize;
		var worldUnitsDisplayWidth = worldUnitsDisplayHeight * Camera.main.aspect * 1.5f;
		
		PushToStackActivating(splashMenu);
		splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(mainMenu);
		mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(tournamentMenu);
		tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(prizeMenu);
		prizeMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(tournamentTableMenu);
		tournamentTableMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		// The previous league table goes between the tournament table and score only when all
		// three hold: the type is not Light, the phase is Ended, and the user did not pass the
		// group stage. Otherwise Back from score goes straight to the tournament table.
		if( (CompetitionManager.Instance.CurrentTournament.Type != TournamentType.Light) && 
	       (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended) &&
	       (CompetitionManager.Instance.CurrentTournament.TheUserGotThroughTheGroupStage() == false) ) {
			PushToStackActivating(tournamentPreviousLeagueMenu);
			tournamentPreviousLeagueMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		}

		// Score is pushed last, so it becomes `currentMenu` and the only menu placed at the
		// origin.
		PushToStackActivating(scoreMenu);
		scoreMenu.transform.localPosition = Vector3.zero;
		
		currentMenu = scoreMenu;
		MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
	}
	
	/// <summary>
	/// Adds a round-of-16 path ending on score, on top of whatever the stack already holds. Back
	/// reaches the team menu, and then `tournamentMenu` is skipped on the way to main.
	/// </summary>
	public void PushScreensForTournamentRoundOf16() {
		var worldUnitsDisplayHeight = 200*Camera.main.orthographicSize;
		var worldUnitsDisplayWidth = worldUnitsDisplayHeight * Camera.main.aspect * 1.5f;
		
		PushToStackActivating(splashMenu);
		splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(mainMenu);
		mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(tournamentMenu);
		tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);

		PushToStackActivating(friendlyTeamMenu);
		friendlyTeamMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(scoreMenu);
		scoreMenu.transform.localPosition = Vector3.zero;
		
		currentMenu = scoreMenu;
		MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
	}
	
	/// <summary>
	/// Like the method above, but without a score screen. The team menu is pushed last, placed at
	/// the origin, and becomes `currentMenu`.
	/// </summary>
	public void PushScreensForTournamentRoundOf16_Next() {
		var worldUnitsDisplayHeight = 200*Camera.main.orthographicSize;
		var worldUnitsDisplayWidth = worldUnitsDisplayHeight * Camera.main.aspect * 1.5f;
		
		PushToStackActivating(splashMenu);
		splashMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(mainMenu);
		mainMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(tournamentMenu);
		tournamentMenu.transform.localPosition = new Vector3( worldUnitsDisplayWidth , 0 , 0);
		
		PushToStackActivating(friendlyTeamMenu);
		friendlyTeamMenu.transform.localPosition = new Vector3( 0 , 0 , 0);
		
		currentMenu = friendlyTeamMenu;
		MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
	}
	
	/// <summary>
	/// Second half of a transition started by `ShowMenu`. The stack top may have changed since
	/// then, so it is peeked again, and its tweens are reset so they can run again the next time it
	/// is shown.
	/// </summary>
	public void OnFinished() {
		// get the current menu from the stack
		currentMenu = menuStack.Peek() as GameObject;

		//disable tween for current menu
		currentMenu.GetComponent<TweenPosition>().enabled=false;
		// Rewinds the tween so the next enable replays it from `from`, which is
		// `initialTweenPosition`.
		currentMenu.GetComponent<TweenPosition>().ResetToBeginning();
		
		currentMenu.GetComponent<TweenScale>().enabled=false;
		currentMenu.GetComponent<TweenScale>().ResetToBeginning();
		
		
		// handle back button
		if (selectedMenu == MenuTypes.Back) {
			//pop this current menu off the stack
			PopFromStackActivating();
		}  
		// -
		// Child Main Menu
		else if (selectedMenu == MenuTypes.Main) {
			
			// `EntryMenu` runs on every forward entry to main; `PopFromStackActivating` does the
			// same when returning to it.
			PushToStackActivating(mainMenu);
			mainMenu.GetComponent<MenuLayer>().EntryMenu();
		}
		// -
		// Child Settings Menu
		else if (selectedMenu == MenuTypes.Settings) {
			PushToStackActivating(settingsMenu);
		}
		// -
		// Child More Apps Menu
		else if (selectedMenu == MenuTypes.MoreApps) {
			PushToStackActivating(moreAppsMenu);
		}
		// -
		// Child Friendly Team Menu
		else if (selectedMenu == MenuTypes.FriendlyTeam) {
			PushToStackActivating(friendlyTeamMenu);

			// The same focus call and ad request also run when Back returns to this menu; see
			// `PopFromStackActivating`.
			friendlyTeamMenu.GetComponent<PlayerSelectionEnabler>().focusOnSelectedPlayers();
			
			// Show Intertitial Ad 
			MenuManager.Instance.GetComponent<AdMantle>().ShowFullScreenAds();
		}
		// -
		// Child Friendly Player Menu
		else if (selectedMenu == MenuTypes.FriendlyPlayer) {
			PushToStackActivating(friendlyPlayerMenu);
		}
		// -
		// Child League Menu
		else if (selectedMenu == MenuTypes.League) {
			PushToStackActivating(leagueMenu);
		}
		// -
		// Child Tournament Plyer Menu
		else if (selectedMenu == MenuTypes.Tournament) {
			PushToStackActivating(tournamentMenu);
		}
		// -
		// Child Survival Player Menu
		else if (selectedMenu == MenuTypes.Survival) {
			PushToStackActivating(survivalMenu);
			// Takes the team id stored in the Blackboard, so that value must be set before
			// Survival is requested.
			MenuManager.Instance.ShowPlayerSurvivalUserScrollViewWithId(Singleton<Blackboard>.Instance.userPlayerSelectedTeam);
		}
		// -
		// Child Shop Menu
		else if (selectedMenu == MenuTypes.Shop) {
			
			//Push shopMenu To the stack
			PushToStackActivating(shopMenu);
			
			//Enter Shop Animation.
			shopMenu.GetComponent<ShopPanel>().AnimateActivePanel();
			Singleton<SingletonAnalyticsManager>.Instance.googleAnalytics.LogEvent("Interaccion", "Acceso_Tienda", string.Empty, Singleton<Blackboard>.Instance.userLevel);
		}
		
		
		/*Player Configuration*/
		else if (selectedMenu == MenuTypes.PlayerConfiguration) {
			
			//Sometime you can reach here when currentMenu was still in shop menu
			//And we don't want to refeed the stack again with two references of playerConfigMenu
			if(currentMenu != playerConfigMenu) {
				// `PushToStackActivating` does not check for duplicates, so this guard is the only
				// thing that stops a second entry for the same menu.
				PushToStackActivating(playerConfigMenu);
			}
			
			
			//Force Revert state of buttons to avoid Play button not responsive
			playerConfigMenu.transform.FindChild("Skills").gameObject.GetComponent<PlayerSkills>().CollapseSelectedButton();
			// Runs whether or not a push happened, so the buttons are reset even when the menu was
			// already on top.
			playerConfigMenu.transform.FindChild("Skills").gameObject.GetComponent<PlayerSkills>().EnablePlayButtonWithDelay();
			
		}
		else if (selectedMenu == MenuTypes.Prize) {
			PushToStackActivating(prizeMenu);
		}
		else if (selectedMenu == MenuTypes.LeagueTable) {
			// Swaps in the ranking back button before the push, so the table appears with that
			// button active.
			ChangeBackButtonForRankingTables(leagueTableMenu);
			PushToStackActivating(leagueTableMenu);
		}
		else if (selectedMenu == MenuTypes.CupTable) {
			// Both cup tables are switched even though only one is pushed. During the group stage
			// the groups table is shown; with no tournament or any later phase, the playoff table
			// is shown.
			ChangeBackButtonForRankingTables(rankingCupGroupsMenu);
			ChangeBackButtonForRankingTables(rankingCupPlayoffMenu);
			
			if( (CompetitionManager.Instance.CurrentTournament != null) && 
				(CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.GroupStage) ) {
				PushToStackActivating(rankingCupGroupsMenu);
			}
			else {
				PushToStackActivating(rankingCupPlayoffMenu);
			}
		}
		else if (selectedMenu == MenuTypes.PlayerEditor) {
			PushToStackActivating(playerEditorMenu);	
		}else if( selectedMenu == MenuTypes.TeamChallenge ) {
			PushToStackActivating(teamChallengeMenu);
		}else if( selectedMenu == MenuTypes.TeamChallengeScore ) {
			PushToStackActivating(teamChallengeScoreMenu);
		}
		
		// get the current menu from the stack
		currentMenu = menuStack.Peek() as GameObject;
		// Reads the top after the push or pop, so listeners and the position tween apply to the
		// menu now showing. A `selectedMenu` with no branch above simply replays the current top's
		// tween.
		MenuManager.Instance.TriggerOnMenuChanged(currentMenu.name);
		
		//enable open menu tween
		currentMenu.GetComponent<TweenPosition>().enabled=true;

		Debug.Log("OnFinished "+selectedMenu+" "+currentMenu.name);
		// The league table is never reported on push, so it is reported here when it arrives on
		// top by a forward request.
		if( (currentMenu.name == "League Table Menu") || (currentMenu.name == "Tournament Previous League Menu") ) {
			Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(currentMenu.name);	
		}
		
	}
	
	/// <summary>
	/// Both named children must exist under the given menu; otherwise `FindChild` returns null and
	/// the `.gameObject` access throws.
	/// </summary>
	void ChangeBackButtonForRankingTables(GameObject rankingTableMenu) {
		rankingTableMenu.transform.FindChild("Back Button 4ranking").gameObject.SetActive(true);
		rankingTableMenu.transform.FindChild("Back Button").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Ends the busy period begun in `ShowMenu`. The tournament table is reported here because
	/// `PushToStackActivating` never reports it.
	/// </summary>
	public void TweenPositionEnded() {
		isInTheMiddleOfATween = false;
		
		if (currentMenu.name == "Tournament Table Menu") {
			Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(currentMenu.name);
		}
	}
	
	/// <summary>
	/// Hides the Next button before requesting the menu, so it stays hidden through the entry
	/// tween.
	/// </summary>
	public void ShowPlayerConfigurationMenu() {
		playerConfigMenu.gameObject.transform.FindChild("Next Button").gameObject.SetActive(false);
		ShowMenu(MenuTypes.PlayerConfiguration);
	}
	
	/// <summary>
	/// Activates and stacks a menu but never moves it; each caller sets the position itself. Menus
	/// already below stay active.
	/// </summary>
	public void PushToStackActivating(GameObject objectToPush) {
		objectToPush.SetActive(true);
		
		//Push menu off screen tween to the right
		objectToPush.GetComponent<TweenPosition>().from = initialTweenPosition;
		
		// The menu becomes the top, so `ShowMenu` and `OnFinished` will act on it next.
		menuStack.Push(objectToPush);
		
		// These three table names are left out here and reported elsewhere: in `ShowMenu`,
		// `OnFinished` and `TweenPositionEnded`.
		if( (objectToPush.name != "League Table Menu") && (objectToPush.name != "Tournament League Table Menu") && (objectToPush.name != "Tournament Table Menu")) {
			Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(objectToPush.name);
			
		}
		// Called after every push, including each push of a rebuilt stack in `Start`.
		Resources.UnloadUnusedAssets();	
	}
	
	/// <summary>
	/// Removes and deactivates the top, then applies rules that depend on what lies beneath it.
	/// Some of those rules pop further or call this method again, so one Back can remove several
	/// menus.
	/// </summary>
	private void PopFromStackActivating() {
		var currentGameObject = (GameObject)menuStack.Pop();
		currentGameObject.SetActive(false);
		
		// Throws if the pop emptied the stack, so the bottom menu must never be popped.
		var nextGameObject = (GameObject)menuStack.Peek();
		// Main is reactivated and re-entered whenever it becomes the top, the same as in the
		// forward path in `OnFinished`.
		if(nextGameObject == mainMenu) {
			nextGameObject.SetActive(true);
			mainMenu.GetComponent<MenuLayer>().EntryMenu();
			Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(((GameObject)menuStack.Peek()).name);
		}
		else if(nextGameObject == survivalMenu) {
			
			// In League or Tournament mode, two more entries are removed below the one just popped
			// and main is re-entered. That means the stack must hold at least three entries at
			// this point.
			if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League || Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
				// This pop returns the survival menu that was just peeked.
				var playerSelectionMenu = (GameObject)menuStack.Pop();
				playerSelectionMenu.SetActive(false);
				
				// This local hides the field of the same name within this block; it is whatever
				// lay under the survival menu.
				var friendlyTeamMenu = (GameObject)menuStack.Pop();
				friendlyTeamMenu.SetActive(false);
				
				mainMenu.GetComponent<MenuLayer>().EntryMenu();
				Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(((GameObject)menuStack.Peek()).name);
			}else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
				// In Survival mode the survival menu is popped as well, and the rules apply again
				// to what lies beneath it. Any other mode leaves the survival menu on top.
				PopFromStackActivating();
			}
		}
		else if(nextGameObject == friendlyTeamMenu) {
			// Returning to team selection repeats the side effects of entering it forward: focus,
			// ad request and screen report.
			nextGameObject.SetActive(true);
			
			friendlyTeamMenu.GetComponent<PlayerSelectionEnabler>().focusOnSelectedPlayers();
			
			// Show Intertitial Ad 
			MenuManager.Instance.GetComponent<AdMantle>().ShowFullScreenAds();
			
			Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(((GameObject)menuStack.Peek()).name);
		}
		else if(nextGameObject == leagueMenu || nextGameObject == tournamentMenu) {
			// Mode menus are never left on top after a Back. Example: popping the team menu over
			// `leagueMenu` also pops `leagueMenu`, and the recursive call then sees main and runs
			// `EntryMenu`.
			PopFromStackActivating();
		}
		else if ( (currentGameObject == shopMenu) && (nextGameObject == playerConfigMenu) ){
			// Only when leaving the shop for player configuration are gem updates subscribed
			// again; `DisablePlayerSkills` is this class's matching unsubscribe.
			playerConfigMenu.GetComponentInChildren<PlayerSkills>().SuscribeGems();
		}

		Resources.UnloadUnusedAssets();	
	}	
	
	/// <summary>
	/// Deactivates one object per listed tag. `FindWithTag` only finds active objects, so each tag
	/// needs an active match when this runs, or `SetActive` is called on null.
	/// </summary>
	private void DisableAllObjectsByTag() {
		string[] tagKeys = {"Main", "Settings","Friendly Team", "Friendly Player", "League", "Tournament", "Survival", "Player Config", "Score", "Shop", "Prize", "League Table","Tournament Previous League","Tournament Table Menu","Editor", "TeamChallenge"};
		foreach (string tagKey in tagKeys) {
			GameObject gameObjectByTag = GameObject.FindWithTag(tagKey);
			gameObjectByTag.SetActive(false);
		}
		Resources.UnloadUnusedAssets();	
	}
	
	/// <summary>
	/// Safe to call when the config menu has no `PlayerSkills` child; the unsubscribe is then
	/// skipped.
	/// </summary>
	public void DisablePlayerSkills() {
		var playerSkills = playerConfigMenu.GetComponentInChildren<PlayerSkills>();
		if(playerSkills != null)
			playerSkills.UnsuscribeGems();
	}
}
