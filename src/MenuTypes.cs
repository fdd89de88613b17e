/// <summary>
/// Menu screens shown by MenuHud.ShowMenu; Back returns to the previous one.
/// </summary>
public enum MenuTypes {
	None,
	Back,
	Main,
	Settings,
	MoreApps,
	Shop,
	FriendlyTeam,
	FriendlyPlayer,
	League,
	LeagueTable,
	Tournament,
	CupTable,
	Survival,
	PlayerConfiguration,
	PlayerEditor,
	Score,
	Prize,
	TeamChallenge,
	TeamChallengeScore,
}
