using UnityEngine;

/// <summary>
/// A menu button: ShowMenu opens its menu (Back included), LeagueN and TournamentN choose that
/// slot and go on to the team choice, Play starts a match of its game mode. The slot of the league
/// or cup in progress (saved with its index) goes on with it; another slot gives it up, so that
/// slot's own starts at Play. One that ended before its prize was shown (the app closed after its
/// last match) shows that prize, under its own saved index, at any slot's tap; the prize panel
/// then drops it. A button that opens a mode's menu (a ShowMenu with a game mode, the slots) sets
/// that mode first, so the team menu is set up for it.
/// </summary>
public class MenuHudInput : MonoBehaviour {

	public enum MenuHudButtonTypes {
		None,
		League1,
		League2,
		League3,
		League4,
		League5,
		League6,
		League7,
		League8,
		League9,
		Tournament1,
		Tournament2,
		Tournament3,
		Tournament4,
		Tournament5,
		Tournament6,
		Tournament7,
		Tournament8,
		Tournament9,
		ShowMenu,
		Play,
	}

	public MenuHudButtonTypes buttonType;
	public MenuTypes menu;
	public Blackboard.GameMode gameMode = Blackboard.GameMode.None;

	/// <summary>The mode of the match Play last started.</summary>
	static Blackboard.GameMode playedMode = Blackboard.GameMode.None;

	void OnClick() {
		MenuManager manager = MenuManager.Instance;
		Blackboard blackboard = Singleton<Blackboard>.Instance;

		if (buttonType == MenuHudButtonTypes.ShowMenu) {
			if (gameMode != Blackboard.GameMode.None) SetGameMode(manager, blackboard, gameMode);
			manager.menuHud.ShowMenu(menu);
		}
		// A locked slot is refused: nothing is chosen and the menu stays.
		else if (buttonType >= MenuHudButtonTypes.League1 && buttonType <= MenuHudButtonTypes.League9) {
			if (manager.isLeagueLocked(buttonType)) return;
			int league = manager.indexForButtonType(buttonType);
			if (CompetitionManager.Instance.CurrentLeague == null) CompetitionManager.Instance.LoadLeague();
			League current = CompetitionManager.Instance.CurrentLeague;
			if (current != null && current.CurrentStage == current.Stages.Count) {
				SetGameMode(manager, blackboard, Blackboard.GameMode.League);
				manager.menuHud.ShowMenu(MenuTypes.Prize);
				return;
			}
			if (current != null && league != blackboard.selectedLeague) CompetitionManager.Instance.DeleteLeague();
			blackboard.selectedLeague = league;
			SetGameMode(manager, blackboard, Blackboard.GameMode.League);
			manager.menuHud.ShowMenu(MenuTypes.FriendlyTeam);
		}
		else if (buttonType >= MenuHudButtonTypes.Tournament1 && buttonType <= MenuHudButtonTypes.Tournament9) {
			if (manager.isTournamentLocked(buttonType)) return;
			int cup = manager.indexForButtonType(buttonType);
			if (CompetitionManager.Instance.CurrentTournament == null) CompetitionManager.Instance.LoadTournament();
			Tournament current = CompetitionManager.Instance.CurrentTournament;
			if (current != null && current.CurrentPhase == Phase.Ended) {
				SetGameMode(manager, blackboard, Blackboard.GameMode.Tournament);
				manager.menuHud.ShowMenu(MenuTypes.Prize);
				return;
			}
			if (current != null && cup != blackboard.selectedTournament) CompetitionManager.Instance.DeleteTournament();
			blackboard.selectedTournament = cup;
			SetGameMode(manager, blackboard, Blackboard.GameMode.Tournament);
			manager.menuHud.ShowMenu(MenuTypes.FriendlyTeam);
		}
		// A kit still locked on either side holds the match back, as the team menu's AdvanceOnSubMenu says.
		else if (buttonType == MenuHudButtonTypes.Play) {
			if (manager.isPlayerLocked || manager.isCpuLocked) return;
			Play(manager, blackboard);
		}
	}

	/// <summary>
	/// A league or cup goes on from where its slot loaded it, else one is created (it is dropped when its
	/// prize is given); a survival run goes on after a won survival match, else a new one starts; a
	/// team challenge starts from its first match.
	/// </summary>
	void Play(MenuManager manager, Blackboard blackboard) {
		bool survivalGoesOn = playedMode == Blackboard.GameMode.Survival && blackboard.userScore > blackboard.cpuScore;

		SetGameMode(manager, blackboard, gameMode);
		playedMode = gameMode;

		if (gameMode == Blackboard.GameMode.Friendly) {
			manager.CreateFriendly();
		} else if (gameMode == Blackboard.GameMode.League) {
			if (CompetitionManager.Instance.CurrentLeague == null) manager.CreateLeague();
			manager.GetNewLeagueMatch();
		} else if (gameMode == Blackboard.GameMode.Tournament) {
			if (CompetitionManager.Instance.CurrentTournament == null) manager.CreateTournament();
			manager.GetNewTournamentMatch();
		} else if (gameMode == Blackboard.GameMode.Survival) {
			if (!survivalGoesOn) manager.CreateSurvival();
			manager.GetNewSurvivalMatch();
		} else if (gameMode == Blackboard.GameMode.TeamChallenge) {
			blackboard.challengeMatchesPlayed = 0;
		}

		Application.LoadLevel("Pre Match Loader Scene");
	}

	static void SetGameMode(MenuManager manager, Blackboard blackboard, Blackboard.GameMode mode) {
		blackboard.gameMode = mode;
		manager.GameModeChanged();
	}
}
