/*
 * Runs an endless series of matches for one player team against rivals drawn from groups sorted by
 * quality. CreateGroups fills the groups. GetRivalTeam removes one random rival per call from the
 * group that Round selects. GetNewMatch wraps that rival in a Match with the player as Local, logs
 * it in Historic and advances Round.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Survival{
	private List<Team>[] groups;

	public Survival(Team playerTeam){
		Round = 0;
		Historic = new List<Match>();
		PlayerTeam = playerTeam;
		CreateGroups();
	}

	public Match GetNewMatch(){
		Debug.Log("Current round: " + Round);
		// With 20 available teams, this regroups when Round is 19, 39 and so on, before the rival
		// is drawn.
		if ((Round + 1) % AvaiableTeams.Count == 0) {
			CreateGroups();
		} 
		Team rivalTeam = GetRivalTeam();

		// An empty group yields null, so the groups are rebuilt and the call is retried.
		if (rivalTeam == null) {
			CreateGroups();
			return GetNewMatch();
		} 

		Match theMatch = new Match();
		theMatch.Local = PlayerTeam;
		theMatch.Visitor = rivalTeam;
		Historic.Add(theMatch);
		Round = Round + 1;
		return theMatch;
	}

	/// <summary>
	/// Matches on Local and Visitor identity. The most recent match found is replaced.
	/// </summary>
	public void UpdateScoreMatch(Match match){
		for (int i = Historic.Count - 1; i >= 0; i--) {
			Match m = Historic [i];
			if (m.Local == match.Local && m.Visitor == match.Visitor) {
				Historic [i] = match;
				break;
			}
		}
	}
	private void CreateGroups(){
		AvaiableTeams = CompetitionManager.Instance.GetTeams(20, "survival", null);
		// Ascending order puts the weakest teams in group 0. With 20 teams, teamsPerGroup is 5 and
		// numGroups is 4, and the player's own group holds one team fewer.
		AvaiableTeams = AvaiableTeams.OrderBy(x => x.Quality).ToList();
		int teamsPerGroup = AvaiableTeams.Count / 4;
		int numGroups = AvaiableTeams.Count / teamsPerGroup;
		groups = new List<Team>[numGroups];
		for (int i = 0; i < numGroups; i++) {
			groups [i] = new List<Team> ();
		}
		for (int i = 0; i < AvaiableTeams.Count; i++) {
			int reih = Mathf.FloorToInt (i / teamsPerGroup);
			if (AvaiableTeams [i] == PlayerTeam) {
				continue;
			}
			groups [reih].Add(AvaiableTeams[i]);
		}
	}

	private Team GetRivalTeam(){
		Team rivalTeam = null;
		// Rounds cycle through the groups from weakest upward, so rounds 0 and 4 both draw from
		// group 0.
		int whichGroup = Round % groups.Length;
		CompetitionManager.Instance.Print (groups [0]);
		CompetitionManager.Instance.Print (groups [1]);
		CompetitionManager.Instance.Print (groups [2]);
		CompetitionManager.Instance.Print (groups [3]);
		List<Team> list = groups [whichGroup];
		if (list.Count == 0) {
			return null;
		}
		int pos = Random.Range (0, list.Count);
		rivalTeam = list [pos];
		list.RemoveAt (pos);
		return rivalTeam;
	}

	public Team PlayerTeam{
		get;set;
	}
	public int Round{
		get;set;
	}
	public List<Team> AvaiableTeams{
		get;set;
	}
	public List<Match> Historic{
		get;set;
	}
}
