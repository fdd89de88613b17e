// The competitions' part of "Menu Scene": the league and cup menus with their nine slots ("Cup 1".."Cup 9", each a
// CupPrefab whose "Button" chooses that slot; the main menu's League and Tournament Buttons refresh the slots through
// LeaguePanel.LeagueInitializer and TournamentPanel.TournamentInitializer), the league table (ClasificationPanel over
// TeamDataPrefab rows), the cup table (TournamentFinalsPanel's bracket), the previous league: its group tables ("Group
// 1".."Group 8", four TeamDataPrefab rows each, TournamentPreviousLeaguePanel) and the round of 16 drawn from them
// (RoundOf16Panel), the cup's ranking tables (the same group tables and bracket), the prize (its slide-in ends in
// ViewDidAppear), the play button of the next survival round on the team menu a won survival match goes back to, and
// the team challenge: the clubs' emblems (Prefabs/EditorEmblems, one ChallengeTeamSelector each), the versus cards,
// the two scores and the podium. Its prefabs: CupPrefab, TeamDataPrefab, EditorEmblems and the two team challenge
// result pop-ups, closed through their "OK" button.
using UnityEngine;

public static partial class Scenes
{
    static partial void CompetitionMenus(MenuHud hud, MenuManager manager)
    {
        manager.leaguePanel = hud.leagueMenu.AddComponent<LeaguePanel>();
        manager.leagueCupScrollViewGrid = Grid(hud.leagueMenu.transform, "Cups");
        Slots(manager.leagueCupScrollViewGrid.transform, MenuHudInput.MenuHudButtonTypes.League1);
        GameObject leagueButton = hud.mainMenu.transform.Find("Menu Buttons/League Button").gameObject;
        OnClick(leagueButton.AddComponent<UIButton>().gameObject, manager.leaguePanel, "LeagueInitializer");
        Button(hud.leagueMenu.transform, "Back Button", MenuTypes.Back);

        manager.tournamentPanel = hud.tournamentMenu.AddComponent<TournamentPanel>();
        manager.tournamentCupScrollViewGrid = Grid(hud.tournamentMenu.transform, "Cups");
        manager.tournamentCupScrollViewGrid.AddComponent<UIGrid>().cellWidth = 300;
        Slots(manager.tournamentCupScrollViewGrid.transform, MenuHudInput.MenuHudButtonTypes.Tournament1);
        GameObject tournamentButton = hud.mainMenu.transform.Find("Menu Buttons/Tournament Button").gameObject;
        OnClick(tournamentButton.AddComponent<UIButton>().gameObject, manager.tournamentPanel, "TournamentInitializer");
        Button(hud.tournamentMenu.transform, "Back Button", MenuTypes.Back);

        hud.leagueTableMenu.AddComponent<ClasificationPanel>();
        manager.leagueTableScrollViewGrid = Grid(hud.leagueTableMenu.transform, "Table");
        Button(hud.leagueTableMenu.transform, "Back Button", MenuTypes.Back);

        hud.tournamentTableMenu.AddComponent<TournamentTablePanel>();
        Bracket(Make("Finals", hud.tournamentTableMenu.transform, typeof(TournamentFinalsPanel)).transform);
        Button(hud.tournamentTableMenu.transform, "Back Button", MenuTypes.Back);
        GroupTables(hud.tournamentPreviousLeagueMenu);
        RoundOf16(hud.tournamentPreviousLeagueMenu);
        Button(hud.tournamentPreviousLeagueMenu.transform, "Back Button", MenuTypes.Back);

        // The cup's rankings, opened from the team menu: its group tables, or past the groups its round of 16 and bracket.
        GroupTables(hud.rankingCupGroupsMenu);
        RoundOf16(hud.rankingCupPlayoffMenu);
        Bracket(Make("Finals", hud.rankingCupPlayoffMenu.transform, typeof(TournamentFinalsPanel)).transform);

        PlayButton(hud.friendlyTeamMenu.transform, "Play Survival", Blackboard.GameMode.Survival);
        PrizeMenu(hud.prizeMenu);
        TeamChallengeMenus(hud);
    }

    /// <summary>A cup of 32's round of 16: "Match 1".."Match 8", which RoundOf16Panel fills.</summary>
    static void RoundOf16(GameObject menu)
    {
        Transform round = Make("Round Of 16", menu.transform, typeof(RoundOf16Panel)).transform;
        for (int i = 1; i <= 8; i++) Slot(round, "Match " + i);
    }

    /// <summary>A cup's group tables, "Group 1".."Group 8" of four rows each, which TournamentPreviousLeaguePanel fills.</summary>
    static void GroupTables(GameObject menu)
    {
        menu.AddComponent<TournamentPreviousLeaguePanel>();
        for (int g = 1; g <= 8; g++)
        {
            Transform group = Make("Group " + g, menu.transform).transform;
            for (int i = 1; i <= 4; i++)
            {
                GameObject row = TeamDataPrefab();
                row.name = "Team " + i;
                row.transform.parent = group;
            }
        }
    }

    /// <summary>The nine slots of a league or cup menu, the first choosing the slot of that button type.</summary>
    static void Slots(Transform grid, MenuHudInput.MenuHudButtonTypes first)
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject cup = CupPrefab();
            cup.name = "Cup " + (i + 1);
            cup.transform.parent = grid;
            cup.transform.Find("Button").GetComponent<MenuHudInput>().buttonType = first + i;
        }
    }

    /// <summary>A league or cup slot: its button and name, teams, prize, won stamp, lock and cup picture.</summary>
    static GameObject CupPrefab()
    {
        GameObject cup = Make("CupPrefab", null, typeof(BoxCollider));
        cup.GetComponent<BoxCollider>().size = new Vector3(300, 400, 0);
        Label("Label", Make("Button", cup.transform, typeof(MenuHudInput)).transform);
        Label("Label Matches", cup.transform);
        Label("Label Coins", cup.transform);
        Make("Stamp", cup.transform);
        Make("Lock", cup.transform);
        Make("Cup", cup.transform, typeof(UITexture));
        return cup;
    }

    /// <summary>A row of the league table.</summary>
    static GameObject TeamDataPrefab()
    {
        GameObject row = Make("TeamDataPrefab", null, typeof(BoxCollider));
        row.GetComponent<BoxCollider>().size = new Vector3(600, 40, 0);
        foreach (string column in new[] { "Position", "Name", "Played", "Won", "Draw", "Lost", "Favor", "Against", "Points" })
            Label(column, row.transform);
        Make("SpriteBackground", row.transform, typeof(UITexture));
        return row;
    }

    /// <summary>The knockout bracket: quarter-finals, semi-finals and final, the paths of the user's way, the prize and the cup's name.</summary>
    static void Bracket(Transform finals)
    {
        foreach (string slot in new[] { "Quarter 1", "Quarter 2", "Quarter 3", "Quarter 4", "Semi 1", "Semi 2", "Final" }) Slot(finals, slot);
        foreach (string path in new[] { "QF1", "QF2", "QF3", "QF4", "SF1", "SF2" }) Make("Path " + path + " Black", finals);
        Label("Money", Make("Reward", finals).transform);
        Label("Label", Make("Cup", finals).transform);
    }

    /// <summary>A match of a bracket: each team's emblem, name and score, and the background marking the user's match.</summary>
    static void Slot(Transform parent, string name)
    {
        Transform match = Make(name, parent).transform;
        foreach (string team in new[] { "Team 1", "Team 2" })
        {
            Transform side = Make(team, match).transform;
            Make("Emblem", side, typeof(UITexture));
            Label("Name", side);
            Label("Score", side);
        }
        Make("SpriteBackground", match, typeof(UISprite));
    }

    static void PrizeMenu(GameObject menu)
    {
        PrizePanel prize = menu.AddComponent<PrizePanel>();
        prize.title = Label("Title", menu.transform).gameObject;
        prize.category = Label("Category", menu.transform).gameObject;
        prize.coins = Label("Coins", menu.transform).gameObject;
        prize.assetController = Make("Winner Elements", menu.transform, typeof(WinnerElementAssetsController)).GetComponent<WinnerElementAssetsController>();
        menu.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(prize, "ViewDidAppear"));
        Button(menu.transform, "Back Button", MenuTypes.Back);
    }

    /// <summary>The team challenge: the clubs' emblems (first menu), the versus cards with Play (second menu), the two scores and the podium.</summary>
    static void TeamChallengeMenus(MenuHud hud)
    {
        Transform menu = hud.teamChallengeMenu.transform;
        TeamChallengeMenusController controller = hud.teamChallengeMenu.AddComponent<TeamChallengeMenusController>();
        controller.firstMenu = Make("Clubs", menu);
        controller.firstMenu.AddComponent<TeamsDisplayer>();
        Make("Emblems", controller.firstMenu.transform);
        controller.secondMenu = Make("Versus", menu, typeof(TweenPosition));
        controller.secondMenu.SetActive(false);
        TeamChallengueEmblemToJoinLoader cards = hud.teamChallengeMenu.AddComponent<TeamChallengueEmblemToJoinLoader>();
        Transform versus = controller.secondMenu.transform;
        cards.playerLabel = Label("Player Team", versus);
        cards.oponentLabel = Label("Opponent Team", versus);
        PlayButton(versus, "Play Team Challenge", Blackboard.GameMode.TeamChallenge);
        // Back also brings the club list back, so another club can be picked next time.
        GameObject back = Button(menu, "Back Button", MenuTypes.Back);
        back.AddComponent<UIButton>();
        OnClick(back, controller, "BackButtonPressed");

        TeamChallengeScoreMenuController scores = hud.teamChallengeScoreMenu.AddComponent<TeamChallengeScoreMenuController>();
        Transform score = hud.teamChallengeScoreMenu.transform;
        scores.scorePlayerLabel1 = Label("Player Score 1", score);
        scores.scoreCpuLabel1 = Label("CPU Score 1", score);
        scores.scorePlayerLabel2 = Label("Player Score 2", score);
        scores.scoreCpuLabel2 = Label("CPU Score 2", score);
        scores.playerTeamLabel = Label("Player Team", score);
        scores.cpuTeamLabel = Label("CPU Team", score);
        Button(score, "Back Button", MenuTypes.Back);

        TeamChallengePodiumMenuController podium = hud.teamChallengePodiumMenu.AddComponent<TeamChallengePodiumMenuController>();
        podium.player = PlayerFigure(hud.teamChallengePodiumMenu.transform, "Podium Player", typeof(PlayerLoader));
        podium.playerLoader = podium.player.GetComponent<PlayerLoader>();
        podium.playerAnimator = podium.player.GetComponent<Animator>();
        podium.botLabel = Label("Result", hud.teamChallengePodiumMenu.transform);
        Button(hud.teamChallengePodiumMenu.transform, "Back Button", MenuTypes.Back);
    }

    static partial void RegisterCompetitionPrefabs()
    {
        Engine.prefabs["Prefabs/CupPrefab"] = CupPrefab;
        Engine.prefabs["Prefabs/TeamDataPrefab"] = TeamDataPrefab;
        Engine.prefabs["Prefabs/EditorEmblems"] = () =>
        {
            GameObject emblems = Make("EditorEmblems");
            // The valid teams only, as the game's own team choices skip the others.
            foreach (string team in MenuManager.Instance.teamsIdList.FindAll(id => CompetitionManager.Instance.GetTeamWithID(id).isValid))
            {
                GameObject emblem = Make("Emblem " + team, emblems.transform, typeof(UITexture), typeof(BoxCollider), typeof(ChallengeTeamSelector));
                emblem.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Teams/" + team + "_Emblem");
            }
            return emblems;
        };
        foreach (string name in new[] { "MessageTeamChallengeResult", "MessageTeamChallengeLost" })
            Engine.prefabs["Prefabs/Messages/" + name] = () =>
            {
                GameObject go = Popup(typeof(MessageTeamChallengeComponent));
                MessageTeamChallengeComponent result = go.GetComponent<MessageTeamChallengeComponent>();
                result.title = Label("Title", go.transform);
                result.matches = Label("Matches", go.transform);
                result.state = Label("State", go.transform);
                Answer(go.transform, "OK", "CloseMessage");
                return go;
            };
    }
}
