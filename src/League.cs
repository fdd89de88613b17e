/*
 * Builds and runs a round-robin competition. The constructors gather teams and call CreateLeague,
 * which drives RoundRobin, NextRound and GetCurrentRoundPreprocessed to produce one list of
 * matches per stage; for the League type it also appends a second leg with home and away swapped.
 * Simulate then plays CurrentStage, one stage per call, feeding each result into
 * UpdateClasification (points by team name) and GetExtraDataFromMatch (goal and result counters by
 * team ID) before advancing. GetNextMatchForUser supplies the player's match for the current
 * stage, and AddTheUserMatchToTheHistoric writes the player's real score back after the stage has
 * advanced. Save and Load turn teams, stages, stage index, points, player data and counters into
 * nested JSON strings and back, and the GetClasification methods rank teams with goal-based
 * tie-breaks.
 */
using JsonFx.Json;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Liga V1: Puede ser por puntos o por eliminatorias (Torneo)
/// v1: Liga estatica de tipo round robin
/// </summary>
public class League
{
    /// <summary>
    /// League produces two legs, with local and visitor swapped in the second; any other value
    /// keeps one leg. Tournament also makes Simulate call Match.Simulate with false instead of
    /// true.
    /// </summary>
    public TypeLeague Type;

    /// <summary>
    /// Number of the round the generator currently holds. It starts at 1 for the initial
    /// arrangement and is raised by NextRound until NextRoundExists turns false; CreateLeague does
    /// not reset it.
    /// </summary>
    public int RoundCounter = 1;

    /// <summary>
    /// EncryptedPlayerPrefs keys under which SelectTheCandidates stores candidate team IDs in
    /// League mode; Simulate deletes both keys once the league has ended.
    /// </summary>
    public const string Candidate1ForLeague = "Candidate1ForLeague";

    public const string Candidate2ForLeague = "Candidate2ForLeague";

    #region Serializacion

    /// <summary>
    /// Scratch form of Stages for JSON: the stage index as a string, then the match index as a
    /// string, mapped to the Match. GetStagesToSerialize fills it and GetStagesFromSerialized reads
    /// it back.
    /// </summary>
    private Dictionary<string, Dictionary<string, Match>> StagesToSerialize;

    /// <summary>
    /// Scratch reference to a five-counter dictionary (Against, Favor, Won, Draw, Lost). Each time
    /// GetExtraDataFromMatch or CreateLeague builds one, it is assigned here, so afterwards it
    /// points at the last one built.
    /// </summary>
    public Dictionary<string, int> teamExtraData; //Team name + data

    /// <summary>
    /// Points per team Name. CreateLeague fills it with zero for every team, UpdateClasification
    /// raises the values, and it is read through Clasification, which reorders it first.
    /// </summary>
    private Dictionary<string, int> clasification; //Team name + points

    /// <summary>
    /// Team list position, as a string, mapped to team ID; this is the form in which Teams is saved
    /// and restored.
    /// </summary>
    private Dictionary<string, string> TeamsDictionaryToSerialize;

    #endregion Serializacion

    /// <summary>
    /// Slot values are 1-based positions in Teams. Index 0 never moves; the other indexes rotate
    /// one place per round.
    /// </summary>
    private int[] A_Side; //Array de equipos que rota

    /// <summary>
    /// Holds the opponents. It is built as A_Side reversed and rotate_B_Side keeps it that way, so
    /// slot x and slot Length-1-x always carry the same pairing with sides swapped.
    /// </summary>
    private int[] B_Side; //Array fijo de equipos

    /// <summary>
    /// Square matrix indexed by slot number minus one. LogRound adds to both [a,b] and [b,a] for
    /// every slot, and each pairing fills two mirrored slots, so one meeting adds 2 to each of its
    /// two cells.
    /// </summary>
    public int[,] PlayingCounter; //Contador de Veces que han jugado dos equipos

    /// <summary>
    /// Set by RoundRobin when an odd count is rounded up to even; the extra slot number is
    /// Teams.Count + 1, which GetCurrentRoundPreprocessed drops.
    /// </summary>
    public bool DummyTeam; //Si la lista de equipos es impar

    /// <summary>
    /// Leaves an empty league for Load to fill. teamDataInTheCurrentLeague stays null and the
    /// round-robin arrays are not built, so GetExtraDataFromMatch needs a successful Load first.
    /// </summary>
    public League() //Carga JSON
    {
        CurrentStage = 0;
        Teams = new List<Team>();
        Stages = new List<List<Match>>();
        OpponentsForTeams = new Dictionary<Team, List<Team>>();
        clasification = new Dictionary<string, int>();
    }

    /// <summary>
    /// Asks CompetitionManager for numTeams league teams, which may include playerTeam, takes the
    /// player number from Blackboard and builds the schedule. CreateLeague reads PlayerTeam.ID
    /// while picking candidates, so playerTeam must not be null.
    /// </summary>
    public League(TypeLeague type, int numTeams, Team playerTeam = null)
    {
        Teams = CompetitionManager.Instance.GetTeams(numTeams, "league", playerTeam);
        this.Type = type;
        this.PlayerTeam = playerTeam;
        PlayerNumber = Blackboard.Instance.userPlayerSelectedID;
        CreateLeague(numTeams);
    }

    //Torneo Test
    public League(TypeLeague type, List<Team> teams, Team playerTeam = null)
    {
        // Copies the list, so adding to or removing from the caller's list later does not change
        // Teams. PlayerNumber is left at 0 in this constructor.
        Teams = new List<Team>(teams);
        int numTeams = teams.Count;
        this.Type = type;
        this.PlayerTeam = playerTeam;
        CreateLeague(numTeams);
    }

    #region Properties

    public Team PlayerTeam { get; set; }

    public int PlayerNumber { get; set; }

    /// <summary>
    /// Index into Stages of the next stage to play; it equals Stages.Count once every stage has
    /// been simulated.
    /// </summary>
    public int CurrentStage { get; set; }

    /// <summary>
    /// One list of matches per stage. Match is a reference type, so edits made through
    /// GetNextMatchForUser or Simulate change the stored schedule.
    /// </summary>
    public List<List<Match>> Stages { get; set; }

    /// <summary>
    /// Every generated round, with both mirrored halves, before CreateLeague splits them into legs.
    /// </summary>
    private List<List<Match>> PreprocessedStages { get; set; }

    /// <summary>
    /// Opponents already faced by each team, consulted by GetOpponentFor; only the parameterless
    /// constructor creates it.
    /// </summary>
    public Dictionary<Team, List<Team>> OpponentsForTeams { get; set; }

    /// <summary>
    /// Team ID mapped to the counters Against, Favor, Won, Draw and Lost. These are keyed by ID,
    /// while clasification is keyed by Name.
    /// </summary>
    public Dictionary<string, Dictionary<string, int>> teamDataInTheCurrentLeague { get; set; }

    /// <summary>
    /// Every read first clears and re-adds the entries through SortClasification, so even reading
    /// mutates the dictionary. The setter stores the given dictionary without sorting.
    /// </summary>
    public Dictionary<string, int> Clasification
    {
        get
        {
            SortClasification();
            return clasification;
        }
        set
        {
            clasification = value;
        }
    }

    public List<Team> Teams { get; set; }

    #endregion Properties

    #region Propiedades de la RoundRobin

    /// <summary>
    /// With n slots (teams rounded up to even) the generator yields n - 1 rounds, as RoundCounter
    /// runs from 1 to n - 1; for example, 6 slots give rounds 1 to 5. RoundRobin must have built
    /// B_Side first.
    /// </summary>
    public bool NextRoundExists
    {
        get
        {
            return RoundCounter < B_Side.Length - 1;
        }
    }

    #endregion Propiedades de la RoundRobin

    #region Round Robin Algorithm

    /// <summary>
    /// Resets the generator for a team count: it rounds odd counts up, fills both sides and zeroes
    /// the counters. The first round is then already in place, so callers read it before calling
    /// NextRound.
    /// </summary>
    public void RoundRobin(int NumberOfTeams) //asigna el numero de equipos y comienza la generacion
    {
        // An array must have an even number of elements
        // However, since opponents must switch sides after each round
        // Adding 1 to an odd number also works as a schedule is generated
        // one round at a time
        // Therefore: set a flag for a dummy team if the array is odd
        // When scheduling, do not include games against the dummy team
        if (NumberOfTeams % 2 != 0)
        {
            NumberOfTeams = NumberOfTeams + 1;
            DummyTeam = true;
        }

        // Declare the two sides of the array that will count from 1 to Max Teams,
        // with each member paired against the member in the same position on
        // the opposite side.
        // Declare the counter array to allow us to end when each team has played
        // each other team the correct number of times
        A_Side = new int[NumberOfTeams];
        B_Side = new int[NumberOfTeams];
        PlayingCounter = new int[NumberOfTeams, NumberOfTeams];

        // Assign initial values to the two arrays
        // Also, reset all counters to zero
        for (int x = 0; x < NumberOfTeams; x++)
        {
            // Slot x gets x+1 on A_Side and n-x on B_Side, so with 4 slots the pairs are
            // (1,4),(2,3),(3,2),(4,1), and the second half repeats the first with sides swapped.
            A_Side[x] = x + 1;
            B_Side[NumberOfTeams - x - 1] = x + 1;
            for (int y = 0; y < NumberOfTeams; y++)
            {
                PlayingCounter[x, y] = 0;
            }
        }
    }

    /// <summary>
    /// Rotates A_Side one place to the right while keeping index 0 fixed. The recursion walks to
    /// the last index first, each index copies its left neighbour on the way back, and the saved
    /// last element lands at index 1; for [1,2,3,4] the result is [1,4,2,3]. NextRound only calls
    /// it with four or more slots.
    /// </summary>
    private void rotate_A_Side(int AtPos)
    {
        if (AtPos == 1)
        {
            int KeepIt;
            KeepIt = A_Side[A_Side.Length - 1];
            rotate_A_Side(AtPos + 1);
            // Runs after the recursion because rotate_A_Side(2) still has to copy the old
            // A_Side[1] into index 2.
            A_Side[1] = KeepIt;
        }
        else
        {
            // Recursing before copying makes the copies run from the right end leftwards, so no
            // value is overwritten before it has moved.
            if (AtPos < A_Side.Length - 1)
            {
                rotate_A_Side(AtPos + 1);
            }
            A_Side[AtPos] = A_Side[AtPos - 1];
        }
    }

    /// <summary>
    /// Rebuilds B_Side after A_Side has rotated. The first half shifts left by one, taking in the
    /// middle value, and the second half becomes the new A_Side's first half in reverse. With 4
    /// slots, A_Side [1,4,2,3] and B_Side [4,3,2,1], the first loop gives [3,2,2,1] and the second
    /// gives [3,2,4,1], pairing 1-3 and 4-2.
    /// </summary>
    public void rotate_B_Side()
    {
        int y = 0;
        for (; y < B_Side.Length / 2; y++)
        {
            B_Side[y] = B_Side[y + 1];
        }
        y = B_Side.Length / 2;
        for (; y < B_Side.Length; y++)
        {
            B_Side[y] = A_Side[B_Side.Length / 2 - (y - B_Side.Length / 2 + 1)];
        }
    }

    /// <summary>
    /// A_Side must rotate before B_Side because rotate_B_Side copies from the rotated A_Side; the
    /// new pairings are then counted. Once n - 1 rounds exist it returns false and changes nothing.
    /// </summary>
    public bool NextRound()
    {
        if (NextRoundExists)
        {
            RoundCounter++;
            rotate_A_Side(1);
            rotate_B_Side();
            LogRound();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts every slot in both directions. Each pairing fills two mirrored slots, so one meeting
    /// of teams 1 and 3 adds 2 to [0,2] and 2 to [2,0]; the dummy slot number is counted too.
    /// </summary>
    public void LogRound()
    {
        for (int x = 0; x < A_Side.Length; x++)
        {
            PlayingCounter[A_Side[x] - 1, B_Side[x] - 1]++;
            PlayingCounter[B_Side[x] - 1, A_Side[x] - 1]++;
        }
    }

    /// <summary>
    /// Debug text of PlayingCounter, one row per slot, with each cell padded to three digits, such
    /// as " 002".
    /// </summary>
    public string GetCounters()
    {
        string sResult = string.Empty;
        for (int x = 0; x < A_Side.Length; x++)
        {
            for (int y = 0; y < A_Side.Length; y++)
            {
                sResult += String.Format(" {0:D3}", PlayingCounter[x, y]);
            }
            sResult += Environment.NewLine;
        }
        return (sResult);
    }

    /// <summary>
    /// Builds one Match per slot, including both mirrored copies, and skips the dummy team's
    /// slots; CreateLeague keeps only the halves it needs. PreprocessedStages is only created by CreateLeague.
    /// </summary>
    public string GetCurrentRoundPreprocessed()
    {
        List<Match> matches = new List<Match>();

        string sResult = "Round #" + RoundCounter.ToString() + " ";
        for (int x = 0; x < B_Side.Length; x++)
        {
            // A number above Teams.Count can only be the dummy slot. The dummy sits at mirrored
            // positions, so dropping it removes one slot from each half and the list stays
            // symmetric for CreateLeague's halving. With 3 teams, round 1 slots
            // (1,4),(2,3),(3,2),(4,1) leave [(2,3),(3,2)].
            if (A_Side[x] > Teams.Count || B_Side[x] > Teams.Count)
            {
                continue;
            }
            sResult += (string.Format("Team {0} - Team {1};", A_Side[x], B_Side[x]));
            Match match = new Match();
            // Slot numbers are 1-based positions in Teams, hence the minus one.
            match.Local = Teams[A_Side[x] - 1];
            match.Visitor = Teams[B_Side[x] - 1];
            matches.Add(match);
        }
        PreprocessedStages.Add(matches);
        return (sResult);
    }

    #endregion Round Robin Algorithm

    #region Funciones de allero

    /// <summary>
    /// Simulates the current stage of the league
    /// </summary>
    /// <returns>Returns false if the league has already ended</returns>
    public bool Simulate(Match playerMatch = null)
    {
        // Every call after the last stage takes this branch and returns false; in League mode it
        // also clears the stored candidate keys.
        if (CurrentStage >= Stages.Count)
        {
            Debug.Log("League Ended");
            if (Blackboard.Instance.gameMode == Blackboard.GameMode.League)
            {
                if (EncryptedPlayerPrefs.GetString(Candidate1ForLeague) != null)
                {
                    EncryptedPlayerPrefs.DeleteKey(Candidate1ForLeague);
                }

                if (EncryptedPlayerPrefs.GetString(Candidate2ForLeague) != null)
                {
                    EncryptedPlayerPrefs.DeleteKey(Candidate2ForLeague);
                }
            }
            return false;
        }
        else
        {
            Debug.Log("Simulating league in stage " + CurrentStage);
            for (int A = 0; A < Stages[CurrentStage].Count; A++)
            {
                Match match = Stages[CurrentStage][A];

                // Only when playerMatch is given does the player's match take its result from it;
                // otherwise every match, the player's included, is simulated.
                if (playerMatch != null && match.ContainsTeam(PlayerTeam)) //Don't simulate the player match
                {
                    match = playerMatch;
                    // The stored match at this position receives playerMatch's scores. Because
                    // match was reassigned above, UpdateClasification below reads playerMatch
                    // itself.
                    Stages[CurrentStage][A].ScoreLocal = playerMatch.ScoreLocal;
                    Stages[CurrentStage][A].ScoreVisitor = playerMatch.ScoreVisitor;

                    // Playing a real player match ends any whole-league simulation run.
                    if (CompetitionManager.Instance.SimulatingTheWholeLeague || CompetitionManager.Instance.CurrentTournament != null)
                    {
                        CompetitionManager.Instance.SimulatingTheWholeLeague = false;
                    }

                    GetExtraDataFromMatch(playerMatch);
                }
                else
                {
                    if (Type == TypeLeague.Tournament)
                    {
                        match.Simulate(false);
                    }
                    else
                    {
                        match.Simulate(true);
                    }
                    GetExtraDataFromMatch(match);
                }
                // Every match of the stage adds to the points table before the stage index
                // advances.
                UpdateClasification(match);
            }
            Debug.Log("Simulated league in stage " + CurrentStage);
            // AddTheUserMatchToTheHistoric relies on this increment when it looks one stage back.
            CurrentStage++;
            return true;
        }
    }

    /// <summary>
    /// Writes the real score of the player's last match into the schedule and counters. It must run
    /// after Simulate has advanced CurrentStage: in League or Tournament mode it looks at
    /// CurrentStage - 1, and in other modes at CurrentStage.
    /// </summary>
    public void AddTheUserMatchToTheHistoric()
    {
        Debug.Log("Adding player match to the historic...");
        int stage = CurrentStage;
        if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament)
        {
            stage--;
        }
        if (Blackboard.Instance.gameMode == Blackboard.GameMode.League)
        {
            stage--;
        }
        for (int a = 0; a < Stages[stage].Count; a++)
        {
            Match match = Stages[stage][a];
            // The match is found by containing both the player's team and the CPU team chosen in
            // Blackboard. userScore goes to ScoreLocal, which is the player's side because
            // GetNextMatchForUser moved the player to local.
            if (match.ContainsTeam(PlayerTeam) && match.ContainsTeam(CompetitionManager.Instance.GetTeamWithID(Blackboard.Instance.cpuPlayerSelectedTeam)))
            {
                match.ScoreLocal = (int)GameManager.Instance.userScore;
                match.ScoreVisitor = (int)GameManager.Instance.cpuScore;
                GetExtraDataFromMatch(match);
                break;
            }
        }
    }

    /// <summary>
    /// Adds one match to the per-team counters, creating zeroed counters the first time a team ID
    /// appears. A 2-1 result gives the local side Won+1, Favor+2, Against+1 and the visitor Lost+1,
    /// Favor+1, Against+2; a draw raises Draw for both. teamDataInTheCurrentLeague must exist,
    /// which CreateLeague and Load ensure.
    /// </summary>
    public void GetExtraDataFromMatch(Match match)
    {
        if (!teamDataInTheCurrentLeague.ContainsKey(match.Local.ID)) //Local not in the dictionary
        {
            // Each team gets its own new dictionary; teamExtraData only holds it until it is
            // added.
            teamExtraData = new Dictionary<string, int>(5);
            teamExtraData.Add("Against", 0);
            teamExtraData.Add("Favor", 0);
            teamExtraData.Add("Won", 0);
            teamExtraData.Add("Draw", 0);
            teamExtraData.Add("Lost", 0);
            teamDataInTheCurrentLeague.Add(match.Local.ID, teamExtraData);
        }
        if (!teamDataInTheCurrentLeague.ContainsKey(match.Visitor.ID))
        {
            teamExtraData = new Dictionary<string, int>(5);
            teamExtraData.Add("Against", 0);
            teamExtraData.Add("Favor", 0);
            teamExtraData.Add("Won", 0);
            teamExtraData.Add("Draw", 0);
            teamExtraData.Add("Lost", 0);
            teamDataInTheCurrentLeague.Add(match.Visitor.ID, teamExtraData);
        }

        //Update data
        if (match.ScoreLocal > match.ScoreVisitor)
        {
            teamDataInTheCurrentLeague[match.Local.ID]["Won"]++;
            teamDataInTheCurrentLeague[match.Visitor.ID]["Lost"]++;
        }
        else if (match.ScoreLocal < match.ScoreVisitor)
        {
            teamDataInTheCurrentLeague[match.Visitor.ID]["Won"]++;
            teamDataInTheCurrentLeague[match.Local.ID]["Lost"]++;
        }
        else
        {
            teamDataInTheCurrentLeague[match.Visitor.ID]["Draw"]++;
            teamDataInTheCurrentLeague[match.Local.ID]["Draw"]++;
        }

        teamDataInTheCurrentLeague[match.Local.ID]["Favor"] += match.ScoreLocal;
        teamDataInTheCurrentLeague[match.Local.ID]["Against"] += match.ScoreVisitor;
        teamDataInTheCurrentLeague[match.Visitor.ID]["Favor"] += match.ScoreVisitor;
        teamDataInTheCurrentLeague[match.Visitor.ID]["Against"] += match.ScoreLocal;
    }

    /// <summary>
    /// Returns the first match of the current stage that contains PlayerTeam. It returns null when
    /// the league is over or the player has no match this stage, which happens when the dummy slot
    /// gives the player a bye.
    /// </summary>
    public Match GetNextMatchForUser()
    {
        Debug.Log("Current stage: " + CurrentStage);
        Debug.Log("Total stages: " + Stages.Count);
        if (CurrentStage >= Stages.Count)
        {
            return null;
        }
        else
        {
            var stage = Stages[CurrentStage];
            Match playerMatch = null;

            for (int A = 0; A < stage.Count; A++)
            {
                if (stage[A].ContainsTeam(PlayerTeam))
                {
                    playerMatch = stage[A];
                    break;
                }
            }

            if (playerMatch != null)
            {
                // If the player is the visitor, the stored match object itself is flipped, teams
                // and scores together, so the player is local from here on and the schedule keeps
                // the flip. For example, Rival 1 - Player 2 becomes Player 2 - Rival 1.
                if (playerMatch.Visitor.ID.Equals(PlayerTeam.ID))
                {
                    Debug.Log("Local and visitor teams swapped! Applying fix...");
                    //Change visitor with local
                    var visitorTeam = playerMatch.Visitor;
                    var localTeam = playerMatch.Local;
                    playerMatch.Visitor = localTeam;
                    playerMatch.Local = visitorTeam;

                    //Change score
                    var aux2 = playerMatch.ScoreLocal;
                    playerMatch.ScoreLocal = playerMatch.ScoreVisitor;
                    playerMatch.ScoreVisitor = aux2;

                    if (playerMatch.Local.ID.Equals(PlayerTeam.ID))
                    {
                        Debug.Log("Fix applied successfully...");
                    }
                }
            }
            return playerMatch;
        }
    }

    public List<Match> GetStage(int stage)
    {
        return Stages[stage];
    }

    /// <summary>
    /// Saves the league as a JSON object whose values are themselves JSON strings (CurrentStage is
    /// a plain number string), so Load deserializes each value a second time. A null or empty
    /// filename stores under league_savename, "backup" under league_savename_backup, and anything
    /// else under that exact name.
    /// </summary>
    public void Save(string filename = null)
    {
        Dictionary<string, string> dictionaryToSerialize = new Dictionary<string, string>();

        Debug.Log("Serializing Teams");
        GetTeamsToSerialize();
        dictionaryToSerialize.Add("Teams", JsonWriter.Serialize(TeamsDictionaryToSerialize));

        Debug.Log("Serializing Stages");
        GetStagesToSerialize();
        dictionaryToSerialize.Add("Stages", JsonWriter.Serialize(StagesToSerialize));

        Debug.Log("Serializing CurrentStage");
        dictionaryToSerialize.Add("CurrentStage", CurrentStage.ToString());

        Debug.Log("Serializing Clasification");
        // Reading Clasification reorders the table by descending points before it is written.
        var clasificationDictionary = Clasification as System.Collections.IDictionary;
        dictionaryToSerialize.Add("Clasification", JsonWriter.Serialize(clasificationDictionary));

        Debug.Log("Serializing PlayerTeam");
        // Serializing the ID string wraps it in JSON quotes, which Load strips again; PlayerTeam
        // must be set.
        dictionaryToSerialize.Add("PlayerTeam", JsonWriter.Serialize(PlayerTeam.ID));

        Debug.Log("Serializing PlayerNumber");
        // Takes the number from Blackboard, not from PlayerNumber.
        dictionaryToSerialize.Add("PlayerNumber", JsonWriter.Serialize(Blackboard.Instance.userPlayerSelectedID));

        Debug.Log("Serializing ExtraData");
        dictionaryToSerialize.Add("ExtraData", JsonWriter.Serialize(teamDataInTheCurrentLeague));

        string saveFilename = "league_savename";
        if (!string.IsNullOrEmpty(filename))
        {
            if (filename == "backup")
            {
                saveFilename = "league_savename_backup";
            }
            else
            {
                saveFilename = filename;
            }
        }

        DataUtils.Store(JsonWriter.Serialize(dictionaryToSerialize), saveFilename);
    }

    /// <summary>
    /// Keys are list positions as strings, so the team order is written out with the save.
    /// </summary>
    private void GetTeamsToSerialize()
    {
        TeamsDictionaryToSerialize = new Dictionary<string, string>();
        for (int A = 0; A < Teams.Count; A++)
        {
            TeamsDictionaryToSerialize.Add(A.ToString(), Teams[A].ID);
        }
    }

    /// <summary>
    /// Rebuilds Teams by looking each ID up in CompetitionManager, in the enumeration order of the
    /// deserialized dictionary.
    /// </summary>
    private void GetTeamsFromSerialized()
    {
        Teams = new List<Team>();
        foreach (var teamID in TeamsDictionaryToSerialize)
        {
            Teams.Add(CompetitionManager.Instance.GetTeamWithID(teamID.Value));
        }
    }

    /// <summary>
    /// Keys are stage and match positions as strings; the Match references themselves are put in
    /// the dictionary.
    /// </summary>
    private void GetStagesToSerialize()
    {
        StagesToSerialize = new Dictionary<string, Dictionary<string, Match>>();

        for (int A = 0; A < Stages.Count; A++) //Por cada stage
        {
            var matchesForStage = new Dictionary<string, Match>();
            List<Match> stage = Stages[A];

            for (int B = 0; B < stage.Count; B++)
            {
                Match match = stage[B];
                matchesForStage.Add(B.ToString(), match);
            }

            StagesToSerialize.Add(A.ToString(), matchesForStage);
        }
    }

    /// <summary>
    /// Rebuilds Stages in the enumeration order of the deserialized dictionaries; the string index
    /// keys are not parsed.
    /// </summary>
    private void GetStagesFromSerialized()
    {
        Stages = new List<List<Match>>();

        foreach (var stage in StagesToSerialize)
        {
            var matchesForStage = new List<Match>();

            foreach (var match in stage.Value)
            {
                matchesForStage.Add(match.Value);
            }

            Stages.Add(matchesForStage);
        }
    }

    /// <summary>
    /// Restores the backup as the main save and reloads it. The backup entry is deleted, so a
    /// second call finds nothing and returns without loading; nothing changes when no backup
    /// exists.
    /// </summary>
    public void LoadBackup()
    {
        var backup = DataUtils.Retrieve("league_savename_backup");
        if (string.IsNullOrEmpty(backup))
        {
            return;
        }

        DataUtils.Delete("league_savename");
        DataUtils.Delete("league_savename_backup");
        DataUtils.Store(backup, "league_savename");

        Load(null);
    }

    /// <summary>
    /// Deletes the main and backup saves, each only if Retrieve returns something for it.
    /// </summary>
    public void DeleteEndedLeagueFiles()
    {
        if (DataUtils.Retrieve("league_savename") != null)
        {
            DataUtils.Delete("league_savename");
        }
        if (DataUtils.Retrieve("league_savename_backup") != null)
        {
            DataUtils.Delete("league_savename_backup");
        }
    }

    /// <summary>
    /// Serializes MenuManager's leagueList with LitJson rather than JsonFx and passes it to
    /// FileUtils.Save with "League" and "json".
    /// </summary>
    public void SaveWonLeagues()
    {
        var jsonData = JsonMapper.ToJson(MenuManager.Instance.leagueList);

        FileUtils.Save(jsonData, "League", "json");
    }

    /// <summary>
    /// Restores a league written by Save. It returns false when nothing is stored under the name,
    /// the text does not deserialize to an object, or Teams is empty. Unlike Save, the name
    /// "backup" gets no mapping; LoadBackup is the path to the backup.
    /// </summary>
    public bool Load(string filename = null)
    {
        string loadFilename = "league_savename";
        if (!string.IsNullOrEmpty(filename))
        {
            loadFilename = filename;
        }

        var retrieve = DataUtils.Retrieve(loadFilename);
        Debug.Log(retrieve);

        if (string.IsNullOrEmpty(retrieve))
        {
            return false;
        }
        var rawData = (System.Collections.IDictionary)JsonReader.Deserialize(retrieve);

        if (rawData == null)
        {
            return false;
        }

        //Teams
        var serializedTeams = (string)rawData["Teams"];

        if (string.IsNullOrEmpty(serializedTeams))
        {
            return false;
        }

        TeamsDictionaryToSerialize = JsonReader.Deserialize<Dictionary<string, string>>(serializedTeams);
        GetTeamsFromSerialized();
        Debug.Log("Teams loaded: " + Teams.Count);

        //CurrentStage
        CurrentStage = int.Parse((string)rawData["CurrentStage"]);

        //Stages
        var serializedStages = (string)rawData["Stages"];
        // Only Stages is restored here; A_Side, B_Side and PlayingCounter stay unset after a Load.
        StagesToSerialize = JsonReader.Deserialize<Dictionary<string, Dictionary<string, Match>>>(serializedStages);
        GetStagesFromSerialized();
        Debug.Log("CurrentStage: " + (CurrentStage));

        //Clasification
        var clasificationString = (string)rawData["Clasification"];
        var clasificationJson = (System.Collections.IDictionary)JsonReader.Deserialize(clasificationString);

        clasification = new Dictionary<string, int>();

        // Each value is cast to int, so the deserializer must yield boxed ints for the saved
        // numbers.
        foreach (System.Collections.DictionaryEntry a in clasificationJson)
        {
            clasification.Add((string)a.Key, (int)a.Value);
        }
        Debug.Log("Clasification: " + Clasification);

        //PlayerTeam
        var serializedPlayer = (string)rawData["PlayerTeam"];
        // Removes the quotes that JsonWriter put around the ID string in Save.
        serializedPlayer = serializedPlayer.Replace("\"", string.Empty);

        PlayerTeam = CompetitionManager.Instance.GetTeamWithID(serializedPlayer);
        PlayerNumber = int.Parse((string)rawData["PlayerNumber"]);

        //ExtraData
        var extraDataString = (string)rawData["ExtraData"];
        var extraDataJson = (System.Collections.IDictionary)JsonReader.Deserialize(extraDataString);

        teamDataInTheCurrentLeague = new Dictionary<string, Dictionary<string, int>>();

        // Two levels: team ID, then the five named counters, each cast to int.
        foreach (System.Collections.DictionaryEntry a in extraDataJson)
        {
            var extraDataInsideString = (System.Collections.IDictionary)a.Value;
            Dictionary<string, int> extraDictionary = new Dictionary<string, int>();
            foreach (System.Collections.DictionaryEntry b in extraDataInsideString)
            {
                extraDictionary.Add((string)b.Key, (int)b.Value);
            }
            teamDataInTheCurrentLeague.Add((string)a.Key, extraDictionary);
        }

        return true;
    }

    #endregion Funciones de allero

    #region Stuff

    /// <summary>
    /// Ranks Teams by points, highest first. Ties are broken by goal difference, then by goals
    /// scored (more is better), then by goals conceded (fewer is better). Two teams on 10 points
    /// with Favor-Against 12-7 and 14-9 both have +5, so the one with 14 goals is placed first.
    /// </summary>
    public List<Team> GetClasification()
    {
        List<Team> teams = new List<Team>();

        List<KeyValuePair<string, int>> myList = Clasification.ToList();

        myList.Sort((firstPair, nextPair) =>
        {
            if (nextPair.Value.CompareTo(firstPair.Value) == 0)
            {
                // Tie-breaks use the counters of CompetitionManager's CurrentLeague, not of this
                // instance, and only when that league has counters for exactly as many teams as
                // its Teams list; otherwise tied teams compare as equal.
                if (CompetitionManager.Instance.GetTeamWithName(firstPair.Key) != null && CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague != null && CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague.Count == CompetitionManager.Instance.CurrentLeague.Teams.Count && CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(firstPair.Key).ID] != null && CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(nextPair.Key).ID] != null)
                {
                    Dictionary<string, int> firstTeam = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(firstPair.Key).ID];
                    Dictionary<string, int> secondTeam = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(nextPair.Key).ID];

                    var firstTeamAverage = firstTeam["Favor"] - firstTeam["Against"];
                    var secondTeamAverage = secondTeam["Favor"] - secondTeam["Against"];

                    var firstTeamGoals = firstTeam["Favor"];
                    var secondTeamGoals = secondTeam["Favor"];

                    var firstTeamLosingGoals = firstTeam["Against"];
                    var secondTeamLosingGoals = secondTeam["Against"];

                    if (firstTeamAverage.CompareTo(secondTeamAverage) != 0)
                    {
                        return secondTeamAverage.CompareTo(firstTeamAverage);
                    }
                    else
                    {
                        if (secondTeamGoals.CompareTo(firstTeamGoals) == 0)
                        {
                            return firstTeamLosingGoals.CompareTo(secondTeamLosingGoals);
                        }
                        else
                        {
                            return secondTeamGoals.CompareTo(firstTeamGoals);
                        }
                    }
                }
                else
                {
                    return nextPair.Value.CompareTo(firstPair.Value);
                }
            }
            else
            {
                return nextPair.Value.CompareTo(firstPair.Value);
            }
        });

        for (int A = 0; A < myList.Count; A++)
        {
            // Teams are looked up by name, since the points table is keyed by Name.
            teams.Add(CompetitionManager.Instance.GetTeamWithName(myList[A].Key));
        }

        return teams;
    }

    /// <summary>
    /// Same ranking as GetClasification, but the tie-break counters come from group groupIndex of
    /// CompetitionManager's CurrentTournament.
    /// </summary>
    public List<Team> GetClasificationOfGroup(int groupIndex)
    {
        List<Team> teams = new List<Team>();

        List<KeyValuePair<string, int>> myList = Clasification.ToList();

        myList.Sort((firstPair, nextPair) =>
        {
            if (nextPair.Value.CompareTo(firstPair.Value) == 0)
            {
                // Counters are used only when the group holds exactly tournament teams divided by
                // group count entries; for example, 16 teams in 4 groups need 4 entries.
                if (CompetitionManager.Instance.GetTeamWithName(firstPair.Key) != null && CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague != null && CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague.Count == (CompetitionManager.Instance.CurrentTournament.Teams.Count / CompetitionManager.Instance.CurrentTournament.Groups.Count) && CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(firstPair.Key).ID] != null && CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(nextPair.Key).ID] != null)
                {
                    Dictionary<string, int> firstTeam = CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(firstPair.Key).ID];
                    Dictionary<string, int> secondTeam = CompetitionManager.Instance.CurrentTournament.Groups[groupIndex].teamDataInTheCurrentLeague[CompetitionManager.Instance.GetTeamWithName(nextPair.Key).ID];

                    var firstTeamAverage = firstTeam["Favor"] - firstTeam["Against"];
                    var secondTeamAverage = secondTeam["Favor"] - secondTeam["Against"];

                    var firstTeamGoals = firstTeam["Favor"];
                    var secondTeamGoals = secondTeam["Favor"];

                    var firstTeamLosingGoals = firstTeam["Against"];
                    var secondTeamLosingGoals = secondTeam["Against"];

                    if (firstTeamAverage.CompareTo(secondTeamAverage) != 0)
                    {
                        return secondTeamAverage.CompareTo(firstTeamAverage);
                    }
                    else
                    {
                        if (secondTeamGoals.CompareTo(firstTeamGoals) == 0)
                        {
                            return firstTeamLosingGoals.CompareTo(secondTeamLosingGoals);
                        }
                        else
                        {
                            return secondTeamGoals.CompareTo(firstTeamGoals);
                        }
                    }
                }
                else
                {
                    return nextPair.Value.CompareTo(firstPair.Value);
                }
            }
            else
            {
                return nextPair.Value.CompareTo(firstPair.Value);
            }
        });

        for (int A = 0; A < myList.Count; A++)
        {
            teams.Add(CompetitionManager.Instance.GetTeamWithName(myList[A].Key));
        }

        return teams;
    }

    /// <summary>
    /// Text table of names and points, read after the Clasification getter has re-sorted the table.
    /// </summary>
    public string GetStringClasification()
    {
        StringBuilder builder = new StringBuilder("Clasification: ");
        builder.Append("\n");
        foreach (KeyValuePair<string, int> pair in Clasification)
        {
            builder.AppendFormat("{0} \t {1} \n", pair.Key, pair.Value);
        }
        return (builder.ToString());
    }

    /// <summary>
    /// One debug line per match of the given stage index, with team IDs and scores.
    /// </summary>
    public string GetStageInString(int stage)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("Round: {0} \n", stage);
        foreach (Match match in Stages[stage])
        {
            builder.AppendFormat("{0} {1} - {2} {3} \n", match.Local.ID, match.ScoreLocal, match.Visitor.ID, match.ScoreVisitor);
        }
        return (builder.ToString());
    }

    public void PrintClasification()
    {
        foreach (KeyValuePair<string, int> pair in Clasification)
        {
            Debug.Log("- " + pair.Key + " - " + pair.Value);
        }
    }

    #endregion Stuff

    #region CrearLiga

    /// <summary>
    /// Builds the whole schedule: it generates all rounds, takes the first half of each round as
    /// the first leg, and for the League type adds the second halves read backwards as a second
    /// leg. Because B_Side mirrors A_Side, a second half read backwards repeats the first-half
    /// order with local and visitor swapped. Four teams give 3 rounds, so League has 6 stages of 2
    /// matches and other types have 3 stages.
    /// </summary>
    private void CreateLeague(int numTeams)
    {
        CurrentStage = 0;
        Stages = new List<List<Match>>();
        PreprocessedStages = new List<List<Match>>();

        RoundRobin(numTeams);
        // The initial arrangement is round 1, so it is read before the loop rotates to the next
        // round.
        GetCurrentRoundPreprocessed();

        do
        {
            NextRound();
            GetCurrentRoundPreprocessed();
        }
        while (NextRoundExists == true);

        //Ordena que solo jueguen una vez
        var stagesPreprocessedList = new List<List<Match>>();
        for (int I = 0; I < PreprocessedStages.Count; I++)
        {
            var matching = new List<Match>();
            // Count / 2 keeps the first half of the slots; with a dummy, the count is already two
            // lower, so 5 teams give 4 matches per round and keep 2.
            for (int J = 0; J < PreprocessedStages[I].Count / 2; J++)
            {
                matching.Add(PreprocessedStages[I][J]);
            }
            stagesPreprocessedList.Add(matching);
        }

        for (int K = 0; K < stagesPreprocessedList.Count; K++)
        {
            Stages.Add(new List<Match>(stagesPreprocessedList[K]));
        }
        stagesPreprocessedList.Clear();

        //Ordena los que se vuelven a enfrentar
        if (Type == TypeLeague.League)
        {
            var stagesPreprocessedList2 = new List<List<Match>>();
            for (int J = 0; J < PreprocessedStages.Count; J++)
            {
                var matching = new List<Match>();
                // P runs down to Count / 2, so the mirrored half is read in reverse and its
                // matches line up with the first leg's order, home and away swapped.
                for (int P = PreprocessedStages[J].Count - 1; P >= PreprocessedStages[J].Count / 2; P--)
                {
                    matching.Add(PreprocessedStages[J][P]);
                }
                stagesPreprocessedList2.Add(matching);
            }

            for (int J = 0; J < stagesPreprocessedList2.Count; J++)
            {
                for (int K = 0; K < stagesPreprocessedList2[J].Count; K++)
                {
                    Debug.Log("[LEAGUE] - Adding: (" + stagesPreprocessedList2[J][K].Local.ID + " - " + stagesPreprocessedList2[J][K].Visitor.ID + ") to the stage " + J);
                }
                Stages.Add(new List<Match>(stagesPreprocessedList2[J]));
            }
        }

        //Ingresa los datos a la tabla de clasificacion
        clasification = new Dictionary<string, int>();
        foreach (var team in Teams)
        {
            // Keyed by Name; two teams with the same name would make Add throw.
            clasification.Add(team.Name, 0);
        }

        Debug.Log("League Created with " + Stages.Count + " stages");
        // Fills StagesToSerialize only to log the schedule as JSON.
        GetStagesToSerialize();
        Debug.Log(JsonWriter.Serialize(StagesToSerialize));

        //Inicializar datos Liga
        if (teamExtraData == null)
        {
            // Only the shared holder is prepared here; per-team counters are created as teams
            // appear in GetExtraDataFromMatch.
            teamExtraData = new Dictionary<string, int>(5);
            teamExtraData.Add("Against", 0);
            teamExtraData.Add("Favor", 0);
            teamExtraData.Add("Won", 0);
            teamExtraData.Add("Draw", 0);
            teamExtraData.Add("Lost", 0);
        }

        if (teamDataInTheCurrentLeague == null)
        {
            teamDataInTheCurrentLeague = new Dictionary<string, Dictionary<string, int>>();
        }

        SelectTheCandidates();
    }

    //Seleccionar candidatos

    private void SelectTheCandidates()
    {
        // Needs at least two teams and PlayerTeam set, since it starts from Teams[0] and Teams[1]
        // and compares every ID with PlayerTeam.ID.
        Team teamWithTheFirstCandidate = Teams[0];
        Team teamWithTheSecondCandidate = Teams[1];

        for (int G = 0; G < Teams.Count; G++)
        {
            if (Teams[G].ID != PlayerTeam.ID)
            {
                teamWithTheFirstCandidate = Teams[G];
            }
            else if (Teams[G].ID != PlayerTeam.ID)
            {
                teamWithTheSecondCandidate = Teams[G];
            }
            else
            {
                continue;
            }
        }

        // Non-player teams at index 0 and 1 seed the two candidates. Each later non-player team
        // with higher Quality replaces the first; one with higher Quality than the second, and an
        // ID different from the possibly just updated first, replaces the second.
        for (int D = 0; D < Teams.Count; D++)
        {
            if (Teams[D].ID != PlayerTeam.ID)
            {
                if (D == 0)
                {
                    teamWithTheFirstCandidate = Teams[0];
                }
                else if (D == 1)
                {
                    teamWithTheSecondCandidate = Teams[1];
                }
                else
                {
                    if (Teams[D].Quality > teamWithTheFirstCandidate.Quality) //Take the quality of the team
                    {
                        teamWithTheFirstCandidate = Teams[D];
                    }
                    if (Teams[D].Quality > teamWithTheSecondCandidate.Quality && Teams[D].ID != teamWithTheFirstCandidate.ID) //Take the quality of the team
                    {
                        teamWithTheSecondCandidate = Teams[D];
                    }
                }
            }
        }
        //Save Candidate Teams
        if (Blackboard.Instance.gameMode == Blackboard.GameMode.League)
        {
            // League and Tournament mode store under different keys; in other modes nothing is
            // stored.
            EncryptedPlayerPrefs.SetString(Candidate1ForLeague, teamWithTheFirstCandidate.ID);
            EncryptedPlayerPrefs.SetString(Candidate2ForLeague, teamWithTheSecondCandidate.ID);
        }
        else if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament)
        {
            EncryptedPlayerPrefs.SetString("Candidate1ForTournament", teamWithTheFirstCandidate.ID);
            EncryptedPlayerPrefs.SetString("Candidate2ForTournament", teamWithTheSecondCandidate.ID);
        }
    }

    /// <summary>
    /// Gets a team from the list and remove it
    /// </summary>
    /// <returns>The team from list.</returns>
    /// <param name="teams">Teams.</param>
    private Team GetTeamFromList(ref List<Team> teams)
    {
        // Always takes index 0, removing and returning the first team, so the list must not be
        // empty.
        int random = 0;
        var t1 = teams[random];
        teams.RemoveAt(random);
        return t1;
    }

    private Team GetOpponentFor(Team local, ref List<Team> teams)
    {
        // Returns and removes the first team in teams that local has not faced according to
        // OpponentsForTeams; it throws if local has no entry or every team there was already
        // faced.
        var opponents = OpponentsForTeams[local];

        List<Team> temporalList = new List<Team>();
        foreach (Team t in teams)
        {
            if (!opponents.Contains(t))
            {
                temporalList.Add(t);
            }
        }

        int random = 0;
        var t2 = temporalList[random];
        teams.Remove(t2);
        return t2;
    }

    #endregion CrearLiga

    #region Asignacion

    private void UpdateClasification(Match match)
    {
        // A win gives 3 points to the winner and a draw gives 1 to each, so a 2-0 result adds 3 to
        // the local team's name only. Both names must already be in the table, which CreateLeague
        // or Load fills.
        var localPoints = clasification[match.Local.Name];
        var visitorPoints = clasification[match.Visitor.Name];

        if (match.ScoreLocal > match.ScoreVisitor)
        {
            localPoints += 3;
        }
        else if (match.ScoreLocal < match.ScoreVisitor)
        {
            visitorPoints += 3;
        }
        else if (match.ScoreLocal == match.ScoreVisitor)
        {
            localPoints += 1;
            visitorPoints += 1;
        }

        clasification[match.Local.Name] = localPoints;
        clasification[match.Visitor.Name] = visitorPoints;
    }

    private void SortClasification()
    {
        // Clears the table and re-adds its pairs in descending order of points; tied pairs have no
        // defined order, since List.Sort is not stable.
        List<KeyValuePair<string, int>> myList = clasification.ToList();

        myList.Sort((firstPair, nextPair) =>
        {
            return nextPair.Value.CompareTo(firstPair.Value);
        });

        clasification.Clear();
        foreach (var pair in myList)
        {
            clasification.Add(pair.Key, pair.Value);
        }
    }

    #endregion Asignacion
}
