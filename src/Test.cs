/*
 * Drives the competition managers from on-screen buttons for manual testing. Start loads the teams
 * before it creates a survival run for the team with ID SPA, which the Simulate Match button later
 * relies on. OnGUI redraws every button each frame and acts in the frame a button is clicked.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	void Start () {
		CompetitionManager.Instance.LoadTeams();
		CompetitionManager.Instance.CreateSurvival(CompetitionManager.Instance.GetTeamWithID("SPA"));
	}
	
	void OnGUI () {
		if (GUI.Button (new Rect (10, 70, 200, 50), "Load Teams JSON")) {
			CompetitionManager.Instance.LoadTeams();
		}

		if (GUI.Button(new Rect(10, 130, 200, 50), "Create League")) {	
			// Despite its label, this button builds challenges and increments GoalsScored on a
			// UserStats component, which must sit on the same GameObject.
			ChallengeManager.Instance.CreateChallenges();
			GetComponent<UserStats>().GoalsScored++;
		}

		if (GUI.Button (new Rect (10, 190, 200, 50), "Simulate League")) {
			CompetitionManager.Instance.SimulateLeague(null);
		}

		if (GUI.Button (new Rect (10, 250, 200, 50), "Save League")) {
			Debug.Log(ChallengeManager.Instance.GetChallengesForTeam(CompetitionManager.Instance.GetTeamWithID("SPA")));
		}
		
		if (GUI.Button (new Rect (10, 310, 200, 50), "Load League")) {
			ChallengeManager.Instance.LoadChallenges();
		}

		if (GUI.Button (new Rect (10, 370, 200, 50), "Simulate Match")) {
			Match survivalMatch = CompetitionManager.Instance.CurrentSurvival.GetNewMatch();
			// Sets a fixed 2-1 result, a win for the player team as Local, before writing it back
			// into the survival history.
			survivalMatch.ScoreLocal = 2;
			survivalMatch.ScoreVisitor = 1;
			CompetitionManager.Instance.CurrentSurvival.UpdateScoreMatch(survivalMatch);
			Debug.Log("Next Rival: " + survivalMatch.Visitor.ID);
		}

		if (GUI.Button(new Rect(220, 130, 200, 50), "Create Tournament")) {
			CompetitionManager.Instance.CreateTournament (TournamentType.Complete, CompetitionManager.Instance.GetTeamWithID("SPA"));
		}
		
		if (GUI.Button(new Rect(220, 190, 200, 50), "Simulate Tournament")) {
			CompetitionManager.Instance.SimulateTournament (null);
		}
		
		if (GUI.Button (new Rect (220, 250, 200, 50), "Save Tournament")) {
			CompetitionManager.Instance.SaveTournament ();
		}
		
		if (GUI.Button (new Rect (220, 310, 200, 50), "Load Tournament")) {
			CompetitionManager.Instance.LoadTournament ();
		}    	

		// The labels show only after a league stage has run: the last completed stage on the left
		// and the standings beside it.
		if(CompetitionManager.Instance.CurrentLeague != null && CompetitionManager.Instance.CurrentLeague.CurrentStage != 0){
			string matches = CompetitionManager.Instance.CurrentLeague.GetStageInString(CompetitionManager.Instance.CurrentLeague.CurrentStage - 1);
			GUI.Label(new Rect(500, 50, 200, 700), matches);

			string posiciones = CompetitionManager.Instance.CurrentLeague.GetStringClasification();
			GUI.Label(new Rect(800, 50, 200, 700), posiciones);
		}
	}
}
