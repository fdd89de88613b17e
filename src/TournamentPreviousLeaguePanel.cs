using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentPreviousLeaguePanel : MonoBehaviour
{
	void Start ()
	{
		CompetitionManager.Instance.OnTournamentSimulated += new System.Action (UpdateTournamentPreviousLeagueTable);
		// Fills the tables right away, and again whenever the tournament is simulated.
		UpdateTournamentPreviousLeagueTable ();
	}
	
	private void UpdateTournamentPreviousLeagueTable ()
	{
		Tournament tournament = CompetitionManager.Instance.CurrentTournament;
		if (tournament == null) return;

		// Each group's table is the child "Group N" with the rows "Team 1".."Team 4", filled in
		// standings order as ClasificationPanel fills the league table.
		for (int g = 0; g < tournament.Groups.Count; g++)
		{
			League group = tournament.Groups[g];
			List<Team> clasification = group.GetClasificationOfGroup (g);
			Transform groupTable = transform.FindChild ("Group " + (g + 1));
			for (int i = 0; i < clasification.Count; i++)
			{
				Transform teamInfoPanel = groupTable.FindChild ("Team " + (i + 1));
				teamInfoPanel.FindChild ("Name").GetComponent<UILabel> ().text = clasification[i].Name;
				teamInfoPanel.FindChild ("Position").GetComponent<UILabel> ().text = (i + 1).ToString ();
				teamInfoPanel.FindChild ("Points").GetComponent<UILabel> ().text = group.Clasification[clasification[i].Name].ToString ();
				teamInfoPanel.FindChild ("Played").GetComponent<UILabel> ().text = group.CurrentStage.ToString ();
				foreach (string column in new[] { "Favor", "Against", "Lost", "Draw", "Won" })
					teamInfoPanel.FindChild (column).GetComponent<UILabel> ().text = group.teamDataInTheCurrentLeague[clasification[i].ID][column].ToString ();
				// The player's row stands out; the others are striped.
				teamInfoPanel.FindChild ("SpriteBackground").GetComponent<UITexture> ().color = tournament.PlayerTeam.Name == clasification[i].Name ? new Color (2f / 255f, 75f / 255f, 149f / 255f) : (i % 2 == 0 ? new Color (243f / 255f, 243f / 255f, 243f / 255f) : Color.white);
			}
		}
	}

	private void OnDestroy ()
	{
		// A new delegate for the same method on this instance compares equal, so this removes the
		// handler added in Start.
		CompetitionManager.Instance.OnTournamentSimulated -= new System.Action (UpdateTournamentPreviousLeagueTable);
	}
}
