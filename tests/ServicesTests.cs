// The services the game calls through stand-ins: leaderboards and achievements, analytics, alerts, help desk and
// recording, tutorial, more apps, the online playground and the debug panel.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElmeNex.HeadSoccer.Social.Gaming;
using GameAnalyticsSDK;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>From the main menu to a friendly match's kick-off.</summary>
    static void StartFriendly()
    {
        // The eight-second wait after the play tap lets the match scene load before any goal is
        // tried.
        Player.Tap("Friendly Button");
        Player.Wait(1);
        Player.Tap("Play Friendly");
        Player.Wait(8);
    }

    /// <summary>A goal into the CPU's goal, the one across from the user's side, then the final whistle.</summary>
    static void WinTheMatch()
    {
        // The target goal depends on the user's side, Goal Right when the user plays on the left
        // and Goal Left otherwise, so the goal counts for the user on either side.
        Player.Touch("Ball", Live<PlayerController>().playerPosition == GameManager.SidePositions.Left ? "Goal Right" : "Goal Left");
        Player.Wait(70);
    }

    static void PlayFriendly()
    {
        StartFriendly();
        WinTheMatch();
    }

    static void OpenMainMenu()
    {
        // Goes from the start screen to the main menu; every test that plays a match calls this
        // first.
        Player.Tap("Play Button");
        Player.Wait(1);
    }

    [Fact]
    public void WinningAMatchSubmitsToTheBoardsAndUnlocksTheFirstVictoryByItsConfiguredId()
    {
        StartGame();
        OpenMainMenu();
        Assert.Null(Player.Find("PlayGames Button"));   // Play Games' own button is for the RFM_NGUI build only
        Player.Tap("League Button");
        Player.Wait(1);
        Player.Tap("Cup 1/Button");
        Player.Wait(1);
        // Before any league match is played there is no league ranking button.
        Assert.Null(Player.Find("Ranking League Button"));
        Player.Tap("Play League");
        Player.Wait(8);
        WinTheMatch();
        // One league win submits 1 to both boards, and the achievement is reported at 100, full
        // progress.
        Assert.Equal(new Dictionary<string, long> { { "leaderboard_top_scorer", 1 }, { "leaderboard_won_matches", 1 } }, PlayGamesPlatform.Instance.Scores);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["achievement_first_victory"]);
        Player.Tap("Score Panel/Back Button");
        Player.Wait(1);
        Player.Tap("League Table Menu/Back Button");
        Player.Wait(1);
        // After the win the league ranking button appears, but the cup one still does not.
        Assert.NotNull(Player.Find("Ranking League Button"));
        Assert.Null(Player.Find("Ranking Cup Button"));
        // No error may have been recorded by the engine during the whole run.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AnalyticsGetTheStartNavigationAndMatchEventsWithTheComputedValues()
    {
        StartGame();
        OpenMainMenu();
        PlayFriendly();
        // The first four events are the install, the app start, and the main menu's navigation and
        // progression events, in this order.
        Assert.Equal(new[] {
            "Design:Install:Consolehost", "Design:Start_app:1",
            "Design:Navigation:Main", "Progression:GAProgressionStatusStart:Menu:Main:Level_0",
        }, GameAnalytics.Events.Take(4));
        // From Start_Game on, events containing :PowerUp: are left out so the six match events can
        // be checked in order: the one goal scored is a source of 1, the none conceded a sink of
        // 0, and the win is logged with 1.
        Assert.Equal(new[] {
            "Design:Start_Game", "Progression:GAProgressionStatusStart:Friendly:Friendly:Level_0",
            "Resource:GAResourceFlowTypeSource:Goal:1:Game:Points", "Resource:GAResourceFlowTypeSink:Goal:0:Game:Points",
            "Design:End_Game:Win:1", "Progression:GAProgressionStatusComplete:Friendly:Friendly:Level_0:1",
        }, GameAnalytics.Events.SkipWhile(e => e != "Design:Start_Game").Where(e => !e.Contains(":PowerUp:")).Take(6));
        // A new player carries the Newbie custom dimension, and the friendly start also sends a
        // Google Analytics hit.
        Assert.Equal("Newbie", GameAnalytics.CustomDimension01);
        Assert.Contains("Interaccion|Jugar|Amistoso|0", GoogleAnalyticsV3.Hits);
    }

    [Fact]
    public void AnalyticsGetTheShopsPurchaseAndVideoEvents()
    {
        // The next Gems1 purchase is set to succeed at a price of 0,99 €, which the business event
        // reports as 99.
        GoogleIAB.SucceedNextPurchase(ProductID(IAP.Gems1), "0,99 €");
        StartGame();
        OpenMainMenu();
        Player.Tap("Shop Button");
        Player.Wait(1);
        Player.Tap("Gems 1/Button");
        Player.Wait(1);
        Player.Tap("Free Tab");
        // The fourth free offer on the Free tab leads to the video navigation event.
        Player.Tap("Free 4/Button");
        Player.Wait(1);
        Assert.Contains("Business::99:premiumCurrency:gems1:Shop", GameAnalytics.Events);
        Assert.Contains("Design:IAP:ShopMenu:gems1:OK", GameAnalytics.Events);
        Assert.Contains("Design:Navigation:Ad:Video:Shop", GameAnalytics.Events);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesTheAlertsTheShippedConfigurationAsksForAndComingBackCancelsThem()
    {
        StartGame();
        Engine.ApplicationPause(true);
        // Pausing schedules four alerts: one after a day, two after seven days and one after
        // fourteen, as 86400, 604800 and 1209600 seconds.
        Assert.Equal(new long[] { 86400, 604800, 604800, 1209600 }, EtceteraAndroid.scheduledNotifications.Select(n => n.secondsFromNow));
        Assert.All(EtceteraAndroid.scheduledNotifications, n => Assert.StartsWith("Player, ", n.subtitle));
        // Resuming cancels every scheduled alert.
        Engine.ApplicationPause(false);
        Assert.Empty(EtceteraAndroid.scheduledNotifications);
    }

    [Fact]
    public void TheHelpDeskShowsItsFaq()
    {
        StartGame();
        Player.Tap("SingletonEngagementManager.HelpshiftShowFAQs");
        // The SDK must be installed before the FAQ is shown, in this order.
        Assert.Equal(new[] { "install", "showFAQs" }, Helpshift.HelpshiftSdk.Calls);
    }

    [Fact]
    public void AMatchIsRecordedWhenVideoSharingIsOnAndItsSharingIsRewarded()
    {
        StartGame();
        OpenMainMenu();
        PlayFriendly();
        // Before the setting is switched on, a match records nothing, and the score panel offers
        // to enable sharing instead of a share button.
        Assert.Empty(Everyplay.Calls);
        Assert.Null(Player.Find("Everyplay Button/Share"));
        Assert.NotNull(Player.Find("Score Panel/Enable Everyplay"));
        Player.Tap("Score Panel/Back Button");
        Player.Wait(1);
        Player.Tap("Friendly Team Menu/Back Button");
        Player.Wait(1);
        Player.Tap("Settings Button");
        Player.Wait(1);
        // Ticking the Everyplay checkbox in the settings turns recording on for the next match.
        Player.Tap("Everyplay Checkbox");
        Player.Tap("Back Button");
        Player.Wait(1);
        PlayFriendly();
        Player.Tap("Share");
        // The second match is recorded from start to end with a thumbnail, and Share opens the
        // sharing modal; the match result is stored as Winner.
        Assert.Equal(new[] { "StartRecording", "TakeThumbnail", "StopRecording", "ShowSharingModal" }, Everyplay.Calls);
        Assert.Equal("Winner", Everyplay.Metadata["matchResult"]);
        // The gem balance is read before the reward is collected, so the reward is checked as
        // exactly one gem on top of it.
        int gems = Blackboard.Instance.gems;
        Player.Wait(1);
        Player.Tap("MessageGemWon(Clone)/Collect");
        Player.Wait(2);
        Assert.Equal(gems + 1, Blackboard.Instance.gems);
    }

    [Fact]
    public void TheTutorialShowsOnTheFirstMatchOnlyAndClosesWhenDone()
    {
        StartGame();
        OpenMainMenu();
        StartFriendly();
        // The first match opens the tutorial on the camera's panel, and closing it removes the
        // whole TutorialMenus object.
        Assert.NotNull(Player.Find("Camera/Panel/TutorialMenus(Clone)/Tutorial"));
        Player.Tap("TutorialComponent.CloseTutorial");
        Assert.Null(Player.Find("TutorialMenus(Clone)"));
        WinTheMatch();
        Player.Tap("Back Button");
        Player.Wait(1);
        // The second match reaches the main scene with no TutorialComponent left.
        StartFriendly();
        Assert.Equal("Main Scene", Application.loadedLevelName);
        Assert.Empty(Object.FindObjectsOfType<TutorialComponent>());
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]   // no feed can be fetched: the tiles stay blank and a press does nothing
    public void AMoreAppsTileShowsTheFeedsEntryAndOpensItsStoreLink(bool feedGiven)
    {
        StartGame();
        if (feedGiven)
        {
            // The feed gets one entry at position 0 and is marked as loaded before the menu opens.
            SingletonAlleRoMoreAppsManager feed = Singleton<SingletonAlleRoMoreAppsManager>.Instance;
            feed.moreAppsData.apps.Add(new Dictionary<string, string> { { "position", "0" }, { "icon", "https://apps.example/img/othergame.png" },
                { "urlStore", "market://details?id=other.game" }, { "bundleId", "other.game" }, { "name", "Other Game" } });
            feed.moreAppsDataLoaded = true;
        }
        OpenMainMenu();
        Player.Tap("More Apps Button");
        Player.Wait(1);
        // With the entry, tile one shows its name and tile two is gone; without a feed tile one's
        // name is empty and tile two stays.
        Assert.Equal(feedGiven ? "Other Game" : "", Player.Find("App One/Name").GetComponent<UILabel>().text);
        Assert.Equal(!feedGiven, Player.Find("App Two") != null);
        Player.Tap("App One");
        // The tap opens the entry's store link only when a feed exists; the analytics label
        // othergame equals the icon's file name without extension, not the name or the bundle id.
        Assert.Equal(feedGiven ? new[] { "market://details?id=other.game" } : new string[0], Application.openedURLs);
        Assert.Equal(feedGiven, GameAnalytics.Events.Contains("Design:Navigation:MoreApps:othergame"));
    }

    [Fact]
    public void AFoundMatchOpensTheOnlinePlaygroundWhereTheCubeMovesOnTheOtherPlayersMove()
    {
        StartGame();
        MultiplayerManager multiplayer = MultiplayerManager.Instance;   // the matchmaking service's calls:
        // The rival is reported connected and listed before the found-match call with 2 players,
        // which loads the online playground.
        multiplayer.playerConnected("rival");
        multiplayer.playersConnected = new[] { "rival" };
        multiplayer.matchmakerFoundMatch(2);
        Player.Wait(1);
        Assert.Equal("Scene Online Playground", Application.loadedLevelName);
        Assert.Null(Player.Find("Cube").GetComponent<OnlineComponent>());   // an offline game drops it
        // Each move of the other player shifts the cube one unit: one Right leaves it at
        // Vector3.right, and two Lefts then bring it to Vector3.left.
        multiplayer.Right("rival");
        Assert.Equal(Vector3.right, Player.Find("Cube").transform.position);
        multiplayer.Left("rival");
        multiplayer.Left("rival");
        Assert.Equal(Vector3.left, Player.Find("Cube").transform.position);
    }

    [Fact]
    public void TheDebugPanelsButtonsLoadTeamsMakeAndLoadChallengesAndPlayACupAndSurvival()
    {
        StartGame();
        Player.Tap("Load Teams JSON");
        // Loading gives 32 teams, and Create League writes UserStats.json with one goal scored.
        Assert.Equal(32, CompetitionManager.Instance.Teams.Count);
        Player.Tap("Create League");
        Assert.Contains("\"GoalsScored\":\"1\"", File.ReadAllText(Path.Combine(dataPath, "UserStats.json")));
        // Challenges and the tournament are cleared before each load, so the counts checked
        // afterwards can only come from the load.
        ChallengeManager.Instance.Challenges = null;
        Player.Tap("Load League");
        Assert.Equal(6, ChallengeManager.Instance.Challenges["FCB"].Count);
        Player.Tap("Create Tournament");
        Assert.Equal(32, CompetitionManager.Instance.CurrentTournament.Teams.Count);
        Player.Tap("Simulate Tournament");
        Player.Tap("Save Tournament");
        CompetitionManager.Instance.CurrentTournament = null;
        Player.Tap("Load Tournament");
        // After Simulate and Save, the reloaded tournament's first group is at stage 1; Simulate
        // Match then puts the survival at round 1.
        Assert.Equal(1, CompetitionManager.Instance.CurrentTournament.Groups[0].CurrentStage);
        Player.Tap("Simulate Match");
        Assert.Equal(1, CompetitionManager.Instance.CurrentSurvival.Round);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData("LeaderBoard", "wonmatches", "7", "leaderboard_won_matches")]
    [InlineData("LeaderBoard", "firstVictory", "7", null)]      // an achievement's name is no board
    [InlineData("LeaderBoard", "bestkeeper", "7", null)]        // a name not in the config is refused
    [InlineData("LeaderBoard", "wonmatches", "12.5", null)]     // a score must be a whole number
    [InlineData("Achievement", "firstGoal", null, "achievement_first_goal")]
    [InlineData("Achievement", "woncups", null, null)]
    public void TheConfigIsLookedUpByCommonNameAndType(string type, string name, string value, string reportedId)
    {
        StartGame();
        // Each case builds a fresh social object and makes one call; the ids of the reported
        // scores and achievements together must be exactly the expected one, or none.
        ISocialGaming social = SocialGamingFactory.Build();
        if (type == "LeaderBoard") social.SubmitToLeaderBoard(name, value);
        else social.UnlockAchievement(name);
        Assert.Equal(reportedId == null ? new string[0] : new[] { reportedId }, PlayGamesPlatform.Instance.Scores.Keys.Concat(PlayGamesPlatform.Instance.Achievements.Keys));
    }

    [Theory]
    [InlineData(true, false)]    // nobody signed in
    [InlineData(false, true)]    // the local copy is unreadable, so the shipped default is not read either
    public void NothingIsReportedWithoutASignedInUserAndAConfig(bool config, bool signedIn)
    {
        // An empty SocialGamingSave.json gives a local copy that cannot be read.
        if (!config) File.WriteAllText(Path.Combine(dataPath, "SocialGamingSave.json"), "");
        ISocialGaming social = SocialGamingFactory.Build();
        if (signedIn) social.LoginToService();
        social.UnlockAchievement("firstVictory");
        // This call passes the score as an int, where the other tests pass it as a string.
        social.SubmitToLeaderBoard("wonmatches", 3);
        Assert.Empty(PlayGamesPlatform.Instance.Scores);
        Assert.Empty(PlayGamesPlatform.Instance.Achievements);
    }

    static string Save(int version, string boardId)
    {
        // Builds a config with a version and one LeaderBoard entry for wonmatches whose board id
        // names its source, so the reported score key shows which copy was used.
        return "{\"version\":" + version + ",\"socialGamingConfig\":[{\"commonName\":\"wonmatches\",\"googleID\":\"" + boardId + "\",\"type\":\"LeaderBoard\"}]}";
    }

    [Theory]
    [InlineData(3, 3, "server")]    // an equal version replaces the local copy
    [InlineData(3, 2, "local")]     // an older one is dropped
    [InlineData(0, 1, "server")]    // 0: no local copy, so the shipped default (version 1) is replaced
    [InlineData(3, -1, "local")]    // -1: nothing can be fetched
    public void TheServerCopyReplacesTheLocalOneWhenItsVersionIsEqualOrHigher(int local, int server, string kept)
    {
        string stored = Path.Combine(dataPath, "SocialGamingSave.json");
        // A local version of 0 writes no file, and a server version of -1 serves nothing.
        if (local > 0) File.WriteAllText(stored, Save(local, "local"));
        if (server >= 0) WWW.served["https://socialgaming.example/v2/app/SocialGamingSave.json"] = Save(server, "server");
        ISocialGaming social = SocialGamingFactory.Build();
        social.LoginToService();
        // One frame lets the download finish before the score is submitted.
        Engine.Frame();
        social.SubmitToLeaderBoard("wonmatches", 5);
        Assert.Equal(new[] { kept }, PlayGamesPlatform.Instance.Scores.Keys);
        // The file on disk must hold the server copy exactly when the server copy was kept.
        Assert.Equal(kept == "server", File.Exists(stored) && File.ReadAllText(stored).Contains("server"));
    }

    [Theory]
    [InlineData(false, true)]    // the stored server config asks for no alerts
    [InlineData(true, false)]    // the player switched alerts off in the settings
    public void NoAlertsAreScheduledUnlessTheServerAsksAndThePlayerAllows(bool serverSchedules, bool alertsOn)
    {
        // Each case switches off one condition, the server config or the player's setting, and
        // either one leaves the pause with nothing scheduled.
        if (!serverSchedules) File.WriteAllText(Path.Combine(dataPath, "ServerDataSave.json"), "{\"scheduleLocalAlerts\":false}");
        StartGame();
        if (!alertsOn)
        {
            OpenMainMenu();
            Player.Tap("Settings Button");
            Player.Wait(1);
            Player.Tap("Alerts Checkbox");
        }
        Engine.ApplicationPause(true);
        Assert.Empty(EtceteraAndroid.scheduledNotifications);
    }
}
