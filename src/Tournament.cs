/*
 * Runs a knockout cup for the user's team, with an optional stage of four-team groups before it,
 * and saves and restores that cup. The constructor takes 8, 16 or 32 teams by TournamentType.
 * Light pairs them straight into a quarter-final, while Medium and Complete split them into League
 * groups. Each Simulate call advances one step: the group leagues play a matchday until the third,
 * then the top two of each group are cross-paired into the first knockout round. Each knockout
 * round is then moved into Historic before its winners are paired into the next round.
 * CurrentPhase follows the number of matches in the current round, and Save and Load write and
 * rebuild that state, including one file per group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using JsonFx.Json;
using Holoville.HOTween;
using LitJson;
using EasyMobile;

/// <summary>
/// Light plays 8 teams with no groups, Medium plays 16 in four groups, and Complete plays 32 in
/// eight groups, as the constructor chooses.
/// </summary>
public enum TournamentType
{
    Light, Medium, Complete
}
/// <summary>
/// The integer values serve as Historic keys, as the saved CurrentPhase and as the analytics value,
/// which is why the Historic serialization loops run from 0 to 5.
/// </summary>
public enum Phase
{
    GroupStage = 0,
    RoundOf16 = 1,
    QuarterFinal = 2,
    SemiFinal = 3,
    Final = 4,
    Ended = 5
}
public class Tournament
{
    /// <summary>
    /// EncryptedPlayerPrefs keys that hold the IDs of the two teams picked by
    /// SelectTheCandidatesFromTeams; Simulate deletes both once the tournament has ended.
    /// </summary>
    public const string Candidate1ForTournament = "Candidate1ForTournament";
    public const string Candidate2ForTournament = "Candidate2ForTournament";

    public List<Team> Teams;

    //Props for save the Tournament
    Dictionary<string, string> TeamsDictionaryToSerialize;
    /// <summary>
    /// Scratch copies that are built just before serializing and filled just after deserializing;
    /// lists are stored as dictionaries keyed by the index strings "0", "1" and so on.
    /// </summary>
    Dictionary<string, Match> CurrentMatchesInRoundDictionaryToSerialize;
    Dictionary<string, Dictionary<string, Match>> HistoricDictionaryToSerialize;

    /// <summary>
    /// Leaves Groups and PlayerTeam null and CurrentPhase at its default, GroupStage; Load fills
    /// these from the save.
    /// </summary>
    public Tournament()
    {
        Historic = new Dictionary<int, List<Match>>();
        CurrentMatchesInRound = new List<Match>();
        Teams = new List<Team>();
    }
    public Team PlayerTeam { get; set; }
    public int PlayerNumber { get; set; }
    public TournamentType Type { get; set; }
    public Phase CurrentPhase { get; set; }
    public List<Match> CurrentMatchesInRound { get; set; }
    public List<League> Groups { get; set;}
    public Dictionary<int, List<Match>> Historic { get; set; }

    /// <summary>
    /// Reads the player's number from the Blackboard singleton and requests 8, 16 or 32 teams by
    /// type. If the player's team is not among them, it replaces the first team, so the count stays
    /// the same.
    /// </summary>
    public Tournament(TournamentType type, Team playerTeam)
    {
        Type = type;

        Historic = new Dictionary<int, List<Match>>();
        CurrentMatchesInRound = new List<Match>();
        Teams = new List<Team>();

        PlayerTeam = playerTeam;
        PlayerNumber = Singleton<Blackboard>.Instance.userPlayerSelectedID;

        Debug.Log("PlayerTeam: " + playerTeam.ID);

        if (type == TournamentType.Light)
        {
            Teams = CompetitionManager.Instance.GetTeams(8, "tournament");
            if(!Teams.Contains(playerTeam))
            {
                Teams[0] = playerTeam;
            }

            // CreateRoundWithTeams removes teams from the list it is given, so it gets a copy and
            // Teams stays intact. Light never builds groups, so Groups is an empty list rather
            // than null.
            List<Team> teams = new List<Team>(Teams);

            Groups = new List<League>();
            CreateRoundWithTeams(teams);
        }
        if (type == TournamentType.Medium)
        {
            Teams = CompetitionManager.Instance.GetTeams(16, "tournament");
            if(!Teams.Contains(playerTeam))
            {
                Teams[0] = playerTeam;
            }

            // Sixteen teams make four groups, which yield eight qualifiers and a quarter-final.
            CreateGroups();
        }
        if (type == TournamentType.Complete)
        {
            Teams = CompetitionManager.Instance.GetTeams(32, "tournament");
            if(!Teams.Contains(playerTeam))
            {
                Teams[0] = playerTeam;
            }

            // Thirty-two teams make eight groups, which yield sixteen qualifiers and a round of
            // 16.
            CreateGroups();
        }

        Debug.Log("Tournament created with " + Teams.Count + " teams");
    }

    /// <summary>
    /// The current phase's matches are still in CurrentMatchesInRound, because Simulate moves a
    /// round into Historic only after playing it. A phase that is neither current nor stored, such
    /// as a knockout phase not yet reached, gives null.
    /// </summary>
    public List<Match> GetRound(Phase round)
    {
        if (round == CurrentPhase)
        {
            return CurrentMatchesInRound;
        }

        int index = (int)round;
        if (Historic.ContainsKey(index))
        {
            return Historic[(int)round];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns one list of matches per group for the matchday stage. Each four-team group has three
    /// matchdays, so stage must be 0, 1 or 2, and 3 or more returns null. For Light the result is
    /// an empty list.
    /// </summary>
    public List<List<Match>> GetStageInGroups(int stage)
    {
        if (stage >= 3)
        {
            Debug.Log("In Tournaments, all leagues have 3 round");
            return null;
        }

        List < List<Match>> allMatches = new List<List<Match>>();
        for (int i = 0; i < Groups.Count; i++)
        {
            allMatches.Add(Groups[i].GetStage(stage));
        }

        return allMatches;
    }

    /// <summary>
    /// Ends the group stage by taking the top two of each group and reordering them with
    /// PairListWith, so that each group winner faces the runner-up of the neighbouring group. It
    /// then builds the first knockout round. If the player's team did not qualify, the rest of the
    /// tournament is simulated at once.
    /// </summary>
    private void CreateGroupsFromLeagues()
    {
        List<Team> nextRoundTeams = new List<Team>();
        SelectWinnersOfLeagues(ref nextRoundTeams);
        Debug.Log("Previous league finished with: " + nextRoundTeams.Count);

        // CreateRoundWithTeams consumes only the reordered copy, so nextRoundTeams is still whole
        // for the check below. GetCurrentPhase then sets the phase from the match count: eight
        // matches give RoundOf16 and four give QuarterFinal.
        CreateRoundWithTeams(PairListWith(nextRoundTeams));
        GetCurrentPhase();


        if(!nextRoundTeams.Contains(PlayerTeam))
        {
            this.EndTournament();
            return;
        }
    }
    /// <summary>
    /// Advances the tournament by one step. When playerMatch is given, it carries the user's
    /// result: in a knockout round its scores replace those of the match that contains the player's
    /// team, and every other match is simulated.
    /// </summary>
    public void Simulate(Match playerMatch = null)
    {
        // Once the tournament has ended, the candidate keys are no longer needed and are removed;
        // nothing else changes.
        if (CurrentPhase == Phase.Ended)
        {
            Debug.Log("Tournament is ended");
            if (EncryptedPlayerPrefs.GetString(Candidate1ForTournament) != null)
            {
                EncryptedPlayerPrefs.DeleteKey(Candidate1ForTournament);
            }
            if (EncryptedPlayerPrefs.GetString(Candidate2ForTournament) != null)
            {
                EncryptedPlayerPrefs.DeleteKey(Candidate2ForTournament);
            }
            return;
        }

        if (CurrentPhase != Phase.GroupStage)
        {
            Debug.Log("Simulating matches..." + CurrentMatchesInRound.Count);
            for (int i = 0; i < CurrentMatchesInRound.Count; i++)
            {
                Match match = CurrentMatchesInRound[i];

                if (playerMatch != null && match.ContainsTeam(PlayerTeam))
                {
                    CurrentMatchesInRound[i].ScoreLocal = playerMatch.ScoreLocal;
                    CurrentMatchesInRound[i].ScoreVisitor = playerMatch.ScoreVisitor;
                }
                else
                {
                    match.Simulate(false);
                }
            }
            Debug.Log("Saving phase: " + CurrentPhase);
            // Dictionary.Add throws if this phase is already stored, so each knockout phase goes
            // into Historic only once. The list object itself is stored, and the next round gets a
            // new list from CreateRoundWithTeams.
            Historic.Add((int)CurrentPhase, CurrentMatchesInRound);

            List<Team> nextRoundTeams = new List<Team>();

            // Winners are appended in match order, so the winners of matches 0 and 1 meet next,
            // then the winners of 2 and 3, and so on.
            foreach (Match match in CurrentMatchesInRound)
            {
                Debug.Log(string.Format("{0} {1} - {2} {3}", match.Local.ID, match.ScoreLocal, match.ScoreVisitor, match.Visitor.ID));
                nextRoundTeams.Add(CompetitionManager.Instance.GetTeamWithID(match.Winner));
                Debug.Log("Added: " + match.Winner);
            }

            // Example: after a semi-final, two winners give 2 / 2 = 1 match, so the phase becomes
            // Final. After the final, one winner gives 1 / 2 = 0 matches, an empty round, and
            // GetCurrentPhase sets Ended.
            CreateRoundWithTeams(nextRoundTeams);
            GetCurrentPhase();

            // This checks playerMatch rather than the stored match. A loss ends the tournament by
            // simulating every remaining round without the user.
            if (playerMatch != null && UserHasLost(playerMatch))
            {
                Debug.Log(playerMatch);
                EndTournament();
                return;
            }
        }
        else
        {
            // Each League plays its next matchday, and the loop stops at the first league whose
            // Simulate returns false.
            bool userClasified = true;
            foreach (League league in Groups)
            {
                Debug.Log("Simulating league in tournament...");
                userClasified = league.Simulate(playerMatch);
                league.PrintClasification();

                if (!userClasified)
                {
                    break;
                }
            }
            // The first group's stage is read as the stage of every group. After the third
            // matchday, the knockout round is built.
            if (Groups[0].CurrentStage >= 3)
            {
                CreateGroupsFromLeagues();
            }
        }

        Debug.Log("CurrentPhase after simulate: " + CurrentPhase);
    }

    /// <summary>
    /// Returns true until the first group reaches CurrentStage 3. At that point it checks whether
    /// the player's team finished first or second in its group, passing the group's index to
    /// GetClasificationOfGroup.
    /// </summary>
    public bool PlayerTeamStillContinueInTournamentAfterGroupPhase()
    {
        bool value = true;

        Debug.Log("------> CurrentRoundInLeague: " + Groups[0].CurrentStage);
        if (Groups[0].CurrentStage == 3)
        {
            int count = 0;
            foreach (League league in Groups)
            {
                if (league.Teams.Contains(PlayerTeam))
                {
                    List<Team> teams = league.GetClasificationOfGroup(count);
                    int pos = teams.IndexOf(PlayerTeam);

                    Debug.Log("------> Position: " + pos);

                    if(pos == 0 || pos == 1)
                    {
                        value = true;
                    }
                    else
                    {
                        value = false;
                    }
                }
                count++;
            }
        }
        Debug.Log("------> Result: " + value);

        return value;
    }

    /// <summary>
    /// Returns true only when the match includes the player's team and Winner, a team ID, names
    /// another team; a match without the player's team counts as not lost.
    /// </summary>
    private bool UserHasLost(Match match)
    {
        Debug.Log("----------");
        Debug.Log("Match Local: " + match.Local.ID + ": " + match.ScoreLocal);
        Debug.Log("Match Visitor: " + match.Visitor.ID + ": " + match.ScoreVisitor);

        if (match.ContainsTeam(PlayerTeam))
        {
            Debug.Log("Match contains PlayerTeam - Winner: " + match.Winner);
            if (match.Winner != PlayerTeam.ID)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Calls Simulate with no player match until the phase is Ended, one group matchday or knockout
    /// round per call. A tournament that has already ended returns at once.
    /// </summary>
    public void EndTournament()
    {
        while(CurrentPhase != Phase.Ended)
        {
            Debug.Log("Simulating Tournament until the end in Phase: " + CurrentPhase);
            Simulate();
        }


        Debug.Log("Tournament simulated until reach " + CurrentPhase + " Phase.");

    }
    /// <summary>
    /// Finds the player's next match and, if needed, swaps its teams and scores so that the
    /// player's team is Local. During the group stage it asks each league in turn, and once the
    /// groups are finished it builds the knockout round and searches again. In a knockout round it
    /// returns null when no current match contains the player's team.
    /// </summary>
    public Match GetNextMatchForUser()
    {
        Match match = null;
        if (CurrentPhase == Phase.GroupStage)
        {
            Debug.Log("Groups: " + Groups.Count);
            foreach (League league in Groups)
            {
                match = league.GetNextMatchForUser();
                if (match != null)
                {
                    break;
                }
            }

            if (match == null)
            {
                if(Groups[0].CurrentStage >= 3  && CurrentPhase != Phase.Ended)
                {
                    // CreateGroupsFromLeagues moves CurrentPhase off GroupStage, so the recursive
                    // call takes the knockout branch instead of repeating this one.
                    this.CreateGroupsFromLeagues();
                    return this.GetNextMatchForUser();
                }else if (CurrentPhase == Phase.Ended)
                {
                    this.EndTournament();
                }
            }

            Debug.Log(".... " + match);
            // The scores are swapped along with the teams, so each score stays with its own team.
            if (match.Visitor.ID.Equals(PlayerTeam.ID))
            {
                Debug.Log("Local and visitor teams swapped! Applying fix...");

                Team tempTeam = match.Visitor;
                Team tempTeam2 = match.Local;

                match.Visitor = tempTeam2;
                match.Local = tempTeam;

                int tempScore = match.ScoreLocal;
                match.ScoreLocal = match.ScoreVisitor;
                match.ScoreVisitor = tempScore;

                if (match.Local.ID.Equals(PlayerTeam.ID))
                {
                    Debug.Log("Fix applied successfully...");
                }
            }
            return match;
        }

        foreach (Match match2 in CurrentMatchesInRound)
        {
            if (match2.ContainsTeam(PlayerTeam))
            {
                match = match2;
                break;
            }
        }

        Debug.Log("Result: " + match);


        // The same swap for knockout matches. The match is an element of CurrentMatchesInRound, so
        // the stored round changes too.
        if (match != null && match.Visitor.ID.Equals(PlayerTeam.ID))
        {
            Debug.Log("Local and visitor teams swapped! Applying fix...");

            Team tempTeam = match.Visitor;
            Team tempTeam2 = match.Local;


            match.Visitor = tempTeam2;
            match.Local = tempTeam;

            int tempScore = match.ScoreLocal;
            match.ScoreLocal = match.ScoreVisitor;
            match.ScoreVisitor = tempScore;

            if (match.Local.ID.Equals(PlayerTeam.ID))
            {
                Debug.Log("Fix applied successfully...");
            }
        }
        return match;
    }
    /// <summary>
    /// The final's single match is stored in Historic under Phase.Final once Simulate plays it;
    /// before that, the lookup throws KeyNotFoundException.
    /// </summary>
    public Team GetWinner()
    {
        List<Match> matches = Historic[(int)Phase.Final];
        return CompetitionManager.Instance.GetTeamWithID(matches[0].Winner);
    }

    /// <summary>
    /// Light has no groups and is checked against the quarter-final, where the player's team always
    /// starts, so for Light this is true once that round has been stored.
    /// </summary>
    public bool TheUserGotThroughTheGroupStage()
    {
        // Reads the first knockout round from Historic, which throws if that round was never stored.
        List<Match> matches = Historic[(int)(Type == TournamentType.Complete ? Phase.RoundOf16 : Phase.QuarterFinal)];

        // Teams are matched by Name rather than ID, as either Local or Visitor.
        for (int i = 0; i < matches.Count; i++)
        {
            if (matches[i].Local.Name == PlayerTeam.Name || matches[i].Visitor.Name == PlayerTeam.Name)
            {
                Debug.Log("THE USER GOT THROUGH THE GROUPS STAGE.");
                return true;
            }
        }


        return false;
    }
    /// <summary>
    /// Builds a dictionary of strings, several of them JSON texts of their own, and stores it as
    /// JSON. A null filename writes the main save and one file per group. "backup" writes both
    /// under backup names, and any other name writes only the main data under that name, with no
    /// group files.
    /// </summary>
    public void Save(string filename = null)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();

        Debug.Log("Saving Tournament of " + Teams.Count + " teams in Phase: " + CurrentPhase);

        // Enums are stored as their integer text, which Load reads back with int.Parse.
        data.Add("Type", ((int)Type).ToString());

        GetTeamsToSerialize();
        data.Add("Teams", JsonWriter.Serialize(TeamsDictionaryToSerialize));

        data.Add("CurrentPhase", ((int)CurrentPhase).ToString());

        GetMatchesInRoundToSerialize();
        data.Add("CurrentMatchesInRound", JsonWriter.Serialize(CurrentMatchesInRoundDictionaryToSerialize));

        int groupsCount = 0;
        if (Groups != null)
        {
            groupsCount = Groups.Count;
        }

        data.Add("Groups", groupsCount.ToString());

        GetHistoricToSerialize();
        data.Add("Historic", JsonWriter.Serialize(HistoricDictionaryToSerialize));

        // JsonWriter turns the ID into a quoted JSON string, which is why Load strips the quote
        // characters before looking the team up.
        data.Add("PlayerTeam", JsonWriter.Serialize(PlayerTeam.ID));
        // The stored number comes from the Blackboard rather than PlayerNumber; Load writes it
        // into both.
        data.Add("PlayerNumber", JsonWriter.Serialize(Singleton<Blackboard>.Instance.userPlayerSelectedID));

        string saveName = "tournament_savename";

        if (filename == null)
        {
            // Group files are named by index, so Load rebuilds the groups in the same order.
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].Save("TournamentGroup_" + i);
            }
        }
        else if (filename == "backup")
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].Save("TournamentGroup_" + i + "_backup");
            }
            saveName = "tournament_savename_backup";
        }
        else
        {
            saveName = filename;
        }

        DataUtils.Store(JsonWriter.Serialize(data), saveName);
    }

    public void SaveWonTournaments()
    {
        string json = JsonMapper.ToJson(MenuManager.Instance.tournamentList);

        FileUtils.Save(json, "Tournament", "json");
    }

    /// <summary>
    /// Returns false when no save exists, when it does not parse, or when Type or Teams is empty;
    /// in the Teams case, Type has already been overwritten. On success every field is rebuilt, and
    /// the player's team and number are also written to the Blackboard.
    /// </summary>
    public bool Load(string filename = null)
    {
        string saveName = "tournament_savename";

        if (filename != null)
        {
            if (filename == "backup")
            {
                saveName = "tournament_savename_backup";
            }
            else
            {
                saveName = filename;
            }
        }

        string data = DataUtils.Retrieve(saveName);

        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        IDictionary dict = (IDictionary)JsonReader.Deserialize(data);
		if (dict == null)
        {
            return false;
        }
		if (string.IsNullOrEmpty((string)(dict["Type"])))
        {
            return false;
        }
		Type = (TournamentType)(int.Parse((string)(dict["Type"])));

        string teamsData = (string)dict["Teams"];

        if (string.IsNullOrEmpty(teamsData))
        {
            return false;
        }

        TeamsDictionaryToSerialize = JsonReader.Deserialize<Dictionary<string, string>>(teamsData);
        GetTeamsFromSerialized();
        Debug.Log("Teams loaded: " + Teams.Count);

        CurrentPhase = (Phase)(int.Parse((string)(dict["CurrentPhase"])));

        string currentMatchesInRoundJsonString = (string)(dict["CurrentMatchesInRound"]);
        CurrentMatchesInRoundDictionaryToSerialize = JsonReader.Deserialize<Dictionary<string, Match>>(currentMatchesInRoundJsonString);
        GetMatchesInRoundFromSerialized();


        string historicJsonString = (string)(dict["Historic"]);
        HistoricDictionaryToSerialize = JsonReader.Deserialize<Dictionary<string, Dictionary<string, Match>>>(historicJsonString);
        GetHistoricFromSerialized();

        int groupsCount = int.Parse((string)dict["Groups"]);
        Groups = new List<League>();
        // Any non-null filename, not just "backup", reads the _backup group files.
        for (int i = 0; i < groupsCount; i++)
        {
            League league = new League();
            if (filename == null)
            {
                league.Load("TournamentGroup_" + i);
            }
            else
            {
                league.Load("TournamentGroup_" + i + "_backup");
            }
            Groups.Add(league);
        }

        string playerTeam = (string)dict["PlayerTeam"];
        // Save stored the ID as quoted JSON text, and the quotes are removed so that GetTeamWithID
        // receives the bare ID.
        if (playerTeam.Contains("\""))
        {
            playerTeam = playerTeam.Replace("\"", string.Empty);
        }
        
        PlayerTeam = CompetitionManager.Instance.GetTeamWithID(playerTeam);

        Singleton<Blackboard>.Instance.userPlayerSelectedTeam = PlayerTeam.ID;
        PlayerNumber = int.Parse((string)(dict["PlayerNumber"]));
        Singleton<Blackboard>.Instance.userPlayerSelectedID = PlayerNumber;

        Debug.Log("------->>> PlayerTeam string loaded: " + playerTeam);
        Debug.Log("------->>> PlayerTeam object loaded: " + PlayerTeam.ID);

        return true;
    }

    /// <summary>
    /// Restores the backup: the backup main save replaces the main save and the backup key is
    /// deleted, then each group's backup file is copied over its main file. Load then reads the
    /// restored main files. Nothing changes when no backup exists.
    /// </summary>
    public void LoadBackup()
    {
        string jsonBackup = DataUtils.Retrieve("tournament_savename_backup");
        if (string.IsNullOrEmpty(jsonBackup))
        {
            return;
        }
        DataUtils.Delete("tournament_savename");
        DataUtils.Delete("tournament_savename_backup");
        DataUtils.Store(jsonBackup, "tournament_savename");

        string json = string.Empty;

        if(Type != TournamentType.Light)
        {
            // Steps every in-memory group back one matchday, unless the first group is still at
            // stage 0.
            if(this.Groups[0].CurrentStage > 0)
            {
                for (int i = 0; i < Groups.Count; i++)
                {
                    this.Groups[i].CurrentStage--;
                }
            }

            // The group files are copied before Load runs, because Load with no filename reads the
            // main group names.
            for (int i = 0; i < Groups.Count; i++)
            {
                json = DataUtils.Retrieve("TournamentGroup_" + i + "_backup");
                DataUtils.Delete("TournamentGroup_" + i);
                DataUtils.Store(json, "TournamentGroup_" + i);
            }
        }

        this.Load();
    }

    /// <summary>
    /// Deletes the main and backup saves and both files of each group. The number of groups comes
    /// from the in-memory Groups.
    /// </summary>
    public void DeleteEndedTournamentFiles()
    {
        if (DataUtils.Retrieve("tournament_savename") != null)
        {
            DataUtils.Delete("tournament_savename");
        }
        if (DataUtils.Retrieve("tournament_savename_backup") != null)
        {
            DataUtils.Delete("tournament_savename_backup");
        }

        for (int i = 0; i < Groups.Count; i++)
        {
            if (DataUtils.Retrieve("TournamentGroup_" + i) != null)
            {
                DataUtils.Delete("TournamentGroup_" + i);
            }
            if (DataUtils.Retrieve("TournamentGroup_" + i + "_backup") != null)
            {
                DataUtils.Delete("TournamentGroup_" + i + "_backup");
            }
        }
    }
    /// <summary>
    /// Shuffles the teams and cuts them into consecutive blocks of four, one League per block.
    /// Teams.Count / 4 gives 4 groups for 16 teams and 8 for 32, and any remainder would be left
    /// out.
    /// </summary>
    void CreateGroups()
    {
        CurrentPhase = Phase.GroupStage;

        //Creating Groups in Tournaments
        int groupNumber = Teams.Count / 4;

        List<Team> teams = DataUtils.ShuffleList<Team>(Teams);

        // Candidates are picked from the whole shuffled field before it is cut into groups.
        SelectTheCandidatesFromTeams(teams);

        Groups = new List<League>(groupNumber);

        for (int i = 0; i < groupNumber; i++)
        {
            League temp = new League(TypeLeague.Tournament, teams.GetRange(i * 4, 4), PlayerTeam);

            Debug.Log("Previous league Created: ");
            CompetitionManager.Instance.Print(temp.Teams);
            Groups.Add(temp);
        }
    }

    /// <summary>
    /// Pairs teams from the front of the list, 0 against 1 and 2 against 3, removing them as it
    /// goes, so the caller's list ends empty and an odd last team is dropped. CurrentPhase is set
    /// to QuarterFinal here, and callers that can produce other round sizes correct it with
    /// GetCurrentPhase.
    /// </summary>
    void CreateRoundWithTeams(List<Team> teams)
    {
        CurrentPhase = Phase.QuarterFinal;

        int matchesNumber = teams.Count / 2;

        // Four matches means eight teams, so the candidates are picked again from the
        // quarter-finalists.
        if(matchesNumber == 4)
        {
            this.SelectTheCandidatesFromTeams(teams);
        }

        CurrentMatchesInRound = new List<Match>(matchesNumber);

        for (int i = 0; i < matchesNumber; i++)
        {
            Match match = new Match();
            match.Local = GetTeamFromList(ref teams);
            match.Visitor = GetTeamFromList(ref teams);

            CurrentMatchesInRound.Add(match);
        }

        Debug.Log("Matches in current round: " + CurrentMatchesInRound.Count);
        CompetitionManager.Instance.Print(CurrentMatchesInRound);
    }

    /// <summary>
    /// Picks two teams by Quality and stores their IDs under the two EncryptedPlayerPrefs keys; the
    /// list needs at least two entries. Only teams other than the player's are compared. Indexes 0
    /// and 1 seed candidate1 and candidate2 when they are not the player's team, and a later team
    /// replaces candidate1 when its Quality is higher. A later team replaces candidate2 when its
    /// Quality is higher and it is not the current candidate1.
    /// </summary>
    void SelectTheCandidatesFromTeams(List<Team> candidates)
    {
        Team candidate1 = candidates[0];
        Team candidate2 = candidates[1];

        for (int i = 0; i < candidates.Count; i++)
        {
            if (candidates[i].ID != PlayerTeam.ID)
            {
                candidate1 = candidates[i];

            }
            else if (candidates[i].ID != PlayerTeam.ID)
            {
                candidate2 = candidates[i];
            }
        }

        for (int i = 0; i < candidates.Count; i++)
        {
            if (candidates[i].ID != PlayerTeam.ID)
            {
                if (i == 0)
                {
                    candidate1 = candidates[0];
                }
                else if (i == 1)
                {
                    candidate2 = candidates[1];
                }
                else
                {
                    if (candidates[i].Quality > candidate1.Quality)
                    {
                        candidate1 = candidates[i];
                    }
                    if (candidates[i].Quality > candidate2.Quality && candidates[i].ID != candidate1.ID)
                    {
                        candidate2 = candidates[i];
                    }
                }
            }
        }

        EncryptedPlayerPrefs.SetString(Candidate1ForTournament, candidate1.ID);
        EncryptedPlayerPrefs.SetString(Candidate2ForTournament, candidate2.ID);
    }

    /// <summary>
    /// Removes and returns the first team; the list must not be empty.
    /// </summary>
    Team GetTeamFromList(ref List<Team> teams)
    {
        int index = 0;
        Team temp = teams[index];
        teams.RemoveAt(index);
        return temp;
    }
    /// <summary>
    /// Appends the first and second team of each group in group order, giving winner A, runner-up
    /// A, winner B, runner-up B and so on, which is the layout PairListWith expects.
    /// </summary>
    void SelectWinnersOfLeagues(ref List<Team> winners)
    {
        int index = 0;
        foreach (League league in Groups)
        {
            List<Team> clasificated = league.GetClasificationOfGroup(index);
            winners.AddRange(clasificated.GetRange(0, 2));

            index++;
            Debug.Log("Winners in 1: " + clasificated[0].ID);
            Debug.Log("Winners in 2: " + clasificated[1].ID);
        }
    }
    /// <summary>
    /// Maps the number of current matches to a phase. A count other than 8, 4, 2, 1 or 0 leaves
    /// CurrentPhase as it was. Every phase except Ended is reported to the analytics singleton as
    /// its integer value.
    /// </summary>
    void GetCurrentPhase()
    {
        if (CurrentMatchesInRound.Count == 8)
        {
            CurrentPhase = Phase.RoundOf16;
        }
        else if (CurrentMatchesInRound.Count == 4)
        {
            CurrentPhase = Phase.QuarterFinal;
        }
        else if (CurrentMatchesInRound.Count == 2)
        {
            CurrentPhase = Phase.SemiFinal;
        }
        else if (CurrentMatchesInRound.Count == 1)
        {
            CurrentPhase = Phase.Final;
        }
        else if (CurrentMatchesInRound.Count == 0)
        {
            CurrentPhase = Phase.Ended;
        }

        if(CurrentPhase != Phase.Ended)
        {
            Singleton<SingletonAnalyticsManager>.Instance.DesignRankingCup((int)CurrentPhase);
        }
    }
    /// <summary>
    /// Takes the first numTeams teams from CompetitionManager, loading them first if needed;
    /// GetRange throws when fewer teams exist.
    /// </summary>
    public void GetTeams(int numTeams)
    {
        if (CompetitionManager.Instance.Teams == null)
        {
            CompetitionManager.Instance.LoadTeams();
        }

        Teams = CompetitionManager.Instance.Teams.GetRange(0, numTeams);

        Debug.Log("--Teams: " + Teams.Count);
    }

    /// <summary>
    /// Reorders each block of four as first, fourth, second, third; the loop steps i by 4, through
    /// i += 3 and then i++. From A1, A2, B1, B2 it yields A1, B2, A2, B1, so CreateRoundWithTeams
    /// pairs A1 with B2 and A2 with B1. The count must be a multiple of four, or input[j + 3] goes
    /// out of range.
    /// </summary>
    static List<T> PairListWith<T>(List<T> input)
    {
        List<T> pairList = new List<T>(input.Count);

        Debug.Log("Pair: " + input.Count);
        for (int i = 0; i < input.Count; i += 3, i++)
        {
            int j = i;

            pairList.Add(input[j]);
            pairList.Add(input[j + 3]);
            pairList.Add(input[j + 1]);
            pairList.Add(input[j + 2]);
        }

        return pairList;
    }

    /// <summary>
    /// Teams are saved as IDs only, keyed by index, and Load looks each ID up again in
    /// CompetitionManager.
    /// </summary>
    void GetTeamsToSerialize()
    {
        TeamsDictionaryToSerialize = new Dictionary<string, string>();
        for (int i = 0; i < Teams.Count; i++)
        {
            TeamsDictionaryToSerialize.Add(i.ToString(), Teams[i].ID);
        }
    }

    void GetTeamsFromSerialized()
    {
        Teams = new List<Team>();
        foreach (KeyValuePair<string,string> item in TeamsDictionaryToSerialize)
        {
            Teams.Add(CompetitionManager.Instance.GetTeamWithID(item.Value));
        }
    }


    void GetMatchesInRoundToSerialize()
    {
        CurrentMatchesInRoundDictionaryToSerialize = new Dictionary<string, Match>();

        Debug.Log("Serializating Matches in round: " + CurrentMatchesInRound.Count); 

        for (int i = 0; i < CurrentMatchesInRound.Count; i++)
        {
            Match match = CurrentMatchesInRound[i];
            CurrentMatchesInRoundDictionaryToSerialize.Add(i.ToString(), match);
        }
    }

    /// <summary>
    /// Reads keys "0" through Count - 1 in order, so the keys must be contiguous from zero, as
    /// GetMatchesInRoundToSerialize writes them.
    /// </summary>
    void GetMatchesInRoundFromSerialized()
    {
        CurrentMatchesInRound = new List<Match>();

        for (int i = 0; i < CurrentMatchesInRoundDictionaryToSerialize.Count; i++)
        {
            CurrentMatchesInRound.Add(CurrentMatchesInRoundDictionaryToSerialize[i.ToString()]);
        }
    }
    /// <summary>
    /// Loops over the six Phase values. Each stored round becomes a dictionary keyed by match
    /// index, and phases not yet in Historic are left out.
    /// </summary>
    void GetHistoricToSerialize()
    {
        HistoricDictionaryToSerialize = new Dictionary<string, Dictionary<string, Match>>();

        for(int i = 0; i < 6; i++)
        {
            Debug.Log("Serializating Historic... " + i);
            if (Historic.ContainsKey(i))
            {
                List<Match> Round = Historic[i];

                Dictionary<string, Match> stageDictionary = new Dictionary<string, Match>();

                for (int j = 0; j < Round.Count; j++)
                {
                    Match match = Round[j];
                    stageDictionary.Add(j.ToString(), match);
                }

                HistoricDictionaryToSerialize.Add(i.ToString(), stageDictionary);
            }
        }
    }

    /// <summary>
    /// Rebuilds Historic only for the phase keys that exist, reading each round's matches by index
    /// from "0" upward. Absent phases stay absent, so GetRound still returns null for them.
    /// </summary>
    void GetHistoricFromSerialized()
    {
        Historic = new Dictionary<int, List<Match>>();

        for (int i = 0; i < 6; i++)
        {
            List<Match> Round = new List<Match>();

            if (!HistoricDictionaryToSerialize.ContainsKey(i.ToString()))
            {
                continue;
            }
            Dictionary<string, Match> stageDictionary = HistoricDictionaryToSerialize[i.ToString()];

            for (int j = 0; j < stageDictionary.Count; j++)
            {
                Round.Add(stageDictionary[j.ToString()]);
            }

            Historic.Add(int.Parse(i.ToString()), Round);
        }
    }
}
