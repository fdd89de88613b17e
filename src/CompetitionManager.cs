/*
 * Central singleton for competitions: it loads the team catalogue once from a JSON resource, picks
 * random sets of teams, and owns the current league, tournament and survival run. Create methods
 * build a competition and report an analytics event, and Simulate methods advance it with an
 * optional player match. Save, Load and Delete manage a competition's files, with Load leaving the
 * field null when nothing was loaded. Lookups by ID or name scan the loaded list, so LoadTeams
 * must run before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;

public class CompetitionManager 
{

	#region Public Methods
	/// <summary>
	/// Null until LoadTeams runs; GetTeams loads it on demand, but the lookups do not.
	/// </summary>
	public List<Team> Teams;
	public League CurrentLeague;
	public Tournament CurrentTournament;
    public Survival CurrentSurvival;
	public bool SimulatingTheWholeLeague;

	// Events
	public event System.Action OnLeagueSimulated;
	public event System.Action OnTournamentSimulated;
	#endregion
	#region Constructors
	protected CompetitionManager ()
	{

	}
	
	private static CompetitionManager instance = null;
	/// <summary>
	/// Created on first access, with no locking.
	/// </summary>
	public static CompetitionManager Instance 
	{
		get
		{
			if (instance == null) 
			{
				instance = new CompetitionManager();
			}
			
			return instance;
		}
	}
#endregion
	#region Private Methods
	#endregion

	#region Public Methods

	/// <summary>
	/// Parses TeamsInfo only when Teams is null, so later calls keep the first list. The resource
	/// is a JSON array of objects with ID, Name, two weights, Quality, MaxEquipation and IsValid.
	/// </summary>
	public void LoadTeams()
	{
		if (Teams == null) {
			Teams = new List<Team>();
			TextAsset fileData = (TextAsset)Resources.Load("TeamsInfo", typeof(TextAsset));
			string json = fileData.text;
			IList teamsData = (IList)JsonReader.Deserialize(json);

			foreach (IDictionary teamData in teamsData) {
				Team teamAux = new Team();
                teamAux.ID = (string)teamData["ID"];
                teamAux.Name = (string)teamData["Name"];
				// Numbers go through ToString and invariant-culture parsing, so "0.75" parses the
				// same under any device locale.
				teamAux.WeightForLeague = float.Parse(teamData["WeightForLeague"].ToString(), CultureInfo.InvariantCulture.NumberFormat);
				teamAux.WeightForTournament = float.Parse(teamData["WeightForTournament"].ToString(), CultureInfo.InvariantCulture.NumberFormat);
				teamAux.Quality = float.Parse(teamData["Quality"].ToString(), CultureInfo.InvariantCulture.NumberFormat);
				teamAux.MaxEquipation = int.Parse(teamData["MaxEquipation"].ToString(),CultureInfo.InvariantCulture.NumberFormat);
                teamAux.isValid = bool.Parse(teamData["IsValid"].ToString());
				Teams.Add(teamAux);
			}
		}
	}
    
    /// <summary>
    /// Linear scan that returns the first match; with no match foundPos ends at Teams.Count and the
    /// indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public Team GetTeamWithID(string ID)
    {
        int foundPos = 0;
        foreach(Team teamData in Teams)
        {
            if(teamData.ID == ID)
            {
                break;
            }
            foundPos++;
        }
        return Teams[foundPos];
    }

	/// <summary>
	/// Same scan as GetTeamWithID, with an exact, case-sensitive name comparison.
	/// </summary>
	public Team GetTeamWithName(string name)
    {
        int foundPos = 0;
        foreach(Team teamData in Teams)
        {
            if(teamData.Name == name)
            {
                break;
            }
            foundPos++;
        }
        return Teams[foundPos];
    }


    
	/// <summary>
	/// The player team is passed to the League constructor and then also set on PlayerTeam; null
	/// gives a league with no player team.
	/// </summary>
	public void CreateLeague(int numTeams, Team playerTeam = null)
    {
        CurrentLeague = new League(TypeLeague.Standard, numTeams, playerTeam);

        CurrentLeague.PlayerTeam = playerTeam;
        Singleton<SingletonAnalyticsManager>.Instance.DesignNewLeagueStarted();
    }

    // If no local match, all matches are simulated
	public bool SimulateLeague(Match playerMatch = null)
    {
		bool leagueEnded;
        if(CurrentLeague == null)
		{
			return false;
		}
        
		leagueEnded = CurrentLeague.Simulate(playerMatch);
		OnLeagueSimulated();

        if(leagueEnded)
        {
            SaveLeague();
        }
        return leagueEnded;
    }


    public void SaveLeague ()
    {
        if(CurrentLeague != null)
        {
            CurrentLeague.Save();
        }
    }

    /// <summary>
    /// Load returning false leaves CurrentLeague null, which callers can test for.
    /// </summary>
    public void LoadLeague()
    {
        CurrentLeague = new League();
        if(!CurrentLeague.Load())
        {
            CurrentLeague = null;
        }
    }

    /// <summary>
    /// Expects a current league. Clears the pending-prize flag, records won leagues, deletes the
    /// league's files and only then drops the league, because the two middle calls need
    /// CurrentLeague.
    /// </summary>
    public void DeleteLeague()
    {
        MenuManager.Instance.leagueEndedAndPrizeNotReceived = false;
        CurrentLeague.SaveWonLeagues();  
        this.CurrentLeague.DeleteEndedLeagueFiles();         
        CurrentLeague = null;
    }



    public void CreateTournament(TournamentType type, Team playerTeam = null)
    {
		CurrentTournament = new Tournament(type, playerTeam);     
        Singleton<SingletonAnalyticsManager>.Instance.DesignNewCupStarted();
	}

    // If no local match, all matches are simulated
	public void SimulateTournament(Match playerMatch = null)
    {
        if(CurrentTournament != null)
        {
			CurrentTournament.Simulate(playerMatch);
		}
        SaveTournament();
		if(OnTournamentSimulated != null)
		{
			OnTournamentSimulated();
		}
		Debug.Log("Tournament simulation completed.");
	}

	public void SaveTournament() {
		if(CurrentTournament != null)
		{
			CurrentTournament.Save();
		}
	}
	public void LoadTournament() {
		CurrentTournament = new Tournament();
		if(!CurrentTournament.Load()) {
			CurrentTournament = null;
		}
	}
	/// <summary>
	/// Same order as DeleteLeague, applied to the current tournament.
	/// </summary>
	public void DeleteTournament() {
        MenuManager.Instance.tournamentEndedAndPrizeNotReceived = false;
		Instance.CurrentTournament.SaveWonTournaments();
        Instance.CurrentTournament.DeleteEndedTournamentFiles();
		Instance.CurrentTournament = null;
	}

	public void CreateSurvival(Team playerTeam)
	{
        CurrentSurvival = new Survival(playerTeam);
	}

	/// <summary>
	/// Ignored when no survival run exists.
	/// </summary>
	public void UpdateSurvival(Match match)
	{
        if(CurrentSurvival != null)  {
            CurrentSurvival.UpdateScoreMatch(match);   
        }
	}





	/// <summary>
	/// Returns numTeams teams from a shuffled copy of Teams. When numTeams equals the whole
	/// catalogue, the shuffled list is returned as it is, invalid teams included and without
	/// putting the player team first. Otherwise the player team, if given, comes first, then valid
	/// teams not yet chosen, in shuffled order. Example: numTeams 4 with a player team gives the
	/// player team plus the first three other valid teams.
	/// </summary>
	public List<Team> GetTeams(int numTeams, string competition, Team playerTeam = null)
	{
        if( Teams == null)
        {
            LoadTeams();
        }
        Debug.Log("Teams: "+Teams.Count);
        List<Team> selectedTeams = new List<Team>(numTeams);
        List<Team> avaiableTeams = new List<Team>(this.Teams);

        Shuffle<Team>(avaiableTeams);

        if(numTeams == avaiableTeams.Count)
        {
            selectedTeams = avaiableTeams;
            return selectedTeams;
        }

		if(playerTeam != null)
        {
            Debug.Log("Player team: " + playerTeam.ID);
            selectedTeams.Add(playerTeam);
        }

        int index = 0;
        do
        {
            // Wraps to the start so the scan continues past the end of the list.
            if(index == avaiableTeams.Count)
                index = 0;
            
            if(!selectedTeams.Contains(avaiableTeams[index]) && avaiableTeams[index].isValid)
                selectedTeams.Add(avaiableTeams[index]);
            index++;
        }while(selectedTeams.Count < numTeams);

		return selectedTeams;
	}

    /// <summary>
    /// Fisher-Yates shuffle in place: each step swaps position n with a random index in 0..n. For
    /// three items, n=2 swaps index 2 with one of 0..2, then n=1 swaps index 1 with 0 or 1.
    /// </summary>
    private void Shuffle<T>(IList<T> list)  
    {  
        System.Random rng = new System.Random();  
        int n = list.Count;  
        while (n > 1) {  
            n--;  
            int k = rng.Next(n + 1);  
            T value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }  

	/// <summary>
	/// Weighted draw using WeightForLeague when competition is "league" and WeightForTournament
	/// otherwise. A random value in [0, total weight) is compared with running sums, and every team
	/// whose running sum exceeds it is added, with the last team skipped. Example: weights 1, 2, 3
	/// and a draw of 1.5 add only the second team. If still short, the chosen teams are removed
	/// from the pool and the method recurses.
	/// </summary>
	private void raffle(int numOfTeamsNeeded, string competition, ref List<Team> selectedTeams, ref List<Team> avaiableTeams) {
		float weight = 0;
		for (int i = 0; i < avaiableTeams.Count; i++)
        {
			if(competition == "league") {
				weight += avaiableTeams[i].WeightForLeague;
			} else {
				weight += avaiableTeams[i].WeightForTournament;
			}
		}
		float totalWeight = UnityEngine.Random.Range(0, weight);
		float partialWeight = 0;
		
		for (int i = 0; i < avaiableTeams.Count-1; i++) 
        {
			if(competition == "league") {
				partialWeight += avaiableTeams[i].WeightForLeague;
			} else {
				partialWeight += avaiableTeams[i].WeightForTournament;		
			}
			if (totalWeight < partialWeight && selectedTeams.Count <= numOfTeamsNeeded) {
				selectedTeams.Add(avaiableTeams[i]);			
			}
		}

		if (selectedTeams.Count < numOfTeamsNeeded) {
			for(int i = 0; i < selectedTeams.Count; i++) {
				avaiableTeams.Remove(selectedTeams[i]);
			}
			raffle(numOfTeamsNeeded, competition, ref selectedTeams, ref avaiableTeams);
		}

	}

	/// <summary>
	/// Logs one line per match, local team first, each with its ID and score.
	/// </summary>
	public void Print(List<Match> matches)
	{
		string s = string.Empty;
		foreach (var match in matches)
		{
			s += match.Local.ID + " (" + match.ScoreLocal + ") " + " - " + match.Visitor.ID + " (" + match.ScoreVisitor + ") "+"\n";
		}	
		Debug.Log(s);
	}

	
	/// <summary>
	/// Logs IDs as "[A,B]"; the trailing comma is removed only when there is at least one team, so
	/// an empty list gives "[]".
	/// </summary>
	public void Print(List<Team> teams)
	{
		string s = "[";
		foreach (var team in teams)
		{
			s += team.ID + ",";
		}
		if(teams.Count > 0)
			s = s.Remove(s.Length-1,1);
		s += "]";
		Debug.Log(s);
	}

	#endregion
}
