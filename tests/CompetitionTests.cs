// Competitions: the league, cup, survival and challenge rules the menu's jobs rest on, through CompetitionManager,
// League, Tournament, Survival and ChallengeManager as the menu and the match's end call them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CompetitionTests : GameTest
{
    static CompetitionManager Competitions { get { return CompetitionManager.Instance; } }

    /// <summary>The menu running in that mode (MenuManager.Awake loads the roster); gives the user's team.</summary>
    static Team Begin(Blackboard.GameMode mode)
    {
        StartGame();
        Blackboard.Instance.gameMode = mode;
        return Competitions.GetTeamWithID("FCB");
    }

    /// <summary>The user's next league match ends with that score, handed on as GameManager.SimulateCompetitionIfNeeded does.</summary>
    static void PlayLeague(int user, int cpu)
    {
        Match match = Competitions.CurrentLeague.GetNextMatchForUser();
        match.ScoreLocal = user;
        match.ScoreVisitor = cpu;
        Competitions.SimulateLeague(match);
    }

    /// <summary>The user's next cup match ends with that score; gives the phase it was played in.</summary>
    static Phase PlayCup(int user, int cpu)
    {
        Phase phase = Competitions.CurrentTournament.CurrentPhase;
        Match match = Competitions.CurrentTournament.GetNextMatchForUser();
        match.ScoreLocal = user;
        match.ScoreVisitor = cpu;
        Competitions.SimulateTournament(match);
        return phase;
    }

    /// <summary>The roster holds 23 teams; a cup of 32 needs nine more.</summary>
    static void RosterOf32()
    {
        for (int i = 0; i < 9; i++)
            Competitions.Teams.Add(new Team { ID = "X" + i, Name = "EXTRA " + i, Quality = 0.1f * i, isValid = true });
    }

    /// <summary>Consecutive teams paired into matches, each pair in a fixed order (the user's match is turned to play at home).</summary>
    static string[] Pairs(IEnumerable<string> ids)
    {
        List<string> list = ids.ToList();
        return Enumerable.Range(0, list.Count / 2).Select(k => string.Join("-", new[] { list[2 * k], list[2 * k + 1] }.OrderBy(id => id))).ToArray();
    }

    static Dictionary<string, int> Stats(Team team) { return Competitions.CurrentLeague.teamDataInTheCurrentLeague[team.ID]; }

    [Theory]
    [InlineData(4)]
    [InlineData(6)]
    [InlineData(12)]
    [InlineData(20)]
    public void LeagueFixturesPairEachTwoTeamsOnceAndEveryTeamEachStage(int size)
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(size, user);
        League league = Competitions.CurrentLeague;

        Assert.Equal(size, league.Teams.Distinct().Count());
        Assert.Contains(user, league.Teams);
        Assert.Equal(size - 1, league.Stages.Count);
        foreach (List<Match> stage in league.Stages)
            Assert.Equal(league.Teams.OrderBy(t => t.ID), stage.SelectMany(m => new[] { m.Local, m.Visitor }).OrderBy(t => t.ID));
        var pairs = league.Stages.SelectMany(s => s).Select(m => string.Join("-", new[] { m.Local.ID, m.Visitor.ID }.OrderBy(id => id)));
        Assert.Equal(size * (size - 1) / 2, pairs.Distinct().Count());
    }

    [Fact]
    public void LeagueTableCountsPointsAndGoalsAndOrdersByPointsThenGoalDifferenceGoalsForAndAgainst()
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(10, user);
        League league = Competitions.CurrentLeague;
        int[][] results = { new[] { 2, 2 }, new[] { 1, 0 }, new[] { 0, 3 } };
        for (int stage = 0; stage < league.Stages.Count; stage++)
        {
            PlayLeague(results[stage % 3][0], results[stage % 3][1]);

            Assert.Equal(stage + 1, league.CurrentStage);
            foreach (Team team in league.Teams)
            {
                Assert.Equal(stage + 1, Stats(team)["Won"] + Stats(team)["Draw"] + Stats(team)["Lost"]);
                Assert.Equal(3 * Stats(team)["Won"] + Stats(team)["Draw"], league.Clasification[team.Name]);
            }
            Assert.Equal(league.Teams.Sum(t => Stats(t)["Favor"]), league.Teams.Sum(t => Stats(t)["Against"]));
            List<Team> table = league.GetClasification();
            for (int i = 0; i + 1 < table.Count; i++)
            {
                var rank = new[] { table[i], table[i + 1] }.Select(t => new[] { league.Clasification[t.Name], Stats(t)["Favor"] - Stats(t)["Against"], Stats(t)["Favor"], -Stats(t)["Against"] }).ToList();
                int first = Enumerable.Range(0, 4).FirstOrDefault(k => rank[0][k] != rank[1][k], -1);
                Assert.True(first < 0 || rank[0][first] > rank[1][first], string.Join(",", rank[0]) + " above " + string.Join(",", rank[1]));
            }
        }
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Won", "Draw", "Lost" }.Select(k => Stats(user)[k] / 3));
    }

    [Theory]
    [InlineData(TournamentType.Light, new[] { Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    [InlineData(TournamentType.Medium, new[] { Phase.GroupStage, Phase.GroupStage, Phase.GroupStage, Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    [InlineData(TournamentType.Complete, new[] { Phase.GroupStage, Phase.GroupStage, Phase.GroupStage, Phase.RoundOf16, Phase.QuarterFinal, Phase.SemiFinal, Phase.Final })]
    public void CupPairsGroupWinnersAndThenRoundWinnersUpToTheFinal(TournamentType type, Phase[] phases)
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        if (type == TournamentType.Complete) RosterOf32();
        Competitions.CreateTournament(type, user);
        Tournament cup = Competitions.CurrentTournament;
        int size = new Dictionary<TournamentType, int> { { TournamentType.Light, 8 }, { TournamentType.Medium, 16 }, { TournamentType.Complete, 32 } }[type];
        Assert.Equal(size, cup.Teams.Distinct().Count());
        Assert.Contains(user, cup.Teams);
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
            Assert.Equal(8 >> ((int)rounds[r] - 1), round.Count);
            string[] pairs = Pairs(round.SelectMany(m => new[] { m.Local.ID, m.Visitor.ID }));
            if (r > 0)
                Assert.Equal(Pairs(cup.GetRound(rounds[r - 1]).Select(m => m.Winner)), pairs);
            else if (entrants != null)
                Assert.Equal(Pairs(Enumerable.Range(0, entrants.Count).Select(i => entrants[i / 4 * 4 + new[] { 0, 3, 1, 2 }[i % 4]].ID)), pairs);
        }
        if (cup.Groups.Count > 0)
        {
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
        if (type == TournamentType.Complete) RosterOf32();
        Competitions.CreateTournament(type, user);
        Tournament cup = Competitions.CurrentTournament;
        for (int stage = 0; stage < 3; stage++) PlayCup(groupGoals, 1 - groupGoals);

        Assert.Equal(through, cup.PlayerTeamStillContinueInTournamentAfterGroupPhase());
        if (through) PlayCup(0, 1);
        Assert.Equal(Phase.Ended, cup.CurrentPhase);
        Assert.Null(cup.GetNextMatchForUser());
        Assert.NotEqual(user, cup.GetWinner());
        Assert.Equal(through, cup.TheUserGotThroughTheGroupStage());
    }

    [Fact]
    public void CupUserContinuesAfterTheGroupsOnlyWhenTopTwoOfTheirOwnGroup()
    {
        Team user = Begin(Blackboard.GameMode.Tournament);
        for (int cups = 0; cups < 30; cups++)
        {
            Competitions.CreateTournament(TournamentType.Medium, user);
            Tournament cup = Competitions.CurrentTournament;
            for (int stage = 0; stage < 3; stage++) PlayCup(Random.Range(0, 3), Random.Range(0, 3));

            League group = cup.Groups.Single(g => g.Teams.Contains(user));
            bool drawn = cup.GetRound(Phase.QuarterFinal).Any(m => m.ContainsTeam(user));
            Assert.Equal(group.GetClasificationOfGroup(cup.Groups.IndexOf(group)).IndexOf(user) < 2, drawn);
            Assert.Equal(drawn, cup.PlayerTeamStillContinueInTournamentAfterGroupPhase());
        }
    }

    [Fact]
    public void SurvivalBringsRivalsFromTheWeakestGroupToTheStrongestAndNeverTheUser()
    {
        Team user = Begin(Blackboard.GameMode.Survival);
        Competitions.CreateSurvival(user);
        Survival survival = Competitions.CurrentSurvival;
        List<Team> rivals = new List<Team>();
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
        for (int a = 0; a < 16; a++)
            for (int b = 0; b < 16; b++)
                if (a % 4 < b % 4) Assert.True(rivals[a].Quality <= rivals[b].Quality, rivals[a].ID + " after " + rivals[b].ID);
    }

    [Fact]
    public void LeagueAndCupReadBackWhatWasSavedAndARetryReadsTheBackup()
    {
        Team user = Begin(Blackboard.GameMode.League);
        Competitions.CreateLeague(6, user);
        PlayLeague(1, 0);
        Competitions.CurrentLeague.Save("backup");
        string afterOne = Competitions.CurrentLeague.GetStringClasification();
        PlayLeague(0, 0);
        string afterTwo = Competitions.CurrentLeague.GetStringClasification() + Competitions.CurrentLeague.GetStageInString(1);
        Blackboard.Instance.gameMode = Blackboard.GameMode.Tournament;
        Competitions.CreateTournament(TournamentType.Medium, user);
        PlayCup(2, 0);
        Competitions.CurrentTournament.Save("backup");
        PlayCup(3, 0);
        string cup = string.Join(";", Competitions.CurrentTournament.Groups.Select(g => g.GetStringClasification() + g.CurrentStage));

        Restart();
        StartGame();
        Competitions.LoadLeague();
        Competitions.LoadTournament();
        League league = Competitions.CurrentLeague;
        Tournament tournament = Competitions.CurrentTournament;
        Assert.Equal(user, league.PlayerTeam);
        Assert.Equal(2, league.CurrentStage);
        Assert.Equal(afterTwo, league.GetStringClasification() + league.GetStageInString(1));
        Assert.Equal(3, Stats(user)["Favor"] + Stats(user)["Draw"] + Stats(user)["Won"]);
        Assert.Equal(user, tournament.PlayerTeam);
        Assert.Equal(TournamentType.Medium, tournament.Type);
        Assert.Equal(cup, string.Join(";", tournament.Groups.Select(g => g.GetStringClasification() + g.CurrentStage)));

        league.LoadBackup();
        tournament.LoadBackup();
        Assert.Equal(1, Competitions.CurrentLeague.CurrentStage);
        Assert.Equal(afterOne, Competitions.CurrentLeague.GetStringClasification());
        Assert.All(Competitions.CurrentTournament.Groups, g => Assert.Equal(1, g.CurrentStage));
        Assert.Equal(Phase.GroupStage, Competitions.CurrentTournament.CurrentPhase);
    }

    [Fact]
    public void ChallengesCompletedAgainstATeamAreKeptAcrossARestart()
    {
        Team rival = Begin(Blackboard.GameMode.Friendly);
        List<Challenge> challenges = ChallengeManager.Instance.GetChallengesForTeam(rival);
        Assert.Equal(Enumerable.Range(0, 6).Select(i => (ChallengeType)i), challenges.Select(c => c.Type));
        challenges[3].Completed = true;
        ChallengeManager.Instance.SaveChallengesForTeam(rival, challenges);

        Restart();
        StartGame();
        Assert.Equal(new[] { false, false, false, true, false, false }, ChallengeManager.Instance.GetChallengesForTeam(rival).Select(c => c.Completed));
        Assert.Equal(Competitions.Teams.Count, ChallengeManager.Instance.Challenges.Count);
    }
}
