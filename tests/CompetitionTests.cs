// Competitions: the league, cup, survival, team challenge and per-team challenges played from the menu through matches
// and back; then the rules they rest on, through CompetitionManager, League, Tournament and Survival as the menu and
// the match's end call them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through GameTest's Player helpers, tapping, touching and waiting, or
/// calls the competition classes directly. Restart followed by StartGame is used as closing and
/// reopening the app, so asserts after it check what was written to storage.
/// </summary>
public class CompetitionTests : GameTest
{
    /// <summary>
    /// The one CompetitionManager the menu and the matches share; every helper below reads and
    /// simulates through it.
    /// </summary>
    static CompetitionManager Competitions { get { return CompetitionManager.Instance; } }

    /// <summary>The menu running in that mode (MenuManager.Awake loads the roster); gives the user's team.</summary>
    static Team Begin(Blackboard.GameMode mode)
    {
        // StartGame comes first so the menu has loaded the roster before the mode is set and the
        // team is looked up. FCB is the team the tests treat as the user's throughout.
        StartGame();
        Blackboard.Instance.gameMode = mode;
        return Competitions.GetTeamWithID("FCB");
    }

    /// <summary>The user's next league match ends with that score, handed on as GameManager.SimulateCompetitionIfNeeded does
    /// (in the match, whose PlayerController listens to the simulation).</summary>
    static void PlayLeague(int user, int cpu)
    {
        // Removing before adding keeps exactly one subscription however often PlayLeague runs. The
        // event then has a listener as in a real match, and handlers do not pile up over the
        // stages of one test.
        Competitions.OnLeagueSimulated -= Listener;
        Competitions.OnLeagueSimulated += Listener;
        // Only the user's match is scored by hand; SimulateLeague then carries the stage on with
        // this result, and the table test checks that every team has played once per stage.
        Match match = Competitions.CurrentLeague.GetNextMatchForUser();
        match.ScoreLocal = user;
        match.ScoreVisitor = cpu;
        Competitions.SimulateLeague(match);
    }

    static void Listener() { }

    /// <summary>The user's next cup match ends with that score; gives the phase it was played in.</summary>
    static Phase PlayCup(int user, int cpu)
    {
        // The phase is read before simulating, because the call can move the cup on. The phases
        // collected this way give the order in which the rounds were played.
        Phase phase = Competitions.CurrentTournament.CurrentPhase;
        Match match = Competitions.CurrentTournament.GetNextMatchForUser();
        match.ScoreLocal = user;
        match.ScoreVisitor = cpu;
        Competitions.SimulateTournament(match);
        return phase;
    }

    /// <summary>Consecutive teams paired into matches, each pair in a fixed order (the user's match is turned to play at home).</summary>
    static string[] Pairs(IEnumerable<string> ids)
    {
        // Consecutive ids are paired and each pair is sorted, so a swap of home and away still
        // compares equal. For example, [B, A, C, D] gives "A-B" and "C-D". With an odd count the
        // last id is dropped.
        List<string> list = ids.ToList();
        return Enumerable.Range(0, list.Count / 2).Select(k => string.Join("-", new[] { list[2 * k], list[2 * k + 1] }.OrderBy(id => id))).ToArray();
    }

    /// <summary>The match the menu started: the ball goes into the CPU's goal (the user's goals), then into the user's,
    /// then the clock runs out and the game goes back to the menu.</summary>
    static void PlayMatch(int user, int cpu)
    {
        // The first `user` touches go into "Goal Right", the CPU's goal, and the rest into "Goal
        // Left". For example, PlayMatch(2, 1) touches Right, Right, Left, with a wait after each
        // so the goal is counted before the next.
        Player.Wait(7);
        for (int i = 0; i < user + cpu; i++)
        {
            Player.Touch("Ball", i < user ? "Goal Right" : "Goal Left");
            Player.Wait(5);
        }
        // A zero clock ends the match on the next update. A loss gets the longer wait, 20 instead
        // of 6, before the menu scene is expected.
        Live<GameManager>().timeLeft = 0;
        Player.Wait(user < cpu ? 20 : 6);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
    }

    /// <summary>
    /// Player.Find can give null, and then GetComponent throws. Reading a label this way therefore
    /// also fails the test when the object is missing.
    /// </summary>
    static string Text(string name) { return Player.Find(name).GetComponent<UILabel>().text; }

    /// <summary>
    /// The user's and rivals' counters in the current league, keyed by "Won", "Draw", "Lost",
    /// "Favor" and "Against" as the tests read them.
    /// </summary>
    static Dictionary<string, int> Stats(Team team) { return Competitions.CurrentLeague.teamDataInTheCurrentLeague[team.ID]; }

    [Fact]
    public void LeagueChosenInTheMenuIsPlayedStageByStageToItsPrize()
    {
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("League Button"); Player.Wait(1);
        // Cup 3 starts locked, so tapping it leaves the league menu open; only Cup 1 is played
        // here.
        Assert.True(Player.Find("Cup 3/Lock").activeSelf);
        Player.Tap("Cup 3/Button"); Player.Wait(1);
        Assert.Equal("League Menu", Live<MenuHud>().currentMenu.name);
        Player.Tap("Cup 1/Button"); Player.Wait(1);
        // Every stage is won 2-0. After stage n the user's row therefore reads n won, 3n points,
        // 2n for and 0 against; after stage 2, for example, it reads 2, 6, 4, 0.
        for (int stage = 1; stage <= 3; stage++)
        {
            Player.Tap("Play League");
            PlayMatch(2, 0);
            Assert.Equal(stage, Competitions.CurrentLeague.CurrentStage);
            Assert.Contains(Competitions.CurrentLeague.Stages[stage - 1], m => m.Winner == "FCB");
            // A backup of the league must exist after every played match.
            Assert.NotNull(DataUtils.Retrieve("league_savename_backup"));
            Player.Tap("Score Panel/Back Button"); Player.Wait(1);
            List<Team> table = Competitions.CurrentLeague.GetClasification();
            // The four grid rows show the first four teams of GetClasification in that order.
            Assert.Equal(table.Select(t => t.Name), Enumerable.Range(1, 4).Select(row => Text("Grid/Team " + row + "/Name")));
            string user = "Grid/Team " + (table.FindIndex(t => t.ID == "FCB") + 1);
            Assert.Equal(new[] { stage, 3 * stage, 2 * stage, 0 }.Select(n => n.ToString()), new[] { "/Won", "/Points", "/Favor", "/Against" }.Select(column => Text(user + column)));
            // After the first stage the app is restarted and the same slot reopened. The later
            // stages thus also show that the league resumes from what was saved.
            if (stage == 1)
            {
                Restart();
                StartGame();
                Player.Tap("Play Button"); Player.Wait(1);
                Player.Tap("League Button"); Player.Wait(1);
                Player.Tap("Cup 1/Button"); Player.Wait(1);
            }
            else
            {
                // From stage 2 on, the table's back button is followed. The third stage ends this
                // four-team league, and leaving its table pays 500 coins and leads to the prize.
                int coins = Blackboard.Instance.coins;
                Player.Tap("League Table Menu/Back Button"); Player.Wait(3);
                if (stage == 3) Assert.Equal(coins + 500, Blackboard.Instance.coins);
            }
        }

        // Once the league is won, the title reads champion, the current league is cleared with its
        // save, and the slot is stamped and recorded as won in League.json.
        Assert.Equal(Localization.Get("COMPETITIONCHAMPION"), Text("Prize Menu/Title"));
        Assert.Null(Competitions.CurrentLeague);
        Assert.Null(DataUtils.Retrieve("league_savename"));
        Player.Tap("Prize Menu/Back Button"); Player.Wait(1);
        Player.Tap("League Button"); Player.Wait(1);
        Assert.True(Player.Find("Cup 1/Stamp").activeSelf);
        Assert.Contains("\"won\":true", FileUtils.Load("League", "json"));
    }

    [Theory]
    [InlineData("Cup 1", true, new[] { Phase.SemiFinal, Phase.Final, Phase.Ended })]
    [InlineData("Cup 4", false, new[] { Phase.GroupStage, Phase.GroupStage, Phase.QuarterFinal, Phase.Ended })]
    public void CupChosenInTheMenuGoesThroughItsRoundsToThePrizeAndAWinOpensTheNextCup(string slot, bool champion, Phase[] phases)
    {
        // The slot number after "Cup " gives the index: "Cup 4" → Substring(4) is "4" → index 3.
        int cupIndex = int.Parse(slot.Substring(4)) - 1;
        StartGame();
        // The slot is unlocked by hand so that any cup can be played regardless of progress.
        MenuManager.Instance.tournamentList[cupIndex].locked = false;
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Tournament Button"); Player.Wait(1);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/" + slot + "/Button"); Player.Wait(1);
        for (int match = 0; match < phases.Length; match++)
        {
            // Only the last match of a run that is not a champion's is lost, 0-1; the others are
            // won 1-0. Cup 4, for example, wins three group matches, reaches the quarter-final and
            // loses there, giving the phases GroupStage, GroupStage, QuarterFinal, Ended.
            bool knockedOut = !champion && match == phases.Length - 1;
            Player.Tap("Play Cup");
            PlayMatch(knockedOut ? 0 : 1, knockedOut ? 1 : 0);
            Tournament cup = Competitions.CurrentTournament;
            Assert.Equal(phases[match], cup.CurrentPhase);
            // A cup with a group stage has four groups; one without has none.
            Assert.Equal(phases.Contains(Phase.GroupStage) ? 4 : 0, cup.Groups.Count);
            Assert.NotNull(DataUtils.Retrieve("tournament_savename_backup"));
            Player.Tap("Score Panel/Back Button"); Player.Wait(1);
            // Back buttons are tapped through whatever menus follow the score panel until the team
            // menu, for the next match, or the prize menu, when the cup is over. On the way, every
            // knockout table shown is checked against the drawn rounds.
            for (string menu; (menu = Live<MenuHud>().currentMenu.name) != "Friendly Team Menu" && menu != "Prize Menu"; Player.Wait(1))
            {
                if (menu == "Tournament Table Menu")
                    foreach (Phase phase in new[] { Phase.QuarterFinal, Phase.SemiFinal, Phase.Final }.Where(p => p <= cup.CurrentPhase))
                        for (int k = 0; k < cup.GetRound(phase).Count; k++)
                        {
                            // The final has the single slot "Finals/Final"; other rounds are
                            // numbered from 1, as in "Semi 2" or "Quarter 4".
                            string at = "Finals/" + (phase == Phase.Final ? "Final" : (phase == Phase.SemiFinal ? "Semi " : "Quarter ") + (k + 1));
                            Assert.Equal(cup.GetRound(phase)[k].Local.Name, Text(at + "/Team 1/Name"));
                            Assert.Equal(cup.GetRound(phase)[k].Visitor.Name, Text(at + "/Team 2/Name"));
                        }
                Player.Tap(menu + "/Back Button");
            }
        }

        // Either ending clears the cup and its save, and the slot is marked won only for the
        // champion.
        Assert.Equal(Localization.Get(champion ? "COMPETITIONCHAMPION" : "LOSE"), Text("Prize Menu/Title"));
        Assert.Null(Competitions.CurrentTournament);
        Assert.Null(DataUtils.Retrieve("tournament_savename"));
        Assert.Equal(champion, MenuManager.Instance.tournamentList[cupIndex].won);
        Player.Tap("Prize Menu/Back Button"); Player.Wait(1);
        Player.Tap("Tournament Button"); Player.Wait(1);
        string next = "Tournament Menu/Cups/Scroll View/Grid/Cup " + (cupIndex + 2);
        Assert.Equal(Localization.Get(MenuManager.Instance.tournamentList[cupIndex + 1].name), Text(next + "/Button/Label"));
        // The next slot keeps its lock object only when this cup was not won, so a win opens the
        // next cup.
        Assert.Equal(!champion, Player.Find(next + "/Lock") != null);
    }

    /// <summary>The cups' menu, with the cup of that index unlocked (the last, 8, is the cup of 32).</summary>
    static void OpenTheCupsWithUnlocked(int cup)
    {
        // Slot names are the index plus one, so index 8 is "Cup 9".
        StartGame();
        MenuManager.Instance.tournamentList[cup].locked = false;
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Tournament Button"); Player.Wait(1);
    }

    [Fact]
    public void LastCupChosenInTheMenuDrawsAllThirtyTwoTeams()
    {
        OpenTheCupsWithUnlocked(8);
        // The slot of the cup of 32 labels itself with its team count before it is chosen.
        Assert.Equal("32 " + Localization.Get("teams"), Text("Cup 9/Label Matches"));
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 9/Button"); Player.Wait(1);
        Player.Tap("Play Cup");
        Assert.Equal(TournamentType.Complete, Competitions.CurrentTournament.Type);
        Assert.Equal(32, Competitions.CurrentTournament.Teams.Distinct().Count());
    }

    /// <summary>The draw is random: the cup of 32 is drawn until the user's first rival is one of the national teams (the
    /// teams not valid for the smaller competitions).</summary>
    [Fact]
    public void ACupMatchAgainstANationalTeamIsPlayed()
    {
        // The draw is repeated while the user's first rival is a valid team. It therefore stops on
        // a team not valid for smaller competitions, so the match tested is against such a team.
        OpenTheCupsWithUnlocked(8);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 9/Button"); Player.Wait(1);
        Team user = Competitions.GetTeamWithID(Blackboard.Instance.userPlayerSelectedTeam);
        do Competitions.CreateTournament(TournamentType.Complete, user);
        while (Competitions.CurrentTournament.GetNextMatchForUser().Visitor.isValid);
        Match match = Competitions.CurrentTournament.GetNextMatchForUser();

        Player.Tap("Play Cup");
        // Starting the match from the menu must select the drawn rival as the CPU's team.
        Assert.Equal(match.Visitor.ID, Blackboard.Instance.cpuPlayerSelectedTeam);
        PlayMatch(1, 0);
        Assert.Equal(user.ID, match.Winner);
        // The match against that team must end with no logged error.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheSlotOfTheCupInProgressGoesOnWithItAndAnotherSlotStartsItsOwnCup()
    {
        // Cup 2, index 1, is unlocked, and a quarter-final is won in it, leaving that cup at the
        // semi-final.
        OpenTheCupsWithUnlocked(1);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 2/Button"); Player.Wait(1);
        Player.Tap("Play Cup");
        PlayMatch(1, 0);

        Restart();
        OpenTheCupsWithUnlocked(1);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 2/Button"); Player.Wait(1);
        // After a restart, reopening Cup 2 resumes the saved cup at its semi-final.
        Assert.Equal(Phase.SemiFinal, Competitions.CurrentTournament.CurrentPhase);
        Player.Tap("Friendly Team Menu/Back Button"); Player.Wait(1);
        Player.Tap("Tournament Button"); Player.Wait(1);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 1/Button"); Player.Wait(1);
        Player.Tap("Play Cup");
        // Cup 1 then starts its own cup from the quarter-final, and the selected tournament
        // becomes index 0.
        Assert.Equal((0, Phase.QuarterFinal), (Blackboard.Instance.selectedTournament, Competitions.CurrentTournament.CurrentPhase));
    }

    /// <summary>The app closed on the score panel of a cup's final: at the next start the slot shows the prize.</summary>
    [Fact]
    public void ACupEndedBeforeItsPrizeWasShownShowsItAtItsSlotAndTheSlotThenStartsANewCup()
    {
        OpenTheCupsWithUnlocked(0);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 1/Button"); Player.Wait(1);
        // The cup is created through the menu, and the quarter-final and semi-final are simulated
        // by code, so only the final is played through the match scene.
        MenuManager.Instance.CreateTournament();
        PlayCup(1, 0);
        PlayCup(1, 0);
        Player.Tap("Play Cup");
        PlayMatch(1, 0);
        Assert.Equal(Phase.Ended, Competitions.CurrentTournament.CurrentPhase);

        // Restarting here stands for the app closing on the final's score panel before the prize
        // was shown.
        Restart();
        OpenTheCupsWithUnlocked(0);
        int coins = Blackboard.Instance.coins;
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 1/Button"); Player.Wait(3);
        Assert.Equal(Localization.Get("COMPETITIONCHAMPION"), Text("Prize Menu/Title"));
        // Showing the pending prize pays 750 coins and marks the cup won.
        Assert.Equal(coins + 750, Blackboard.Instance.coins);
        Assert.True(MenuManager.Instance.tournamentList[0].won);
        Player.Tap("Prize Menu/Back Button"); Player.Wait(1);
        Player.Tap("Tournament Button"); Player.Wait(1);
        Player.Tap("Tournament Menu/Cups/Scroll View/Grid/Cup 1/Button"); Player.Wait(1);
        Player.Tap("Play Cup");
        // The slot then starts a fresh cup from the quarter-final and heads for the match loader.
        Assert.Equal(("Pre Match Loader Scene", Phase.QuarterFinal), (Application.loadedLevelName, Competitions.CurrentTournament.CurrentPhase));
    }

    [Fact]
    public void CupGroupTablesShowEachGroupsStandingsAfterAPlayedStage()
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        // A cup of 16 in four groups is created, and the user's first group match is won 2-0.
        Competitions.CreateTournament(TournamentType.Medium, user);
        PlayCup(2, 0);
        // Loading the menu scene by hand brings up the score panel as at the end of a match.
        Application.LoadLevel("Menu Scene");
        Player.Wait(1);
        Player.Tap("Score Panel/Back Button"); Player.Wait(1);

        Assert.Equal("Tournament Previous League Menu", Live<MenuHud>().currentMenu.name);
        for (int g = 0; g < 4; g++)
        {
            League group = Competitions.CurrentTournament.Groups[g];
            List<Team> table = group.GetClasificationOfGroup(g);
            Assert.Equal(table.Select(t => t.Name), Enumerable.Range(1, 4).Select(row => Text("Group " + (g + 1) + "/Team " + row + "/Name")));
            Assert.Equal(table.Select(t => group.Clasification[t.Name].ToString()), Enumerable.Range(1, 4).Select(row => Text("Group " + (g + 1) + "/Team " + row + "/Points")));
            // The user is in only one group; IndexOf gives -1 for the others, so userRow is 0 and
            // the row check is skipped.
            int userRow = table.IndexOf(user) + 1;
            if (userRow > 0)
                Assert.Equal(new[] { "1", "1", "2", "0" }, new[] { "Played", "Won", "Favor", "Against" }.Select(column => Text("Group " + (g + 1) + "/Team " + userRow + "/" + column)));
        }

        // The same tables are the cup's ranking, opened from the team menu.
        Player.Tap("Back Button"); Player.Wait(1);
        Player.Tap("Ranking Cup Button"); Player.Wait(1);
        Assert.Equal(Competitions.CurrentTournament.Groups[0].GetClasificationOfGroup(0)[0].Name, Text("Ranking Cup Groups Menu/Group 1/Team 1/Name"));
        Player.Tap("Back Button 4ranking"); Player.Wait(1);
        Assert.Equal("Friendly Team Menu", Live<MenuHud>().currentMenu.name);
    }

    [Fact]
    public void CupOf32RunsThroughCodeAndTheMenuShowsItsRoundOf16AfterTheGroups()
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        Competitions.CreateTournament(TournamentType.Complete, user);
        // Three group stages are won 1-0, which ends the groups of the cup of 32 and draws the
        // round of 16.
        for (int stage = 0; stage < 3; stage++) PlayCup(1, 0);
        Application.LoadLevel("Menu Scene");
        Player.Wait(1);
        Player.Tap("Score Panel/Back Button"); Player.Wait(1);

        Assert.Equal("Tournament Previous League Menu", Live<MenuHud>().currentMenu.name);
        List<Match> round = Competitions.CurrentTournament.GetRound(Phase.RoundOf16);
        for (int k = 0; k < 8; k++)
        {
            Assert.Equal(round[k].Local.Name, Text("Round Of 16/Match " + (k + 1) + "/Team 1/Name"));
            Assert.Equal(round[k].Visitor.Name, Text("Round Of 16/Match " + (k + 1) + "/Team 2/Name"));
            // Only the match the user is in has a SpriteBackground highlight.
            Assert.Equal(round[k].ContainsTeam(user), Player.Find("Round Of 16/Match " + (k + 1) + "/SpriteBackground") != null);
        }

        // The same round is the cup's ranking, opened from the team menu.
        Player.Tap("Tournament Previous League Menu/Back Button"); Player.Wait(1);
        Player.Tap("Ranking Cup Button"); Player.Wait(1);
        Assert.Equal(round[7].Visitor.Name, Text("Ranking Cup Playoff Menu/Round Of 16/Match 8/Team 2/Name"));
    }

    [Fact]
    public void SurvivalBringsANewRivalAfterEachWinUntilALossAndKeepsTheRecord()
    {
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Survival Button"); Player.Wait(1);
        Player.Tap("Survival Menu/Play Survival");
        List<string> rivals = new List<string>();
        // The first two rounds are won 1-0 and the third is lost 0-1. The record panel shows a new
        // record after each win and the record of two rounds after the loss.
        for (int round = 1; round <= 3; round++)
        {
            rivals.Add(Blackboard.Instance.cpuPlayerSelectedTeam);
            PlayMatch(round < 3 ? 1 : 0, round < 3 ? 0 : 1);
            Assert.Equal(round, Competitions.CurrentSurvival.Round);
            Assert.Equal(round < 3 ? Localization.Get("NEWRECORD") + "!" : Localization.Get("RECORDROUND") + 2, Text("Score Panel/Survival Record"));
            Player.Tap("Score Panel/Back Button"); Player.Wait(1);
            if (round < 3) Player.Tap("Friendly Team Menu/Play Survival");
        }
        // Each round brings a different rival, and the user's team FCB is never one of them.
        Assert.Equal(3, rivals.Distinct().Count());
        Assert.DoesNotContain("FCB", rivals);
        Assert.Equal("Main Menu", Live<MenuHud>().currentMenu.name);
        Player.Tap("Survival Button"); Player.Wait(1);
        Player.Tap("Survival Menu/Play Survival");
        // After the loss the run is over: the next run starts again at round 1.
        Assert.Equal(1, Competitions.CurrentSurvival.Round);

        Restart();
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Survival Button"); Player.Wait(1);
        // The record survives a restart, shown in the survival menu as ": 2".
        Assert.Equal(Localization.Get("RECORDROUND") + ": 2", Text("Survival Menu/Survival Record"));
    }

    [Fact]
    public void AWonFriendlyAfterAWonSurvivalRoundLeavesTheSurvivalButtonToStartANewRun()
    {
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        // A survival round is won and then a friendly. Tapping Survival afterwards must build a
        // new run at round 1 rather than go on with the one won before the friendly.
        foreach (string mode in new[] { "Survival", "Friendly" })
        {
            Player.Tap(mode + " Button"); Player.Wait(1);
            Player.Tap("Play " + mode);
            PlayMatch(1, 0);
            Player.Tap("Score Panel/Back Button"); Player.Wait(1);
            Player.Tap("Friendly Team Menu/Back Button"); Player.Wait(1);
        }
        Survival run = Competitions.CurrentSurvival;
        Player.Tap("Survival Button"); Player.Wait(1);
        Player.Tap("Survival Menu/Play Survival");
        Assert.NotSame(run, Competitions.CurrentSurvival);
        Assert.Equal(1, Competitions.CurrentSurvival.Round);
    }

    [Fact]
    public void TeamChallengeWonTwiceMovesThePlayerToThatClub()
    {
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Editor Button"); Player.Wait(1);
        Player.Tap("Team Challenge Button"); Player.Wait(1);
        // No team is chosen yet, so there is no play button, and SPA has no emblem to choose.
        Assert.Null(Player.Find("Play Team Challenge"));
        Assert.Null(Player.Find("Emblem SPA"));
        Player.Tap("Emblem VAL"); Player.Wait(1);
        Player.Tap("Team Challenge Menu/Back Button"); Player.Wait(1);
        Player.Tap("Team Challenge Button"); Player.Wait(1);
        // Choosing VAL still shows no play button; RMA is the challenge played.
        Assert.Null(Player.Find("Play Team Challenge"));
        Player.Tap("Emblem RMA"); Player.Wait(1);
        Assert.Equal("REAL MADRID", Text("Versus/Opponent Team"));
        Player.Tap("Play Team Challenge");
        foreach (string state in new[] { "CHALLENGE_POPUP_DESCRIPTION", "CHALLENGE_COMPLETED" })
        {
            Player.Wait(7);
            // The label counts the challenge's matches: "1 / 2" during the first and "2 / 2"
            // during the second.
            Assert.Equal(state == "CHALLENGE_COMPLETED" ? "2 / 2" : "1 / 2", Text("Challenge Matches/Label"));
            // Each of the two matches is won 1-0. The result message then reads the description
            // after the first and the completed state after the second.
            Player.Touch("Ball", "Goal Right"); Player.Wait(5);
            Live<GameManager>().timeLeft = 0;
            Player.Wait(6);
            Assert.Equal(Localization.Localize(state), Text("MessageTeamChallengeResult(Clone)/State"));
            Player.Tap("MessageTeamChallengeResult(Clone)/OK"); Player.Wait(3);
        }

        Assert.Equal("Menu Scene", Application.loadedLevelName);
        Assert.Equal(new[] { "1", "0", "1", "0" }, new[] { "Player Score 1", "CPU Score 1", "Player Score 2", "CPU Score 2" }.Select(l => Text("Team Challenge Score Menu/" + l)));
        Player.Tap("Team Challenge Score Menu/Back Button"); Player.Wait(1);
        Assert.Equal(Localization.Localize("TEAM_CHALLENGE_WON"), Text("Team Challenge Podium Menu/Result"));
        // Winning the challenge moves the player to RMA: both the stored tag and the team index,
        // which resolves to "REAL MADRID".
        Assert.Equal("RMA", EncryptedPlayerPrefs.GetString("Player_Tag"));
        Assert.Equal("REAL MADRID", EmblemFather.teamNames[EncryptedPlayerPrefs.GetInt("Player_Team_Index")]);
    }

    /// <summary>A friendly from the menu with that score; gives the rival.</summary>
    static Team PlayFriendly(int user, int cpu)
    {
        StartGame();
        Player.Tap("Play Button"); Player.Wait(1);
        Player.Tap("Friendly Button"); Player.Wait(1);
        // The rival is read before Play Friendly, once the friendly menu has set the CPU's team.
        Team rival = Competitions.GetTeamWithID(Blackboard.Instance.cpuPlayerSelectedTeam);
        Player.Tap("Play Friendly");
        PlayMatch(user, cpu);
        return rival;
    }

    [Fact]
    public void ChallengesAgainstTheBeatenTeamAreCheckedSavedAndShownAfterTheMatch()
    {
        Team rival = PlayFriendly(1, 0);

        // Won 1-0 with no goal against, no power-up and no dash: short of 8 goals and of a five-goal margin.
        bool[] completed = ChallengeManager.Instance.GetChallengesForTeam(rival).Select(c => c.Completed).ToArray();
        // The challenges of index 0 to 5 are checked, but index 4 is left out of this list, so
        // five values are compared.
        Assert.Equal(new[] { true, true, false, false, true }, completed.Where((c, i) => i != 4));
        // Tick i on the pop-up is shown exactly when the challenge of index i - 1 is completed.
        Assert.Equal(completed, Enumerable.Range(1, 6).Select(i => Player.Find("MessageChallengueUnlocked(Clone)/Tick " + i) != null));
        // A pop-up closed over the challenges' one on the score panel: the match's coins are not credited again.
        int coins = Blackboard.Instance.coins;
        SingletonMessagesCenter.Instance.EnqueueAndShowNow(new Message { Type = Message.MessageType.Information, param1 = "On top" });
        Player.Wait(1);
        Player.Tap("MessageInformation(Clone)/OK");
        Player.Wait(2);
        Assert.Equal(coins, Blackboard.Instance.coins);
        Restart();
        StartGame();
        // After a restart, the completed flags are still as they were, and each completed
        // challenge is marked as shown.
        Assert.Equal(completed, ChallengeManager.Instance.GetChallengesForTeam(rival).Select(c => c.Completed));
        Assert.Equal(completed, ChallengeManager.Instance.GetChallengesForTeam(rival).Select(c => c.Showed));
    }

    [Fact]
    public void SevenGoalsDoNotCompleteTheEightGoalChallenge()
    {
        Team rival = PlayFriendly(7, 0);

        // Won 7-0: the five-goal margin is completed, the 8 goals are not.
        List<Challenge> challenges = ChallengeManager.Instance.GetChallengesForTeam(rival);
        // Index 3 is the margin challenge and index 2 the goals challenge; both stay false after
        // the 1-0 win above.
        Assert.Equal((true, false), (challenges[3].Completed, challenges[2].Completed));
    }

    [Theory]
    [InlineData(4)]
    [InlineData(6)]
    public void LeagueFixturesPairEachTwoTeamsOnceAndEveryTeamEachStage(int size)
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(size, user);
        League league = Competitions.CurrentLeague;

        Assert.Equal(size, league.Teams.Distinct().Count());
        Assert.Contains(user, league.Teams);
        // A league of n teams has n - 1 stages, and every team appears exactly once in each stage.
        Assert.Equal(size - 1, league.Stages.Count);
        foreach (List<Match> stage in league.Stages)
            Assert.Equal(league.Teams.OrderBy(t => t.ID), stage.SelectMany(m => new[] { m.Local, m.Visitor }).OrderBy(t => t.ID));
        var pairs = league.Stages.SelectMany(s => s).Select(m => string.Join("-", new[] { m.Local.ID, m.Visitor.ID }.OrderBy(id => id)));
        // For 6 teams that is 15 distinct pairs over 5 stages of 3 matches, so no pair meets twice
        // and every pair meets.
        Assert.Equal(size * (size - 1) / 2, pairs.Distinct().Count());
    }

    [Fact]
    public void LeagueTableCountsPointsAndGoalsAndOrdersByPointsThenGoalDifferenceGoalsForAndAgainst()
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(10, user);
        League league = Competitions.CurrentLeague;
        // The results cycle draw 2-2, win 1-0 and loss 0-3. The nine stages of a ten-team league
        // then give the user 3 of each, as checked at the end.
        int[][] results = { new[] { 2, 2 }, new[] { 1, 0 }, new[] { 0, 3 } };
        for (int stage = 0; stage < league.Stages.Count; stage++)
        {
            PlayLeague(results[stage % 3][0], results[stage % 3][1]);

            Assert.Equal(stage + 1, league.CurrentStage);
            foreach (Team team in league.Teams)
            {
                Assert.Equal(stage + 1, Stats(team)["Won"] + Stats(team)["Draw"] + Stats(team)["Lost"]);
                // Points are always 3 per win plus 1 per draw, and goals for and against balance
                // over the whole league.
                Assert.Equal(3 * Stats(team)["Won"] + Stats(team)["Draw"], league.Clasification[team.Name]);
            }
            Assert.Equal(league.Teams.Sum(t => Stats(t)["Favor"]), league.Teams.Sum(t => Stats(t)["Against"]));
            List<Team> table = league.GetClasification();
            for (int i = 0; i + 1 < table.Count; i++)
            {
                // Each team gets the key [points, goal difference, goals for, -goals against]. The
                // first key that differs must be larger for the team above; for example, [9, 1, 5,
                // -4] is rightly above [9, 1, 4, -3] because 5 > 4. Teams equal on all keys pass
                // in either order.
                var rank = new[] { table[i], table[i + 1] }.Select(t => new[] { league.Clasification[t.Name], Stats(t)["Favor"] - Stats(t)["Against"], Stats(t)["Favor"], -Stats(t)["Against"] }).ToList();
                int first = Enumerable.Range(0, 4).FirstOrDefault(k => rank[0][k] != rank[1][k], -1);
                Assert.True(first < 0 || rank[0][first] > rank[1][first], string.Join(",", rank[0]) + " above " + string.Join(",", rank[1]));
            }
        }
        Assert.Equal(new[] { 3, 3, 3 }, new[] { "Won", "Draw", "Lost" }.Select(k => Stats(user)[k]));
    }

    [Theory]
    [InlineData(TournamentType.Light, 8, new[] { Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    [InlineData(TournamentType.Medium, 16, new[] { Phase.GroupStage, Phase.GroupStage, Phase.GroupStage, Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    [InlineData(TournamentType.Complete, 32, new[] { Phase.GroupStage, Phase.GroupStage, Phase.GroupStage, Phase.RoundOf16, Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    public void CupPairsGroupWinnersAndThenRoundWinnersUpToTheFinal(TournamentType type, int size, Phase[] phases)
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        Competitions.CreateTournament(type, user);
        Tournament cup = Competitions.CurrentTournament;
        Assert.Equal(size, cup.Teams.Distinct().Count());
        Assert.Contains(user, cup.Teams);
        // Cups of 16 and 32 are drawn into groups of four; the cup of 8 has none.
        Assert.Equal(type == TournamentType.Light ? 0 : size / 4, cup.Groups.Count);

        List<Phase> played = new List<Phase>();
        while (cup.CurrentPhase != Phase.Ended) played.Add(PlayCup(1, 0));

        Assert.Equal(phases, played);
        Assert.Equal(user, cup.GetWinner());
        List<Phase> rounds = phases.Where(p => p != Phase.GroupStage).ToList();
        List<Team> entrants = cup.Groups.Count == 0 ? null
            : cup.Groups.SelectMany((group, i) => group.GetClasificationOfGroup(i).Take(2)).ToList();
        for (int r = 0; r < rounds.Count; r++)
        {
            List<Match> round = cup.GetRound(rounds[r]);
            // Each phase one step further halves the count: 8 >> 0 is 8 matches for the round of
            // 16, then 4, 2 and 1 for the final.
            Assert.Equal(8 >> ((int)rounds[r] - 1), round.Count);
            string[] pairs = Pairs(round.SelectMany(m => new[] { m.Local.ID, m.Visitor.ID }));
            if (r > 0)
                Assert.Equal(Pairs(cup.GetRound(rounds[r - 1]).Select(m => m.Winner)), pairs);
            else if (entrants != null)
                Assert.Equal(Pairs(Enumerable.Range(0, entrants.Count).Select(i => entrants[i / 4 * 4 + new[] { 0, 3, 1, 2 }[i % 4]].ID)), pairs);
        }
        if (cup.Groups.Count > 0)
        {
            // Each group has three stages, so stage index 2 is their last and index 3 gives null.
            Assert.Equal(cup.Groups.Select(g => g.Stages[2]), cup.GetStageInGroups(2));
            Assert.Null(cup.GetStageInGroups(3));
        }
    }

    [Theory]
    [InlineData(TournamentType.Medium, 0, false)]
    [InlineData(TournamentType.Medium, 1, true)]
    [InlineData(TournamentType.Complete, 1, true)]
    public void CupUserKnockedOutEndsTheCupAndTellsWhetherTheGroupsWereCleared(TournamentType type, int groupGoals, bool through)
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        Competitions.CreateTournament(type, user);
        Tournament cup = Competitions.CurrentTournament;
        // A groupGoals of 0 loses all three group matches 0-1; a groupGoals of 1 wins them 1-0. A
        // team through the groups then loses its first knockout match 0-1.
        for (int stage = 0; stage < 3; stage++) PlayCup(groupGoals, 1 - groupGoals);

        Assert.Equal(through, cup.PlayerTeamStillContinueInTournamentAfterGroupPhase());
        if (through) PlayCup(0, 1);
        Assert.Equal(Phase.Ended, cup.CurrentPhase);
        Assert.Null(cup.GetNextMatchForUser());
        Assert.NotEqual(user, cup.GetWinner());
        Assert.Equal(through, cup.TheUserGotThroughTheGroupStage());
    }

    /// <summary>Whether the user goes on is read from the user's own group, whichever it is: level points are told
    /// apart by that group's goals. (The draw is random: cups are drawn until the user's group is not the first and
    /// has teams level on points.)</summary>
    [Fact]
    public void CupUserContinuesAfterTheGroupsOnlyWhenTopTwoOfTheirOwnGroup()
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        Tournament cup;
        League group;
        // The draw is repeated until the user's group is not the first and at least two of its
        // teams are level on points. Every user match is 0-0, so the goals of the other matches of
        // that group decide the order.
        do
        {
            Competitions.CreateTournament(TournamentType.Medium, user);
            cup = Competitions.CurrentTournament;
            for (int stage = 0; stage < 3; stage++) PlayCup(0, 0);
            group = cup.Groups.Single(g => g.Teams.Contains(user));
        }
        while (group == cup.Groups[0] || group.Clasification.Values.Distinct().Count() == 4);

        bool drawn = cup.GetRound(Phase.QuarterFinal).Any(m => m.ContainsTeam(user));
        // The user is drawn into the quarter-finals exactly when in the top two of their own
        // group.
        Assert.Equal(group.GetClasificationOfGroup(cup.Groups.IndexOf(group)).IndexOf(user) < 2, drawn);
        Assert.Equal(drawn, cup.PlayerTeamStillContinueInTournamentAfterGroupPhase());
    }

    [Fact]
    public void SurvivalBringsRivalsFromTheWeakestGroupToTheStrongestAndNeverTheUser()
    {
        Team user = Begin(Blackboard.GameMode.Survival);
        Competitions.CreateSurvival(user);
        Survival survival = Competitions.CurrentSurvival;
        List<Team> rivals = new List<Team>();
        // Every round's match has the user at home and a new rival, and it adds one to the round
        // count and the history.
        for (int round = 0; round < 45; round++)
        {
            Match match = survival.GetNewMatch();
            Assert.Equal(user, match.Local);
            Assert.NotEqual(user, match.Visitor);
            Assert.Equal(round + 1, survival.Round);
            rivals.Add(match.Visitor);
        }
        Assert.Equal(45, survival.Historic.Count);
        // The first 16 rounds draw four times from each group of five without rebuilding them.
        Assert.Equal(16, rivals.Take(16).Distinct().Count());
        // For the first 16 rounds, position mod 4 is checked to never lose strength. The rival of
        // round 0 is no stronger than the rival of round 5 (0 < 1), for example, so every block of
        // four rounds goes from the weakest group to the strongest.
        for (int a = 0; a < 16; a++)
            for (int b = 0; b < 16; b++)
                if (a % 4 < b % 4) Assert.True(rivals[a].Quality <= rivals[b].Quality, rivals[a].ID + " after " + rivals[b].ID);
    }

    [Fact]
    public void CupReadsBackWhatWasSavedAndARetryOfEitherCompetitionReadsItsBackup()
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(6, user);
        PlayLeague(1, 0);
        // The league's backup is taken after one 1-0 win. LoadBackup then undoes the 0-0 stage
        // played after it, back to one stage with 1 for, 0 against, 1 won and 0 draws.
        Competitions.CurrentLeague.Save("backup");
        string afterOne = Competitions.CurrentLeague.GetStringClasification();
        PlayLeague(0, 0);
        Competitions.CurrentLeague.LoadBackup();
        Assert.Equal(1, Competitions.CurrentLeague.CurrentStage);
        Assert.Equal(afterOne, Competitions.CurrentLeague.GetStringClasification());
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { "Favor", "Against", "Won", "Draw" }.Select(k => Stats(user)[k]));

        Blackboard.Instance.gameMode = Blackboard.GameMode.Tournament;
        Competitions.CreateTournament(TournamentType.Medium, user);
        PlayCup(2, 0);
        // The cup's backup is taken after its first group stage, and a second stage is played
        // after it.
        Competitions.CurrentTournament.Save("backup");
        string afterFirst = string.Join(";", Competitions.CurrentTournament.Groups.Select(g => g.GetStringClasification() + g.GetStageInString(0)));
        PlayCup(3, 0);
        string afterSecond = string.Join(";", Competitions.CurrentTournament.Groups.Select(g => g.GetStringClasification() + g.GetStageInString(1)));
        Restart();
        StartGame();
        // After the restart the cup is read from its main save: both played stages, the user's
        // team and the cup's type.
        Competitions.LoadTournament();
        Tournament cup = Competitions.CurrentTournament;
        Assert.Equal(user, cup.PlayerTeam);
        Assert.Equal(TournamentType.Medium, cup.Type);
        Assert.All(cup.Groups, g => Assert.Equal(2, g.CurrentStage));
        Assert.Equal(afterSecond, string.Join(";", cup.Groups.Select(g => g.GetStringClasification() + g.GetStageInString(1))));
        // LoadBackup brings every group back to its first stage and the classification saved with
        // the backup.
        cup.LoadBackup();
        Assert.All(Competitions.CurrentTournament.Groups, g => Assert.Equal(1, g.CurrentStage));
        Assert.Equal(afterFirst, string.Join(";", Competitions.CurrentTournament.Groups.Select(g => g.GetStringClasification() + g.GetStageInString(0))));
    }
}
