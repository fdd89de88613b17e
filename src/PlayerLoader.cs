/*
 * Builds an on-screen footballer from sprite parts, for either the user side or the CPU side of a
 * menu or pre-match scene. LoadSelectedPlayer finds a player by team key and shirt number in the
 * Blackboard's playersDictionary, replaces the sprite of each child SpriteRenderer according to
 * its tag, then applies a kit through LoadClothesToPlayer and starts a random idle animation.
 * Selection state is shared through Singleton<Blackboard> (team key, selected number, kit index)
 * and MenuManager (roster lists and cursor indexes), and kit choices persist in
 * EncryptedPlayerPrefs under team key plus "_EQ_User" or "_EQ_CPU". Popup show and hide events
 * shift the figure's sorting order back by 100 and then forward again. Previous/next and kit
 * buttons move the cursors, save choices and drive the buy button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One instance drives one figure; the isCpu field decides whether it reads and writes the CPU
/// fields of Blackboard and MenuManager (cpuPlayerSelectedTeam, enemieClothes, cpuPlayerIndex) or
/// the user ones, and which prefs suffix it uses.
/// </summary>
public class PlayerLoader : MonoBehaviour {

	//JSON dictionary<ID(Países, equipos...), List<PlayerObject>>
	Dictionary<string, List<PlayerObject>> jsonDictionary;

	#region Variables
	/// <summary>
	/// Guards BringThePlayerBack and BringThePlayerToTheFront so each 100-step shift is applied
	/// once per show/hide pair; without it, two show events in a row would push the sprites back by
	/// 200 and a single hide would not restore them. Set to true in Awake.
	/// </summary>
	bool thePlayersAreInTheFront;
	/// <summary>
	/// The PlayerObject last matched by LoadSelectedPlayer; LoadClothesToPlayer reads its
	/// GoalKeeper flag to pick the goalkeeper kit folder, and SelectedPlayerIsGoalkeeper returns
	/// it. It is not cleared between loads.
	/// </summary>
	PlayerObject selectedPlayer;
	/// <summary>
	/// Optional; when set, its UILabel shows the loaded player's NickName, or the saved editor name
	/// in LoadEditorPlayer.
	/// </summary>
	public GameObject footballerName;
	/// <summary>
	/// If left unassigned, both loaders fetch the Animator from this GameObject the first time they
	/// need it.
	/// </summary>
	public Animator playerAnimator;
	/// <summary>
	/// Its parent GameObject is taken as the buy button in Awake, and BuyButtonLoader writes the
	/// label text per kit index.
	/// </summary>
	public UILabel buyButtonLabel;
	/// <summary>
	/// Only written for the CPU side in TeamChallenge mode, and only when assigned.
	/// </summary>
	public UITexture powerUpTexture;
	/// <summary>
	/// Derived in Awake from buyButtonLabel's parent; null when no label is assigned, and every
	/// buy-button method returns early in that case.
	/// </summary>
	GameObject buyButton;
	/// <summary>
	/// Only used when it holds exactly three entries; index 0, 1 and 2 line up with kit options 0,
	/// 1 and 2.
	/// </summary>
	public List<GameObject> EquipmentButtons;
	/// <summary>
	/// Side flag for this instance. LoadSelectedPlayer has a parameter of the same name that hides
	/// this field inside that method.
	/// </summary>
	public bool isCpu;
	/// <summary>
	/// Played by the six kit button handlers through SoundManager.
	/// </summary>
	public AudioClip buttonSound;
	#endregion

	#region Activation / Deactivation (Register information messages)
	/// <summary>
	/// Seeds the side-specific kit keys from the shared team+"_EQ" key the first time a team is
	/// seen, so user and CPU can later keep separate kits for the same team. An existing side key
	/// is never overwritten, and with no "_EQ" key the value 0 is stored. Example: team key "ABC"
	/// with "ABC_EQ" = 2 and no "ABC_EQ_User" gives "ABC_EQ_User" = 2; a later change to "ABC_EQ"
	/// no longer affects it.
	/// </summary>
	void UpdateKitsPlayerPrefsKeys()
	{
		// USER SIDE
		if(!EncryptedPlayerPrefs.HasKey(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User"))
		{
			int keyVal = EncryptedPlayerPrefs.GetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ", 0);
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", keyVal);
		}
		
		// CPU SIDE
		if(!EncryptedPlayerPrefs.HasKey(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU"))
		{
			int keyVal = EncryptedPlayerPrefs.GetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ", 0);
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", keyVal);
		}
	}
	#region Awake
	/// <summary>
	/// Runs the key migration first, so every later read of "_EQ_User" or "_EQ_CPU" in OnEnable,
	/// Start or the handlers finds a value.
	/// </summary>
	void Awake()
	{
		UpdateKitsPlayerPrefsKeys();
		
		if(buyButtonLabel != null){
			// The label's parent is the whole button, so activating or scaling it shows or hides
			// the label as well.
			buyButton = buyButtonLabel.transform.parent.gameObject;
		}

		// The figure starts at its authored sorting orders, which counts as being at the front.
		thePlayersAreInTheFront = true;
	}
	#endregion

	#region Start

	/// <summary>
	/// In TeamChallenge with a team index other than -1, the user's team key is replaced by
	/// Blackboard.playerTag before any emblem or unlock event arrives. These two subscriptions are
	/// removed in OnDestroy rather than OnDisable, so they stay active while the object is
	/// disabled.
	/// </summary>
	void Start(){

		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && Singleton<Blackboard>.Instance.playerTeamIndex != -1){
			//Cargamos la lista de la editiorial seleccionada
			Singleton<Blackboard>.Instance.userPlayerSelectedTeam = Singleton<Blackboard>.Instance.playerTag;
		}

		//Suscripcion a los eventos
		if(MenuManager.Instance != null){
			// Subscribed only when a MenuManager instance exists at Start; OnDestroy checks for
			// one again before unsubscribing.
			MenuManager.Instance.OnUnlockEquipment+= HandleOnUnlockEquipment;
		}
		// EmblemFather.OnEmblemSelected is a static event, so it keeps a reference to this
		// component until OnDestroy removes the handler.
		EmblemFather.OnEmblemSelected += HandleOnEmblemSelected;
	}
		#endregion

	#region registerInformationMessageEvents
	/// <summary>
	/// Has no body; calling it or UnRegisterInformationMessageEvents changes nothing.
	/// </summary>
	public void RegisterInformationMessageEvents(){
	}

	public void UnRegisterInformationMessageEvents(){
	}
	#endregion

	/// <summary>
	/// Restores the default layering, then subscribes six pairs of popup events, each will-show
	/// pushing the figure back and each did-hide bringing it forward. After that it assembles the
	/// figure for the current scene. The same six pairs are removed in OnDisable, so repeated
	/// enable/disable cycles do not stack handlers.
	/// </summary>
	void OnEnable () {
		// A no-op when the figure is already at the front; it only matters if a shift was left in
		// place.
		BringThePlayerToTheFront();

		//Subscription to the events of the popups
		MessageChallengueUnlockedComponent.willShowChallengesMessage+=BringThePlayerBack;
		MessageChallengueUnlockedComponent.didHideChallengesMessage+=BringThePlayerToTheFront;

		//Subscription to the events of the powerUpSelectionPopup
		MessagePowerUpSelection.willShowPowerUpSelectionMessage+=BringThePlayerBack;
		MessagePowerUpSelection.didHidePowerUpSelectionMessage+=BringThePlayerToTheFront;

		//Subscription to the events of the information popup
		MessageInformationComponent.willShowInformationMessage += BringThePlayerBack;
		MessageInformationComponent.didHideInformationMessage += BringThePlayerToTheFront;
		
		//Subscription to the events of the daily reward popup
		MessageDailyRewardComponent.willShowChallengesMessage += BringThePlayerBack;
		MessageDailyRewardComponent.didHideChallengesMessage += BringThePlayerToTheFront;
				
		//Subscription to the events of the equipment popup
		MessageUnlockClothes.willShowUnlockClothesMessage += BringThePlayerBack;
		MessageUnlockClothes.didHideUnlockClothesMessage += BringThePlayerToTheFront;
		
		//Subscription to the events of the default reward popup
		MessageDefaultRewardComponent.willShowRewardMessage += BringThePlayerBack;
		MessageDefaultRewardComponent.didHideRewardMessage += BringThePlayerToTheFront;

		// In the pre-match scene the side is chosen by the parent's name, not by isCpu; under a
		// parent with any other name nothing is loaded here.
		if (Application.loadedLevelName == "Pre Match Loader Scene") {
			if(this.transform.parent.gameObject.name == "Left Player"){
				// Left parent shows the user's team and number with user kit logic (isCpu false).
				LoadSelectedPlayer(Singleton<Blackboard>.Instance.userPlayerSelectedTeam, Singleton<Blackboard>.Instance.userPlayerSelectedID, false);
			}else if(this.transform.parent.gameObject.name == "Right Player"){
				// Right parent shows the CPU's team and number with CPU kit logic.
				LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, Singleton<Blackboard>.Instance.cpuPlayerSelectedID, true);
			}
		}else{
			// In TeamChallenge neither default loader runs here; the figure comes from the emblem
			// handler or from the editor path inside LoadSelectedPlayer.
			if(Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.TeamChallenge){
				// Both loaders are called whatever isCpu is; each one only assembles sprites when
				// the parent has the selector name it checks, and otherwise just updates the
				// shared roster, cursor and number.
				LoadDefaultPlayer();
				LoadDefaultOpponent();
			}

			// If when the popup is shown the current scene is menu scene and there is at least one messageScript in the stack
			// the player is brought back a little
			if(Singleton<SingletonMessagesCenter>.Instance.messageScriptStack.Count > 0){
				// A popup that is already stacked raised its will-show event before this object
				// subscribed, so the shift back is applied here by hand.
				BringThePlayerBack();
			}
		}
	}
	
	/// <summary>
	/// Restores the default layering before unsubscribing; otherwise a figure disabled while a
	/// popup is open would come back shifted by -100 with no did-hide event left to undo it.
	/// </summary>
	void OnDisable () {
		BringThePlayerToTheFront();

		//Unsubscription from the events of the popups
		MessageChallengueUnlockedComponent.willShowChallengesMessage-=BringThePlayerBack;
		MessageChallengueUnlockedComponent.didHideChallengesMessage-=BringThePlayerToTheFront;

		//Unsubscription from the events of the powerUpSelectionPopup
		MessagePowerUpSelection.willShowPowerUpSelectionMessage-=BringThePlayerBack;
		MessagePowerUpSelection.didHidePowerUpSelectionMessage-=BringThePlayerToTheFront;

		//Unsubscription from the events of the information popup
		MessageInformationComponent.willShowInformationMessage -= BringThePlayerBack;
		MessageInformationComponent.didHideInformationMessage -= BringThePlayerToTheFront;
		
		//Unsubscription from the events of the daily reward popup
		MessageDailyRewardComponent.willShowChallengesMessage -= BringThePlayerBack;
		MessageDailyRewardComponent.didHideChallengesMessage -= BringThePlayerToTheFront;

		//Unsubscription from the events of the equipment popup
		MessageUnlockClothes.willShowUnlockClothesMessage -= BringThePlayerBack;
		MessageUnlockClothes.didHideUnlockClothesMessage -= BringThePlayerToTheFront;

		//Unsubscription from the events of the default reward popup
		MessageDefaultRewardComponent.willShowRewardMessage -= BringThePlayerBack;
		MessageDefaultRewardComponent.didHideRewardMessage -= BringThePlayerToTheFront;

		// Drops a pending "TEAM_UPDATES_MADE" message scheduled by LoadDefaultPlayer, so it is not
		// shown after the figure is gone. The name string must match the method name.
		CancelInvoke ("ReportTeamChangesUpdate");
	}

	/// <summary>
	/// Cancels the scheduled buy-button disable, which would otherwise run against a destroyed
	/// object, and removes the two subscriptions made in Start.
	/// </summary>
	void OnDestroy(){
		CancelInvoke ("BuyButtonDisablerDelayer");
		if(MenuManager.Instance != null){
			MenuManager.Instance.OnUnlockEquipment-= HandleOnUnlockEquipment;
		}
		EmblemFather.OnEmblemSelected -= HandleOnEmblemSelected;
	}
		#endregion

	#region Handle Methods
	/// <summary>
	/// On the CPU side an emblem pick switches the opponent's team: the roster is stored in
	/// MenuManager and a random player is chosen only among players flagged Custom, or among the
	/// whole roster when none is. Example: a roster of 5 with Custom at positions 1 and 3 gives
	/// candidates [1, 3]; Random.Range(0, 2) returns 0 or 1, so player 1 or 3 is chosen. The CPU
	/// kit is then read from prefs and the figure loaded. On the user side the editor figure is
	/// shown instead.
	/// </summary>
	void HandleOnEmblemSelected (string tag, int  index)
	{
		if(isCpu){
			//Cargamos la lista de la editiorial seleccionada
			Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = tag;
			// The dictionary indexer throws KeyNotFoundException when the tag is not a key in
			// playersDictionary.
			List<PlayerObject> selectedPlayersList = Singleton<Blackboard>.Instance.playersDictionary[tag];
			MenuManager.Instance.playersOfTheCPUTeam = selectedPlayersList;

			//Cargamos un número de forma aleatoria de la lista cargada dando un peso a la recurrencia de los que son editados
			List<int> customPlayersIndexes = new List<int>();
			for(int i = 0; i < selectedPlayersList.Count; i++){
				if(selectedPlayersList[i].Custom){
					customPlayersIndexes.Add(i);
				}
			}
			// Fallback so an empty candidate list never reaches Random.Range; an empty roster
			// still leaves the list empty.
			if(customPlayersIndexes.Count == 0){
				for(int i = 0; i < selectedPlayersList.Count; i++){
					customPlayersIndexes.Add(i);
				}
			}
			// The integer overload of Random.Range excludes its upper bound, so the result is a
			// valid position in customPlayersIndexes.
			int randPosition = UnityEngine.Random.Range(0,customPlayersIndexes.Count);
			// The shirt Number is stored, not the position, because LoadSelectedPlayer looks
			// players up by Number.
			Singleton<Blackboard>.Instance.cpuPlayerSelectedID = selectedPlayersList[customPlayersIndexes[randPosition]].Number;
			MenuManager.Instance.cpuPlayerIndex = randPosition;

			//Cargamos la equipación

			Singleton<Blackboard>.Instance.enemieClothes = EncryptedPlayerPrefs.GetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", 0);
			
			// The load result is ignored here; a missing asset leaves the figure partly assembled
			// with no retry.
			LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, Singleton<Blackboard>.Instance.cpuPlayerSelectedID, true);
		}else{
			LoadEditorPlayer();
		}
	}
	#endregion
	/// <summary>
	/// Stores a newly unlocked kit only when it is the kit this side is showing, so unlocking a kit
	/// the user is not viewing does not change their saved choice. Example: user showing kit 2,
	/// event with 2 stores 2 under "_EQ_User"; event with 1 stores nothing. On the user side in
	/// TeamChallenge the value always goes to "Editor_Player_EQ" without that check.
	/// </summary>
	void HandleOnUnlockEquipment (int obj)
	{
		if(!isCpu && Singleton<Blackboard>.Instance.clothes == obj && Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.TeamChallenge){
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", obj);
		}else if(!isCpu && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge){
			EncryptedPlayerPrefs.SetInt("Editor_Player_EQ", obj);
		}else if(isCpu && Singleton<Blackboard>.Instance.enemieClothes == obj){
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", obj);
		}
	}

	#region Managing popups
	// Brings the footballers orderLayer back.
	public void BringThePlayerBack() {
		// Already pushed back by an earlier popup, so a nested popup does not shift again.
		if(!thePlayersAreInTheFront){
			return;
		}

		// The true argument includes inactive children, so the hidden expression sprites shift too
		// and keep their place relative to the visible ones when they are switched on later.
		SpriteRenderer[] listOfSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		
		// A sibling named "Lock" under the same parent is shifted along with the figure, but only
		// while it is active; FindChild is called again on each use.
		if(gameObject.transform.parent.FindChild("Lock") != null && gameObject.transform.parent.FindChild("Lock").gameObject.activeSelf){
			SpriteRenderer lockRenderer = gameObject.transform.parent.FindChild("Lock").gameObject.GetComponent<SpriteRenderer>();
			lockRenderer.sortingOrder = lockRenderer.sortingOrder - 100;
		}
		
		// Changes the children on SpriteRenderer level orderLayer
		foreach (SpriteRenderer sr in listOfSpriteRenderers) {
			// Example: a renderer at order 5 goes to -95 and returns to 5 in
			// BringThePlayerToTheFront.
			sr.sortingOrder-=100;
		}
		
		// Marks the shift as applied so the front method will undo it exactly once.
		thePlayersAreInTheFront = false;
	}
	
	// Brings the footballers orderLayer back to its place.
	public void BringThePlayerToTheFront() {
		// Already at the front, so a did-hide event without a matching will-show changes nothing.
		if(thePlayersAreInTheFront){
			return;
		}

		// Same set of renderers, inactive ones included, as in BringThePlayerBack, so every -100
		// is matched by +100.
		SpriteRenderer[] listOfSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		
		// Mirrors the Lock handling in BringThePlayerBack, again only when Lock is active at this
		// moment.
		if(gameObject.transform.parent.FindChild("Lock") != null && gameObject.transform.parent.FindChild("Lock").gameObject.activeSelf){
			SpriteRenderer lockRenderer = gameObject.transform.parent.FindChild("Lock").gameObject.GetComponent<SpriteRenderer>();
			lockRenderer.sortingOrder = lockRenderer.sortingOrder + 100;
		}
		
		// Changes the children on SpriteRenderer level orderLayer
		foreach (SpriteRenderer sr in listOfSpriteRenderers) {
			// Example: -95 returns to 5.
			sr.sortingOrder+=100;
		}
		
		// Ready for the next popup to push the figure back.
		thePlayersAreInTheFront = true;
	}
	#endregion

	#region Functionality
	#region Loaders
	
	/// <summary>
	/// Public entry that reloads the opponent from the stored CPU team and number.
	/// </summary>
	public void ShowOpponentPlayer() {
		LoadDefaultOpponent();
	}
	
	/// <summary>
	/// Reloads the CPU roster, then moves the cursor to a random roster index. Under "Opponent
	/// Selector" that player is loaded, and on a failed load the method calls itself to draw
	/// another index. Each call ends by storing the shirt Number at the cursor, so after the calls
	/// return the Blackboard holds the player that loaded.
	/// </summary>
	public void ShowRandomOpponentPlayer() {
		LoadDefaultOpponent();

		//Elegimos un jugador random de la plantilla, solo si el jugador mostrado tiene que ser random
		MenuManager.Instance.cpuPlayerIndex = UnityEngine.Random.Range(0,MenuManager.Instance.playersOfTheCPUTeam.Count);
		// The cast reads name through UnityEngine.Object. Because && stops at a false left side,
		// LoadSelectedPlayer only runs under "Opponent Selector"; elsewhere only the cursor and
		// number change.
		if(((Object)this.gameObject.transform.parent).name == "Opponent Selector" && !LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number,true)){
			ShowRandomOpponentPlayer();
		}
		// Written after any retry has returned, so it takes the number of the final cursor
		// position.
		Singleton<Blackboard>.Instance.cpuPlayerSelectedID = MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number;
	}

	//Load default player that is selected in the same prefs key
	public void LoadDefaultPlayer(){
		// Fetches the roster for the user's team key into MenuManager; a key missing from
		// playersDictionary throws KeyNotFoundException.
		MenuManager.Instance.playersOfTheUserTeam = Singleton<Blackboard>.Instance.playersDictionary[Singleton<Blackboard>.Instance.userPlayerSelectedTeam];

		// -1 means no player has been chosen yet; the cursor then keeps whatever value MenuManager
		// already holds.
		if(Singleton<Blackboard>.Instance.userPlayerSelectedID != -1){
			bool playerSelectedInPlayersOfTheTeamIsTrue = false;
			// Linear search: the cursor counts up until its roster entry has the stored Number.
			// Example: roster numbers [7, 10, 4] with stored 4 stop at index 2; a stored 9 runs to
			// the end and is reset to 0.
			MenuManager.Instance.userPlayerIndex = 0;
			// The loop variable is unused; foreach only bounds the number of steps, and entries
			// are read through the cursor.
			foreach(PlayerObject player in MenuManager.Instance.playersOfTheUserTeam){
				if(Singleton<Blackboard>.Instance.userPlayerSelectedID == MenuManager.Instance.playersOfTheUserTeam[MenuManager.Instance.userPlayerIndex].Number){
					playerSelectedInPlayersOfTheTeamIsTrue = true;
					break;
				}
				MenuManager.Instance.userPlayerIndex++;
			}
			// A number no longer in the roster falls back to the first player.
			if(!playerSelectedInPlayersOfTheTeamIsTrue){
				MenuManager.Instance.userPlayerIndex = 0;
			}
		}
		// Makes the stored number agree with the cursor, so a number not in the roster becomes
		// that of the roster entry at the cursor.
		Singleton<Blackboard>.Instance.userPlayerSelectedID = MenuManager.Instance.playersOfTheUserTeam[MenuManager.Instance.userPlayerIndex].Number;

		// Only figures under these three parents are assembled; under other parents this method
		// just updates the roster, cursor and number.
		if(((Object)this.gameObject.transform.parent).name == "Team Selector"
		 || ((Object)this.gameObject.transform.parent).name == "Survival Selector"
		 || ((Object)this.gameObject.transform.parent).name == "Competition Winner"){
			//Comprobaciones para saber si el torneo ha finalizado o no
			if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament && CompetitionManager.Instance.CurrentTournament != null
			 && CompetitionManager.Instance.CurrentTournament.CurrentPhase != Phase.Ended){
				// While a tournament has not reached Phase.Ended, its saved team and number
				// replace the menu selection.
				Singleton<Blackboard>.Instance.userPlayerSelectedTeam = CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID;
				Singleton<Blackboard>.Instance.userPlayerSelectedID = CompetitionManager.Instance.CurrentTournament.PlayerNumber;
			}else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League && CompetitionManager.Instance.CurrentLeague != null
				 && CompetitionManager.Instance.CurrentLeague.CurrentStage <= CompetitionManager.Instance.CurrentLeague.Stages.Count){
				Singleton<Blackboard>.Instance.userPlayerSelectedTeam = CompetitionManager.Instance.CurrentLeague.PlayerTeam.ID;
				Singleton<Blackboard>.Instance.userPlayerSelectedID = CompetitionManager.Instance.CurrentLeague.PlayerNumber;
			}
			
			// The user kit index is read after the team may have changed, so it comes from the
			// team actually shown.
			Singleton<Blackboard>.Instance.clothes = EncryptedPlayerPrefs.GetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", 0);
			
			// On a failed load the error is logged, the cursor steps forward through
			// UsersNextPlayer (which saves and loads that player), and the "team updates" notice
			// is shown 0.1 s later by name; OnDisable cancels that notice if it is still pending.
			if(!LoadSelectedPlayer(Singleton<Blackboard>.Instance.userPlayerSelectedTeam, Singleton<Blackboard>.Instance.userPlayerSelectedID, false)){
				Debug.LogError("Can't load player: "+ Singleton<Blackboard>.Instance.userPlayerSelectedTeam+" "+Singleton<Blackboard>.Instance.userPlayerSelectedID);
				UsersNextPlayer();
				Invoke("ReportTeamChangesUpdate",0.1f);
			}
			
		}
	}

	/// <summary>
	/// Builds an Information message with the localized "TEAM_UPDATES_MADE" text and shows it at
	/// once through the message center. It is only called by name through Invoke, so renaming it
	/// means changing the Invoke and CancelInvoke strings too.
	/// </summary>
	void ReportTeamChangesUpdate(){
		Message message = new Message();
		message.Type = Message.MessageType.Information;
		message.param1 = Localization.Localize("TEAM_UPDATES_MADE");
		Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
	}
	
	/// <summary>
	/// CPU mirror of LoadDefaultPlayer: fetches the roster for cpuPlayerSelectedTeam, finds the
	/// stored number in it by linear search (falling back to index 0) and stores the number at the
	/// cursor. Only under "Opponent Selector" does it read the CPU kit and assemble the figure.
	/// </summary>
	public void LoadDefaultOpponent(){
		MenuManager.Instance.playersOfTheCPUTeam = Singleton<Blackboard>.Instance.playersDictionary[Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam];

		if(Singleton<Blackboard>.Instance.cpuPlayerSelectedID != -1){
			bool playerSelectedInPlayersOfTheTeamIsTrue = false;
			MenuManager.Instance.cpuPlayerIndex = 0;
			// Same counting search as the user side; the loop variable is not read.
			foreach(PlayerObject player in MenuManager.Instance.playersOfTheCPUTeam){
				if(Singleton<Blackboard>.Instance.cpuPlayerSelectedID == MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number){
					playerSelectedInPlayersOfTheTeamIsTrue = true;
					break;
				}
				MenuManager.Instance.cpuPlayerIndex++;
			}
			if(!playerSelectedInPlayersOfTheTeamIsTrue){
				MenuManager.Instance.cpuPlayerIndex = 0;
			}
		}
		Singleton<Blackboard>.Instance.cpuPlayerSelectedID = MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number;

		if(((Object)this.gameObject.transform.parent).name == "Opponent Selector"){
			// Clamps the cursor to the last roster entry. Example: Count 4 and cursor 6 gives 3.
			if(MenuManager.Instance.cpuPlayerIndex > MenuManager.Instance.playersOfTheCPUTeam.Count - 1){
				MenuManager.Instance.cpuPlayerIndex = MenuManager.Instance.playersOfTheCPUTeam.Count - 1;
			}
			
			//Cargamos el equipo que nos indique la PlayerPrefs
			Singleton<Blackboard>.Instance.enemieClothes = EncryptedPlayerPrefs.GetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", 0);
			
			// On failure the cursor steps forward through CPUsNextPlayer, which keeps stepping
			// until a load succeeds.
			if(!LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, Singleton<Blackboard>.Instance.cpuPlayerSelectedID, true)){
				CPUsNextPlayer();
			}
		}
	}
	
	/// <summary>
	/// Stores the number at the user cursor in Blackboard and in whichever league or tournament is
	/// active for the mode, then loads that player. The return value is the load result, so the
	/// previous/next handlers can step again on false.
	/// </summary>
	private bool SaveCurrentPlayer(){
		Singleton<Blackboard>.Instance.userPlayerSelectedID = MenuManager.Instance.playersOfTheUserTeam[MenuManager.Instance.userPlayerIndex].Number;
		
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League && CompetitionManager.Instance.CurrentLeague != null){
			CompetitionManager.Instance.CurrentLeague.PlayerNumber = Singleton<Blackboard>.Instance.userPlayerSelectedID;
		}else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament && CompetitionManager.Instance.CurrentTournament != null ){
			CompetitionManager.Instance.CurrentTournament.PlayerNumber = Singleton<Blackboard>.Instance.userPlayerSelectedID;
		}

		// Same number as the one just stored, read again from the roster.
		return LoadSelectedPlayer(Singleton<Blackboard>.Instance.userPlayerSelectedTeam, MenuManager.Instance.playersOfTheUserTeam[MenuManager.Instance.userPlayerIndex].Number, false);
	}
	
	/// <summary>
	/// Looks up the player with this Number in playersTeam's roster and reskins every child
	/// SpriteRenderer by tag: face parts need their asset, and a missing one makes the method
	/// return false and stops the pass. It then applies the side's kit, picks a random idle state,
	/// and returns whether all required face sprites were found. In TeamChallenge the user side
	/// always shows the editor figure and returns true.
	/// </summary>
	public bool LoadSelectedPlayer(string playersTeam, int number, bool isCpu) {
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && !isCpu){
			LoadEditorPlayer();
			return true;
		}

		//Cargamos los pufs cuando es partido internacional
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && isCpu && powerUpTexture != null){
			// The power-up name comes from EmblemFather.teamPowerups at MenuManager's
			// cpuEmblemIndex; the texture path adds "PowerUps_Menu/" before it and "_Stroked"
			// after it, and the plain name is stored for later use.
			string loadingString = "PowerUps_Menu/"+EmblemFather.teamPowerups[MenuManager.Instance.cpuEmblemIndex]+"_Stroked";
			powerUpTexture.mainTexture = Resources.Load(loadingString, typeof(Texture)) as Texture;
			Singleton<Blackboard>.Instance.cpuPowerUpPrivateName = EmblemFather.teamPowerups[MenuManager.Instance.cpuEmblemIndex];
		}

		bool selectedPlayerIsLoaded = true;
		// Chosen by the isCpu parameter, not the field, and used by the kit cases in the part loop
		// below.
		int actualClothes; 

		if(isCpu){
			actualClothes = Singleton<Blackboard>.Instance.enemieClothes;
		}else{
			actualClothes = Singleton<Blackboard>.Instance.clothes;
		}
		
		// With no dictionary a reload is started and false is returned, so callers that step on
		// false try the next player against the reloaded data.
		if(Singleton<Blackboard>.Instance.playersDictionary == null){
			Debug.LogWarning("PlayerLoader ---> Trying to load a player and playersDictionary was null. Trying to load the dictionary again...");
			Singleton<Blackboard>.Instance.LoadPlayersInfo();
			selectedPlayerIsLoaded = false;
			return selectedPlayerIsLoaded;
		}
		// The indexer throws KeyNotFoundException for an unknown team key.
		List<PlayerObject> listPlayers = Singleton<Blackboard>.Instance.playersDictionary[playersTeam];
		
		// The first player with a matching Number wins; later duplicates in the roster are never
		// used.
		foreach(PlayerObject lookPlayer in listPlayers) {
			if(lookPlayer.Number == number){
				selectedPlayer = lookPlayer;
				break;
			}
		}

		// A failed search only leads here while selectedPlayer still holds nothing from an earlier
		// load.
		if(selectedPlayer == null){
			return false;
		}

		if(footballerName != null){
			footballerName.GetComponent<UILabel>().text = selectedPlayer.NickName;
		}

		// "D2" pads to at least two digits for the custom asset folder: 7 gives "07", 12 gives
		// "12", 123 gives "123".
		string loadedNumber = number.ToString("D2");

		// Inactive children are included so the hidden expression sprites get reskinned too.
		SpriteRenderer[] listOfSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		
		// Check if the player is GoalKeeper
		if(selectedPlayer.GoalKeeper) {
			if(isCpu){
				EnemieFirstClothes();
			}else{
				FirstClothes();
			}

			// The three buttons are only handled when exactly three are assigned, one per kit
			// option.
			if(EquipmentButtons.Count == 3){
				EquipmentButtons[0].GetComponent<TweenScale>().PlayForward();
				EquipmentButtons[1].GetComponent<TweenScale>().PlayReverse();
				EquipmentButtons[2].GetComponent<TweenScale>().PlayReverse();
				
				EquipmentButtons[0].SetActive(true);
				EquipmentButtons[1].SetActive(false);
				EquipmentButtons[2].SetActive(false);
			}
		} else if(EquipmentButtons.Count == 3){
			EquipmentButtons[0].SetActive(true);
			EquipmentButtons[1].SetActive(true);
			EquipmentButtons[2].SetActive(true);
		}

		// Player assembler
		foreach(SpriteRenderer sr in listOfSpriteRenderers) {

			#region Hair
			// Hair is always cleared first. Custom players, "NONE_HAIR" and "No_Hair" all leave it
			// empty; any other value loads from the shared Hairs folder. A missing hair asset does
			// not mark the player incomplete.
			if(sr.transform.tag == "Hair") {
				sr.sprite = null;
				if(!selectedPlayer.Custom){
					if(selectedPlayer.Hair != "NONE_HAIR"){
						sr.sprite = null;
						Resources.UnloadAsset(sr.sprite);
						if(selectedPlayer.Hair != "No_Hair"){
							string hairPath = "Tex/BodyParts/Hairs/"+selectedPlayer.Hair;
							Sprite playerHairSprite = Resources.Load(hairPath, typeof(Sprite)) as Sprite;
							sr.sprite = playerHairSprite;
						}
					}
				}
			}
			#endregion
			
			#region Head
			// Custom players load from their own folder,
			// "Tex/Team/{team}/Players/{team}_{NN}/{Head}"; generic players load from
			// "Tex/BodyParts/Heads/". Example: team "ABC", number 7, Head "H1" gives
			// "Tex/Team/ABC/Players/ABC_07/H1". Resources.Load gives null for a missing path,
			// which marks the player incomplete.
			if(sr.transform.tag == "Head") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string headPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Head;
					Sprite playerHeadSprite = Resources.Load(headPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerHeadSprite;
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupHeadPath ="Tex/BodyParts/Heads/"+ selectedPlayer.Head;
					Sprite backupPlayerHeadSprite = Resources.Load(backupHeadPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerHeadSprite;
					
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Eye_Normal
			// The normal eyes are the only eye renderer switched on; the Angry and Happy variants
			// below are loaded but left inactive.
			if(sr.transform.tag == "Eye_Normal") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string eyesNormalPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Eyes;
					Sprite playerEyesNormalSprite = Resources.Load(eyesNormalPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerEyesNormalSprite;
					
					sr.gameObject.SetActive(true);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupEyesNormalPath = "Tex/BodyParts/Eyes/"+ selectedPlayer.Eyes;
					Sprite backupPlayerEyesNormalSprite = Resources.Load(backupEyesNormalPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerEyesNormalSprite;
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Eye_Angry
			// The variant name is the Eyes value with "Normal" replaced by "Angry"; a name without
			// "Normal" loads the same asset as the normal eyes.
			if(sr.transform.tag == "Eye_Angry") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string eyesAngryPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Eyes.Replace("Normal", "Angry");
					Sprite playerEyesAngrySprite = Resources.Load(eyesAngryPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerEyesAngrySprite;
					
					sr.gameObject.SetActive(false);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupEyesAngryPath = "Tex/BodyParts/Eyes/"+ selectedPlayer.Eyes.Replace("Normal", "Angry");
					Sprite backupPlayerEyesAngrySprite = Resources.Load(backupEyesAngryPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerEyesAngrySprite;
					
					sr.gameObject.SetActive(false);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Eye_Happy
			// Same rule with "Happy"; the renderer stays inactive until something else enables it.
			if(sr.transform.tag == "Eye_Happy") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string eyesHappyPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Eyes.Replace("Normal", "Happy");
					Sprite playerEyesHappySprite = Resources.Load(eyesHappyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerEyesHappySprite;
					
					sr.gameObject.SetActive(false);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupEyesHappyPath = "Tex/BodyParts/Eyes/"+ selectedPlayer.Eyes.Replace("Normal", "Happy");
					Sprite backupPlayerEyesHappySprite = Resources.Load(backupEyesHappyPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerEyesHappySprite;
					
					sr.gameObject.SetActive(false);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Mouth_Angry
			// Mouth variants follow the eye pattern: the Mouth value with "Normal" replaced by the
			// expression name, loaded and left inactive.
			if(sr.transform.tag == "Mouth_Angry") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string mouthAngryPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Mouth.Replace("Normal", "Angry");
					Sprite playerMouthAngrySprite = Resources.Load(mouthAngryPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerMouthAngrySprite;
					
					sr.gameObject.SetActive(false);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupMouthAngryPath = "Tex/BodyParts/Mouths/"+ selectedPlayer.Mouth.Replace("Normal", "Angry");
					Sprite backupPlayerMouthAngrySprite = Resources.Load(backupMouthAngryPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerMouthAngrySprite;
					
					sr.gameObject.SetActive(false);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Mouth_Happy
			// Happy mouth, built the same way and left inactive.
			if(sr.transform.tag == "Mouth_Happy") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string mouthHappyPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Mouth.Replace("Normal", "Happy");
					Sprite playerMouthHappySprite = Resources.Load(mouthHappyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerMouthHappySprite;
					
					sr.gameObject.SetActive(false);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupMouthHappyPath = "Tex/BodyParts/Mouths/"+ selectedPlayer.Mouth.Replace("Normal", "Happy");
					Sprite backupPlayerMouthHappySprite = Resources.Load(backupMouthHappyPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerMouthHappySprite;
					
					sr.gameObject.SetActive(false);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Mouth_Mouth
			// Here "Normal" is replaced by "Mouth" to form the variant's name.
			if(sr.transform.tag == "Mouth_Mouth") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string mouthMouthPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Mouth.Replace("Normal", "Mouth");
					Sprite playerMouthMouthSprite = Resources.Load(mouthMouthPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerMouthMouthSprite;
					
					sr.gameObject.SetActive(false);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupMouthMouthPath = "Tex/BodyParts/Mouths/"+ selectedPlayer.Mouth.Replace("Normal", "Mouth");
					Sprite backupPlayerMouthMouthSprite = Resources.Load(backupMouthMouthPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerMouthMouthSprite;
					
					sr.gameObject.SetActive(false);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Mouth_Normal
			// The normal mouth is the active one, matching the normal eyes.
			if(sr.transform.tag == "Mouth_Normal") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string mouthPath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Mouth;
					Sprite playerMouthSprite = Resources.Load(mouthPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerMouthSprite;
					
					sr.gameObject.SetActive(true);
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupMouthPath = "Tex/BodyParts/Mouths/"+ selectedPlayer.Mouth;
					Sprite backupPlayerMouthSprite = Resources.Load(backupMouthPath, typeof(Sprite)) as Sprite;
					sr.sprite = backupPlayerMouthSprite;
					
					sr.gameObject.SetActive(true);
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Nose
			// Nose follows the head rule: custom folder or the shared Noses folder, and a missing
			// asset marks the player incomplete.
			if(sr.transform.tag == "Nose") {
				// Custom Player
				if(selectedPlayer.Custom){
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string nosePath = "Tex/Team/"+playersTeam+"/Players/"+playersTeam+"_"+loadedNumber+"/"+selectedPlayer.Nose;
					Sprite playerNoseSprite = Resources.Load(nosePath, typeof(Sprite)) as Sprite;
					sr.sprite = playerNoseSprite;
				}else{
					// Generic Player
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					string backupNosePath ="Tex/BodyParts/Noses/"+ selectedPlayer.Nose;
					Sprite backupNoseSprite = Resources.Load(backupNosePath, typeof(Sprite)) as Sprite;
					sr.sprite = backupNoseSprite;
				}
				
				if(sr.sprite == null){
					// If an asset was not found, the player is not complete
					selectedPlayerIsLoaded = false;
				}
			}
			#endregion
			
			#region Beard
			// Custom players never show a beard sprite; generic players load from the Beards
			// folder unless the value is "No_Beard". A missing beard asset does not mark the
			// player incomplete.
			if(sr.transform.tag == "Beard") {
				// Custom Player
				if(!selectedPlayer.Custom) {
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
					if(selectedPlayer.Beard != null || selectedPlayer.Beard == string.Empty){
						if(selectedPlayer.Beard != "No_Beard")
						{
							string beardPath = "Tex/BodyParts/Beards/"+selectedPlayer.Beard;
							Sprite playerBeardSprite = Resources.Load(beardPath, typeof(Sprite)) as Sprite;
							sr.sprite = playerBeardSprite;
						}
					}
				}else{
					sr.sprite = null;
					Resources.UnloadAsset(sr.sprite);
				}
			}
			#endregion
			
			#region Arm_Left
			// Limb paths join SkinColor and the limb value with no separator and use the
			// renderer's tag as the file name. Example: SkinColor "S1" with Arm_Left "A" gives
			// "Tex/BodyParts/Skins/S1A/Arm_Left". Limb sprites never affect the return value.
			if(sr.transform.tag == "Arm_Left") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				string armLeftPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Arm_Left+"/"+sr.transform.tag;
				Sprite playerArmLeftSprite = Resources.Load(armLeftPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerArmLeftSprite;
			}
			#endregion
			
			#region Arm_Right
			if(sr.transform.tag == "Arm_Right") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				string armRightPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Arm_Right+"/"+sr.transform.tag;
				Sprite playerArmRightSprite = Resources.Load(armRightPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerArmRightSprite;
			}
			#endregion
			
			#region Hand_Left
			if(sr.transform.tag == "Hand_Left") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				// Goalkeepers take "Glove_Left" from the same skin folder in place of the bare
				// hand.
				string handLeftPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Hand_Left+"/"+(selectedPlayer.GoalKeeper ? "Glove_Left" : sr.transform.tag);
				Sprite playerHandLeftSprite = Resources.Load(handLeftPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerHandLeftSprite;
			}
			#endregion
			
			#region Hand_Right
			if(sr.transform.tag == "Hand_Right") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				// Right hand mirrors the left, with "Glove_Right" for goalkeepers.
				string handRightPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Hand_Right+"/"+(selectedPlayer.GoalKeeper ? "Glove_Right" : sr.transform.tag);
				Sprite playerHandRightSprite = Resources.Load(handRightPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerHandRightSprite;
			}
			#endregion
			
			#region Leg_Left
			if(sr.transform.tag == "Leg_Left") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				string legLeftPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Leg_Left+"/"+sr.transform.tag;
				Sprite playerLegLeftSprite = Resources.Load(legLeftPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerLegLeftSprite;
			}
			#endregion
			
			#region Leg_Right
			if(sr.transform.tag == "Leg_Right") {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				string legRightPath = "Tex/BodyParts/Skins/"+selectedPlayer.SkinColor+selectedPlayer.Leg_Right+"/"+sr.transform.tag;
				Sprite playerLegRightSprite = Resources.Load(legRightPath, typeof(Sprite)) as Sprite;
				sr.sprite = playerLegRightSprite;
			}
			#endregion
			
			#region Body
			// Kit parts take their file name from the player's TeamId and the tag, and their
			// folder from the kit: goalkeepers always use "Portero", kit 1 "2a Equipacion", kit 2
			// "3a Equipacion", and kit 0 or any other value the base Cloth folder. Example: TeamId
			// "ABC" with kit 1 gives "Tex/Team/{team}/Cloth/2a Equipacion/ABC_Body".
			if(sr.transform.tag == "Body") {
				string bodyPath;
				Sprite playerLegRightSprite;

				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			#region Shorts_Right
			// Same kit folder choice as Body, file named after the Shorts_Right tag.
			if(sr.transform.tag == "Shorts_Right") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			#region Shorts_Left
			// Same kit folder choice as Body, file named after the Shorts_Left tag.
			if(sr.transform.tag == "Shorts_Left") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			#region Foot_Left
			// Both feet load the one "_Foot" file, not a file named after this renderer's tag.
			if(sr.transform.tag == "Foot_Left") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_Foot";
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			#region Foot
			// The Foot renderer uses the same "_Foot" file as Foot_Left.
			if(sr.transform.tag == "Foot") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_Foot";
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_Foot";
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion

			#region Shoulder_Left
			// Same kit folder choice as Body, file named after the Shoulder_Left tag.
			if(sr.transform.tag == "Shoulder_Left") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			#region Shoulder_Right
			// Same kit folder choice as Body, file named after the Shoulder_Right tag.
			if(sr.transform.tag == "Shoulder_Right") {
				string bodyPath;
				Sprite playerLegRightSprite;
				
				if(selectedPlayer.GoalKeeper){
					bodyPath = "Tex/Team/"+playersTeam+"/Cloth/Portero/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
					playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
					sr.sprite = playerLegRightSprite;
				}else{
					switch(actualClothes){
					case 0:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 1:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/2a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					case 2:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/3a Equipacion/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					default:
						bodyPath = "Tex/Team/"+playersTeam+"/Cloth/"+selectedPlayer.TeamId+"_"+sr.transform.tag;
						playerLegRightSprite = Resources.Load(bodyPath, typeof(Sprite)) as Sprite;
						sr.sprite = playerLegRightSprite;
						break;
					}
				}
			}
			#endregion
			
			// The first missing face asset ends the pass, so renderers later in
			// GetComponentsInChildren order keep the sprites from the previous player.
			if(!selectedPlayerIsLoaded){
				break;
			}
		}

		// The kit is applied again through LoadClothesToPlayer, which replaces the kit sprites set
		// in the loop and builds its paths from the side's team key in Blackboard; it also raises
		// MenuManager's clothes change event.
		if(!isCpu){
			LoadClothesToPlayer(Singleton<Blackboard>.Instance.clothes);
		}else{
			LoadClothesToPlayer(Singleton<Blackboard>.Instance.enemieClothes);
		}

		// Animator state names, each prefixed with its layer; one is picked at random.
		string[] randomAnimationArray = new string[] {"Base Layer.Playerstandar_wait",
													 "Base Layer.Playerstandar_Idle02", 
													 "Base Layer.Playerstandar_wait_menu01",
													 "Base Layer.Playerstandar_wait_menu02", 
													 "Base Layer.Playerstandar_wait_menu03", 
													 "Base Layer.Playerstandar_wait_menu04"};

		if(playerAnimator == null){
			playerAnimator = gameObject.GetComponent<Animator>();
		}
		// Random.Range(0, 6) yields 0 to 5, so every entry can be picked.
		playerAnimator.Play(randomAnimationArray[UnityEngine.Random.Range(0, randomAnimationArray.Length)]);
		
		return selectedPlayerIsLoaded;
	}
	
	/// <summary>
	/// Public entry for loading the editor figure from outside.
	/// </summary>
	public void PodiumLoadEditorPlayer(){
		LoadEditorPlayer ();
	}

	/// <summary>
	/// Builds the figure from the static selections in PlayerEditorFather, each used as a complete
	/// Resources path and applied by tag through LoadAssetToPlayer. Expression variants are made by
	/// replacing "Normal", as in LoadSelectedPlayer, but here no renderer is toggled active and no
	/// missing asset is reported. A hair or beard value containing "No_Hair" or "No_Beard" clears
	/// that renderer instead of loading.
	/// </summary>
	void LoadEditorPlayer(){
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Head.ToString(),PlayerEditorFather.headSelected);
		if(PlayerEditorFather.hairSelected.Contains("No_Hair")){
			LoadNothingToPlayer(PlayerEditorFather.bodyTag.Hair.ToString());
		}else{
			LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hair.ToString(),PlayerEditorFather.hairSelected);
		}
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Normal.ToString(),PlayerEditorFather.eyesSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Angry.ToString(),PlayerEditorFather.eyesSelected.Replace("Normal", "Angry"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Happy.ToString(),PlayerEditorFather.eyesSelected.Replace("Normal", "Happy"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Nose.ToString(),PlayerEditorFather.noseSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Normal.ToString(),PlayerEditorFather.mouthSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Angry.ToString(),PlayerEditorFather.mouthSelected.Replace("Normal", "Angry"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Happy.ToString(),PlayerEditorFather.mouthSelected.Replace("Normal", "Happy"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Mouth.ToString(),PlayerEditorFather.mouthSelected.Replace("Normal", "Mouth"));
		if(PlayerEditorFather.beardSelected.Contains("No_Beard")){
			LoadNothingToPlayer(PlayerEditorFather.bodyTag.Beard.ToString());
		}else{
			LoadAssetToPlayer(PlayerEditorFather.bodyTag.Beard.ToString(),PlayerEditorFather.beardSelected);
		}

		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Leg_Left.ToString(),PlayerEditorFather.leftLegSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Leg_Right.ToString(),PlayerEditorFather.rightLegSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Arm_Left.ToString(),PlayerEditorFather.leftArmSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Arm_Right.ToString(),PlayerEditorFather.rightArmSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hand_Left.ToString(),PlayerEditorFather.leftHandSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hand_Right.ToString(),PlayerEditorFather.rightHandSelected);
		// With no team index, -1 is passed; LoadClothesToPlayer treats that as the neutral kit in
		// TeamChallenge, and any other mode falls through to its default case, the base kit.
		// Otherwise the kit saved under "Editor_Player_EQ" is stored in Blackboard and applied.
		if(Singleton<Blackboard>.Instance.playerTeamIndex == -1){
			LoadClothesToPlayer(-1);
		}else{
			Singleton<Blackboard>.Instance.clothes = EncryptedPlayerPrefs.GetInt("Editor_Player_EQ", 0);
			LoadClothesToPlayer(Singleton<Blackboard>.Instance.clothes);
	}
		if(footballerName != null){
			// The label shows the saved editor name, or "PLAYER" when none is stored.
			footballerName.GetComponent<UILabel>().text = EncryptedPlayerPrefs.GetString("EditorPlayerName", "PLAYER");
		}

		string[] randomAnimationArray = new string[] {"Base Layer.Playerstandar_wait",
													 "Base Layer.Playerstandar_Idle02", 
													 "Base Layer.Playerstandar_wait_menu01",
													 "Base Layer.Playerstandar_wait_menu02", 
													 "Base Layer.Playerstandar_wait_menu03", 
													 "Base Layer.Playerstandar_wait_menu04"};
		
		// Same lazy Animator lookup and random idle choice as in LoadSelectedPlayer.
		if(playerAnimator == null){
			playerAnimator = gameObject.GetComponent<Animator>();
		}
		playerAnimator.Play(randomAnimationArray[UnityEngine.Random.Range(0, randomAnimationArray.Length)]);
	}

	/// <summary>
	/// Passes the goalkeeper flag to the sibling "Clothes1 Button"'s ClothesButtonLoader; without
	/// that sibling or component it returns silently.
	/// </summary>
	void ManageTheGoalkeeperKitInTheClothesButton(bool show) {
		if(transform.parent.FindChild ("Clothes1 Button") == null || transform.parent.FindChild ("Clothes1 Button").GetComponent<ClothesButtonLoader> () == null) {
			return;
		}
		transform.parent.FindChild ("Clothes1 Button").GetComponent<ClothesButtonLoader> ().ShirtLoader (show);
	}

	/// <summary>
	/// Applies a kit option to the seven kit renderers of this side and then raises MenuManager's
	/// clothes change event. The user side in TeamChallenge with no team index gets fixed neutral
	/// paths. Otherwise the team key is the side's Blackboard key, goalkeepers get the "Portero"
	/// folder and tell the clothes button, and outfield players map the option to a folder as in
	/// LoadSelectedPlayer. Example: team "ABC", option 2 gives "Tex/Team/ABC/Cloth/3a
	/// Equipacion/ABC_Shorts_Left".
	/// </summary>
	void LoadClothesToPlayer(int option) {

		if (!isCpu) {
			if(Singleton<Blackboard>.Instance.playerTeamIndex == -1 && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge){
				// ClothesTag names double as renderer tags, so each call reskins the child with
				// that tag.
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),"Tex/BodyParts/NEUTRAL/BRIBERIX_Body");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),"Tex/Team/Val/Cloth/Val_Shorts_Left");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),"Tex/Team/Val/Cloth/Val_Shorts_Right");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),"Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Left");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),"Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Right");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(),"Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),"Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
			}else{
				string path;
				string team = Singleton<Blackboard>.Instance.userPlayerSelectedTeam;

				// On the user side a null selectedPlayer, as after the editor path, is treated as
				// an outfield player.
				if(selectedPlayer != null && selectedPlayer.GoalKeeper){
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					// Foot_Left and Foot both receive the "_Foot" file, as in LoadSelectedPlayer.
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
					path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);

					// Tells the first kit button to show the goalkeeper shirt; the outfield branch
					// passes false.
					ManageTheGoalkeeperKitInTheClothesButton (true);
				}else{
					ManageTheGoalkeeperKitInTheClothesButton (false);

					// Option 0 and any value outside 0 to 2 both load the base Cloth folder.
					switch(option){
					case 0:
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
						break;

					case 1:
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
						path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
						break;

					case 2:
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
						path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
						break;
						
					default:
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
						path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
						LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
						break;
					}
				}
			}
		} else {
			// CPU branch: same layout as the user branch, using cpuPlayerSelectedTeam and with no
			// neutral-kit case.
			string path;
			string team = Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam;
			
			// Unlike the user branch, selectedPlayer is read here without a null check.
			if(selectedPlayer.GoalKeeper){
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
				path = "Tex/Team/"+team+"/Cloth/Portero/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
				LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
				
				ManageTheGoalkeeperKitInTheClothesButton (true);
			}else{
				ManageTheGoalkeeperKitInTheClothesButton (false);

				// Option 0 and any value outside 0 to 2 both load the base Cloth folder.
				switch(option){
				case 0:
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
					break;

				case 1:
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
					path = "Tex/Team/"+team+"/Cloth/2a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
					break;

				case 2:
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
					path = "Tex/Team/"+team+"/Cloth/3a Equipacion/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
					break;
					
				default:
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(),path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), path);
					path = "Tex/Team/"+team+"/Cloth/"+team+"_"+PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(),path);
					break;
				}
			}
		}

		// Listeners registered on MenuManager learn the kit changed; with no MenuManager nothing
		// is raised.
		if(MenuManager.Instance != null){
			MenuManager.Instance.TriggerOnChangeClothes();
		}
	}
	
	//Función similar a LoadPlayer, pero para cargar solo un asset EditorPlayer
	void LoadAssetToPlayer(string tag, string assetPath) {
		// Reskins only the first renderer with the tag, in GetComponentsInChildren order, inactive
		// ones included; a path that does not load leaves that renderer empty.
		SpriteRenderer[] listOfSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		
		foreach(SpriteRenderer sr in listOfSpriteRenderers) {
			if(sr.transform.tag == tag) {
				// The new sprite is loaded before the old one is cleared.
				Sprite asset = Resources.Load(assetPath, typeof(Sprite)) as Sprite;
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
				sr.sprite = asset;
				break;
			}
		}
	}
	
	void LoadNothingToPlayer(string tag) {
		// Unlike LoadAssetToPlayer, clears every renderer with the tag, not just the first.
		SpriteRenderer[] listOfSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		
		foreach(SpriteRenderer sr in listOfSpriteRenderers) {
			if(sr.transform.tag == tag) {
				sr.sprite = null;
				Resources.UnloadAsset(sr.sprite);
			}
		}
	}
	#endregion
	
	#region Next&Previous
	// Next & Previous Buttons
	public void UsersPreviousPlayer(){
		// The sound plays on each call, retries included, so stepping over several unloadable
		// players plays it several times.
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);
		
		//Si la lista está en nulo, cargamos el jugador por defecto
		if(MenuManager.Instance.playersOfTheUserTeam == null){
			// A missing roster is filled by LoadDefaultPlayer, which also sets the cursor from the
			// stored number.
			LoadDefaultPlayer();
		}

		// Steps back and wraps: from index 0 the cursor goes to Count - 1.
		MenuManager.Instance.userPlayerIndex--;
		if(MenuManager.Instance.userPlayerIndex < 0){
			MenuManager.Instance.userPlayerIndex = MenuManager.Instance.playersOfTheUserTeam.Count - 1;
		}

		// A player that fails to load is skipped by stepping back again.
		if(!SaveCurrentPlayer()){
			UsersPreviousPlayer();
		}
	}
	
	/// <summary>
	/// Steps the user cursor forward, saves and loads that player, and steps again on a failed
	/// load. LoadDefaultPlayer also calls it after a failed load.
	/// </summary>
	public void UsersNextPlayer(){
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);

		//Si la lista está en nulo, cargamos el jugador por defecto
		if(MenuManager.Instance.playersOfTheUserTeam == null){
			LoadDefaultPlayer();
		}

		// Wraps at the end: Count 3 with cursor 2 goes to 3, which is reset to 0.
		MenuManager.Instance.userPlayerIndex++;
		if(MenuManager.Instance.userPlayerIndex == MenuManager.Instance.playersOfTheUserTeam.Count){
			MenuManager.Instance.userPlayerIndex = 0;
		}
		if(!SaveCurrentPlayer()){
			UsersNextPlayer();
		}
	}
	
	/// <summary>
	/// The CPU roster is used without a null check, unlike the user methods.
	/// </summary>
	public void CPUsPreviousPlayer(){
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);

		// Wraps the same way as the user side: below 0 goes to Count - 1.
		MenuManager.Instance.cpuPlayerIndex--;
		if(MenuManager.Instance.cpuPlayerIndex < 0){
			MenuManager.Instance.cpuPlayerIndex = MenuManager.Instance.playersOfTheCPUTeam.Count - 1;
		}
		// The number is stored before loading, so a successful load leaves Blackboard matching the
		// figure.
		Singleton<Blackboard>.Instance.cpuPlayerSelectedID = MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number;
		if(!LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, Singleton<Blackboard>.Instance.cpuPlayerSelectedID, true)){
			CPUsPreviousPlayer();
		}
	}
	
	public void CPUsNextPlayer(){
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);
		
		// Count 3 with cursor 2 goes to 3, which is reset to 0.
		MenuManager.Instance.cpuPlayerIndex++;
		if(MenuManager.Instance.cpuPlayerIndex == MenuManager.Instance.playersOfTheCPUTeam.Count){
			MenuManager.Instance.cpuPlayerIndex = 0;
		}
		Singleton<Blackboard>.Instance.cpuPlayerSelectedID = MenuManager.Instance.playersOfTheCPUTeam[MenuManager.Instance.cpuPlayerIndex].Number;
		// A failed load steps forward again.
		if(!LoadSelectedPlayer(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, Singleton<Blackboard>.Instance.cpuPlayerSelectedID, true)){
			CPUsNextPlayer();
		}
	}
	#endregion

	#region Button Functionality
	/// <summary>
	/// Order matters: LocksManager sets the lock flag, the buy button and Blackboard's kit index
	/// first, then the sprites are loaded, then the choice is saved. Kit 0 is always saved: under
	/// "Editor_Player_EQ" for the user side in TeamChallenge, else under the user team's "_EQ_User"
	/// key.
	/// </summary>
	public void FirstClothes(){
		int option = 0;

		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,false);
		LoadClothesToPlayer(option);
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && !isCpu){
			EncryptedPlayerPrefs.SetInt("Editor_Player_EQ", option);
		}else{
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", option);
		}

		// MenuManager's unlocking state is only reset outside the pre-match scene.
		if (Application.loadedLevelName != "Pre Match Loader Scene") {
			MenuManager.Instance.SetEquipmentUnlocking (-1, false);
		}
	}
	
	/// <summary>
	/// The kit is shown even while locked, so it can be previewed, but it is saved only when
	/// secondEquipmentUnlocked is true. Outside the pre-match scene LocksManager has already set
	/// Blackboard.clothes to 1 either way.
	/// </summary>
	public void SecondClothes(){
		int option = 1;
		
		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,false);
		LoadClothesToPlayer(option);
		if(MenuManager.Instance.secondEquipmentUnlocked){
			if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && !isCpu){
				EncryptedPlayerPrefs.SetInt("Editor_Player_EQ", option);
			}else{
				EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", option);
			}
		}

		// Called in every scene, unlike in FirstClothes.
		MenuManager.Instance.SetEquipmentUnlocking (1, false);
	}
	
	/// <summary>
	/// Same pattern as SecondClothes, gated on thirdEquipmentUnlocked and with option 2.
	/// </summary>
	public void ThirdClothes(){
		int option = 2;
		
		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,false);
		LoadClothesToPlayer(option);
		if(MenuManager.Instance.thirdEquipmentUnlocked){
			if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && !isCpu){
				EncryptedPlayerPrefs.SetInt("Editor_Player_EQ", option);
			}else{
				EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.userPlayerSelectedTeam+"_EQ_User", option);
			}
		}

		MenuManager.Instance.SetEquipmentUnlocking (2, false);
	}
	
	/// <summary>
	/// CPU kit 0: always saved under the CPU team's "_EQ_CPU" key.
	/// </summary>
	public void EnemieFirstClothes(){
		int option = 0;

		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,true);
		LoadClothesToPlayer(option);
		EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", option);

		if (Application.loadedLevelName != "Pre Match Loader Scene") {
			MenuManager.Instance.SetEquipmentUnlocking (-1, true);
		}
	}
	
	/// <summary>
	/// CPU kit 1: shown at once, saved only when secondEquipmentUnlocked is true.
	/// </summary>
	public void EnemieSecondClothes(){
		int option = 1;

		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,true);
		LoadClothesToPlayer(option);
		if(MenuManager.Instance.secondEquipmentUnlocked){
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", option);
		}

		MenuManager.Instance.SetEquipmentUnlocking(1, true);
	}
	
	/// <summary>
	/// CPU kit 2: shown at once, saved only when thirdEquipmentUnlocked is true.
	/// </summary>
	public void EnemieThirdClothes(){
		int option = 2;

		Singleton<SoundManager>.Instance.playSfx(buttonSound);
		LocksManager(option,true);
		LoadClothesToPlayer(option);
		if(MenuManager.Instance.thirdEquipmentUnlocked){
			EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam+"_EQ_CPU", option);
		}

		MenuManager.Instance.SetEquipmentUnlocking (2, true);
	}
	
	//Desactivador del botón de comprar
	public void BuyButtonReseter(){
		// Hides the button at once, with no scale tween.
		if(buyButton != null){
			buyButton.SetActive(false);
		}
	}
	
	//Este método es para que siga oculto el boton de menú cuando se está viendo un jugador con código No 2 o 3, pero con PlayerPrefs desbloqueado
	public void BuyButtonReseterNext(){
		// While the kit shown on either side is locked, the buy button is left as it is.
		if(MenuManager.Instance.isCpuLocked || MenuManager.Instance.isPlayerLocked){
			return;
		}

		if(buyButton != null){
			buyButton.SetActive(false);
		}
	}
	
	//Método que se encargará de gestionar que equipaciones habrá en la plantilla seleccionada y en el equipo seleccionado
	void LocksManager(int index, bool isCpu){
		// In the pre-match scene it returns before anything, so Blackboard's kit index is not
		// changed there.
		if (Application.loadedLevelName == "Pre Match Loader Scene") {
			return;
		}
		// The lock flag and buy button are only updated when CompetitionManager.Teams has a team
		// whose ID matches the side's key; kit 0 and values outside 1 to 2 always count as
		// unlocked.
		if(isCpu){
			List<Team> teams = CompetitionManager.Instance.Teams;
			foreach(Team team in teams){

				if(team.ID == Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam){
					switch(index){
					case 1:
						if(MenuManager.Instance.secondEquipmentUnlocked){
							MenuManager.Instance.isCpuLocked = false;
							BuyButtonLoader(false,index);
						}else{
							MenuManager.Instance.isCpuLocked = true;
							BuyButtonLoader(true,index);
						}
						break;
					case 2:
						if(MenuManager.Instance.thirdEquipmentUnlocked){
							MenuManager.Instance.isCpuLocked = false;
							BuyButtonLoader(false,index);
						}else{
							MenuManager.Instance.isCpuLocked = true;
							BuyButtonLoader(true,index);
						}
						break;
					default:
						MenuManager.Instance.isCpuLocked = false;
						BuyButtonLoader(false,index);
						break;
					}

					// Raised once for the matching team, before the loop stops.
					MenuManager.Instance.TriggerOnChangeClothes();

					break;
				}
			}
			// The CPU kit index is stored whether or not a team matched.
			Singleton<Blackboard>.Instance.enemieClothes = index;
		}else{
			List<Team> teams = CompetitionManager.Instance.Teams;
			foreach(Team team in teams){
				
				if(team.ID == Singleton<Blackboard>.Instance.userPlayerSelectedTeam){
					switch(index){
					case 1:
						if(MenuManager.Instance.secondEquipmentUnlocked){
							MenuManager.Instance.isPlayerLocked = false;
							BuyButtonLoader(false,index);
						}else{
							MenuManager.Instance.isPlayerLocked = true;
							BuyButtonLoader(true,index);
						}
						break;
					case 2:
						if(MenuManager.Instance.thirdEquipmentUnlocked){
							MenuManager.Instance.isPlayerLocked = false;
							BuyButtonLoader(false,index);
						}else{
							MenuManager.Instance.isPlayerLocked = true;
							BuyButtonLoader(true,index);
						}
						break;
					default:
						MenuManager.Instance.isPlayerLocked = false;
						BuyButtonLoader(false,index);
						break;
					}

					MenuManager.Instance.TriggerOnChangeClothes();

					break;
				}
			}
			// The user kit index is stored whether or not a team matched; LoadClothesToPlayer and
			// HandleOnUnlockEquipment read it later.
			Singleton<Blackboard>.Instance.clothes = index;
		}
	}
	
	//Gestiona el estado del botón de comprar equipaciones de la plantilla seleccionada
	void BuyButtonLoader(bool isEnabled, int unlockIndex){

		// No button was found in Awake, so there is nothing to show or hide.
		if(buyButton == null){
			return;
		}

		// Kits 1 and 2 each write their own fixed label text; other indexes start the hide tween
		// and schedule the disable right away.
		if(unlockIndex == 1){
			buyButtonLabel.text = "40";
		}else if(unlockIndex == 2){
			buyButtonLabel.text = "20";
		}else{
			TweenScale tweenScale = buyButton.GetComponent<TweenScale>();
			tweenScale.PlayReverse();
			Invoke("BuyButtonDisablerDelayer",tweenScale.duration);
		}
			
		if(isEnabled){
			// Cancels any disable still pending from an earlier call, so the button just shown is
			// not switched off when that timer fires.
			CancelInvoke("BuyButtonDisablerDelayer");
			buyButton.SetActive(true);
			buyButton.GetComponent<TweenScale>().PlayForward();
		}else{
			// Hiding scales down first, then disables the button by name once the tween's duration
			// has passed.
			TweenScale tweenScale = buyButton.GetComponent<TweenScale>();
			tweenScale.PlayReverse();
			Invoke("BuyButtonDisablerDelayer",tweenScale.duration);
		}
	}
		
	/// <summary>
	/// Invoked by name from BuyButtonLoader; cancelled by name when the button is shown again and in
	/// OnDestroy.
	/// </summary>
	void BuyButtonDisablerDelayer () {
		// Runs after the scale-down, so the button disappears at the end of the animation rather
		// than at its start.
		buyButton.SetActive(false);
	}
	#endregion
	
	/// <summary>
	/// Reports the flag of the last loaded player; before any successful load selectedPlayer is
	/// null and this throws NullReferenceException.
	/// </summary>
	public bool SelectedPlayerIsGoalkeeper () {
		return selectedPlayer.GoalKeeper;
	}
	#endregion
}
