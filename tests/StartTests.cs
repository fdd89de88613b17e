// The start: splash to main menu, menu navigation, settings and language, and the first-run rules they rest on.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through Player taps and waits, then asserts on live objects such as
/// the MenuHud, Blackboard and SoundManager. Tests that span two launches call Restart and then
/// StartGame again.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Live is called on every read instead of being cached, so a read after Restart or a scene
    /// load never reuses a reference taken before it.
    /// </summary>
    static MenuHud Hud { get { return Live<MenuHud>(); } }

    /// <summary>Starts the game and taps the splash's play button through to the main menu.</summary>
    static void ToMainMenu()
    {
        StartGame();
        Player.Tap("Play Button");
        // The one-second wait after each menu tap gives the switch time to complete before a
        // caller reads Hud.currentMenu.
        Player.Wait(1);
    }

    /// <summary>
    /// Reaches settings by way of the splash and the main menu, so every test that uses it starts
    /// from a fresh game.
    /// </summary>
    static void ToSettings()
    {
        ToMainMenu();
        Player.Tap("Settings Button");
        Player.Wait(1);
    }

    /// <summary>
    /// A checkbox counts as ticked only while its Checkmark child can be found, so this reads what
    /// is shown, not the setting behind it.
    /// </summary>
    static bool Checked(string checkbox) { return Player.Find(checkbox + "/Checkmark") != null; }

    [Fact]
    public void DataUtilsStoresAndRetrievesUnderThePersistentFolder()
    {
        // The stored text must come back unchanged under the same key, and a key never stored must
        // give null.
        DataUtils.Store("{\"a\":1}", "Sample");
        Assert.Equal("{\"a\":1}", DataUtils.Retrieve("Sample"));
        Assert.Null(DataUtils.Retrieve("Missing"));
    }

    [Fact]
    public void TheSplashShowsTheFirstRunsCoinsAndGemsAndItsPlayButtonLeadsToTheMainMenu()
    {
        StartGame();
        // After eight seconds the splash must still be current, and the play button's fade must
        // target full opacity.
        Player.Wait(8);
        Assert.Same(Hud.splashMenu, Hud.currentMenu);
        Assert.Equal(1f, Player.Find("Play Button").GetComponent<TweenAlpha>().to);
        // The expected text has the 500-coin line followed directly by the 10-gem line, so both
        // first-run values and their order are checked at once.
        Assert.Contains("UI Root/Information Panel/Coins: 500\nUI Root/Information Panel/Gems: 10\n", Player.Show());

        Player.Tap("Play Button");
        Player.Wait(1);
        Assert.Same(Hud.mainMenu, Hud.currentMenu);
        // Any error logged during the splash or the switch fails the test, even though the main
        // menu was reached.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LaterRunsReadTheSavedCoinsAndGemsBackAndCountTheLaunch()
    {
        StartGame();
        Blackboard.Instance.coins += 250;
        Blackboard.Instance.gems += 5;
        // 500 + 250 gives 750 coins and 10 + 5 gives 15 gems. UpdatePlayerInformation runs before
        // Restart, so these totals are what the second launch reads back.
        Blackboard.Instance.UpdatePlayerInformation();

        Restart();
        StartGame();
        Assert.Contains("Coins: 750\nUI Root/Information Panel/Gems: 15\n", Player.Show());
        // Both StartGame calls count a launch, and the count survives Restart, so it reads 2.
        Assert.Equal(2, EncryptedPlayerPrefs.GetInt("appStartedCounter"));
    }

    [Fact]
    public void AMenuButtonOpensItsMenuBackReturnsAndTheMainMenuSetsItsDemoGoing()
    {
        ToMainMenu();
        Rigidbody2D ball = Player.Find("Menu Ball").GetComponent<Rigidbody2D>();
        // On the main menu the ball is not kinematic, and it must turn kinematic while settings is
        // open.
        Assert.False(ball.isKinematic);

        Player.Tap("Settings Button");
        Player.Wait(1);
        Assert.Same(Hud.settingsMenu, Hud.currentMenu);
        // The stack holds three entries once settings opens after the splash and the main menu.
        Assert.Equal(3, Hud.menuStack.Count);
        Assert.True(ball.isKinematic);

        Player.Tap("Settings Menu/Back Button");
        Player.Wait(1);
        Assert.Same(Hud.mainMenu, Hud.currentMenu);
        // Going back must deactivate the settings menu, not only change currentMenu, and must make
        // the ball non-kinematic again.
        Assert.False(Hud.settingsMenu.activeSelf);
        Assert.False(ball.isKinematic);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SettingsCheckboxesMuteAndAreStoredForTheNextRun()
    {
        ToSettings();
        // The checkbox taps need no wait: their effects are asserted at once.
        Player.Tap("Sounds Checkbox");
        Player.Tap("Music Checkbox");
        Player.Tap("Alerts Checkbox");
        Assert.True(SoundManager.Instance.muteSfx);
        Assert.True(SoundManager.Instance.muteMusic);
        Assert.False(Blackboard.Instance.alertsEnabled);
        Assert.False(Checked("Sounds Checkbox"));

        Restart();
        ToSettings();
        Assert.True(SoundManager.Instance.muteSfx);
        Assert.True(SoundManager.Instance.muteMusic);
        Assert.False(Blackboard.Instance.alertsEnabled);
        // After the restart all three boxes must be unticked, so the stored settings drive both
        // the sound state and what the boxes show.
        Assert.False(Checked("Sounds Checkbox") || Checked("Music Checkbox") || Checked("Alerts Checkbox"));

        // A single tap after the restart unmutes, so the toggle starts from the stored value.
        Player.Tap("Sounds Checkbox");
        Assert.False(SoundManager.Instance.muteSfx);
        Assert.True(Checked("Sounds Checkbox"));
    }

    [Fact]
    public void AChosenLanguageLoadsItsStringsAndARestartKeepsIt()
    {
        ToSettings();
        Player.Tap("Language Button");
        // At this point English's button is disabled and French's is enabled.
        Assert.True(Player.Find("French/Button").GetComponent<UIButton>().isEnabled);
        Assert.False(Player.Find("English/Button").GetComponent<UIButton>().isEnabled);
        Player.Tap("French/Button");
        // Choosing French must load its strings at once and close the selector, leaving the
        // settings checkboxes in place.
        Assert.Equal("Amical", Localization.Get("Friendly"));
        Assert.Null(Player.Find("Language Selector"));
        Assert.NotNull(Player.Find("Sounds Checkbox"));

        Restart();
        StartGame();
        Assert.Equal("French", Localization.language);
        Assert.Equal("Amical", Localization.Get("Friendly"));
    }

    [Fact]
    public void AMissingLanguageFileBringsTheFilesBackAndTheSystemLanguage()
    {
        ToSettings();
        Player.Tap("Language Button");
        Player.Tap("French/Button");
        // dataPath comes from GameTest. The language file is deleted while French is still the
        // chosen language.
        File.Delete(Path.Combine(dataPath, "French.json"));

        Restart();
        StartGame();
        // The next launch falls back to English, where Friendly maps to itself, and French.json
        // must exist again.
        Assert.Equal("English", Localization.language);
        Assert.Equal("Friendly", Localization.Get("Friendly"));
        Assert.True(File.Exists(Path.Combine(dataPath, "French.json")));
    }

    [Fact]
    public void ALockedLeagueSlotIsRefusedAndAnOpenOneGoesOnToTheTeamChoice()
    {
        ToMainMenu();
        Player.Tap("League Button");
        Player.Wait(1);
        // Cup 2 stands for leagueList[1]. While that entry is locked, the tap leaves the league
        // menu current and selectedLeague at 0.
        Player.Tap("League Menu/Cups/Scroll View/Grid/Cup 2/Button");
        Player.Wait(1);
        Assert.Same(Hud.leagueMenu, Hud.currentMenu);
        Assert.Equal(0, Blackboard.Instance.selectedLeague);

        // Unlocking the entry in memory is enough for the same tap to select league 1 and open the
        // team choice.
        MenuManager.Instance.leagueList[1].locked = false;
        Player.Tap("League Menu/Cups/Scroll View/Grid/Cup 2/Button");
        Player.Wait(1);
        Assert.Equal(1, Blackboard.Instance.selectedLeague);
        Assert.Same(Hud.friendlyTeamMenu, Hud.currentMenu);
    }

    [Theory]
    [InlineData(Blackboard.GameMode.Friendly, "Friendly Button", "Play Friendly")]
    [InlineData(Blackboard.GameMode.League, "League Button", "League Menu/Cups/Scroll View/Grid/Cup 1/Button", "Play League")]
    [InlineData(Blackboard.GameMode.Tournament, "Tournament Button", "Tournament Menu/Cups/Scroll View/Grid/Cup 1/Button", "Play Cup")]
    [InlineData(Blackboard.GameMode.Survival, "Survival Button", "Play Survival")]
    [InlineData(Blackboard.GameMode.TeamChallenge, "Editor Button", "Team Challenge Button", "Emblem RMA", "Play Team Challenge")]
    public void EachModesPlayButtonStartsItsMatchInThePreMatchLoader(Blackboard.GameMode mode, params string[] buttons)
    {
        ToMainMenu();
        // Each button is tapped in order, with a second's wait after each; the last one is the
        // mode's play button.
        foreach (string button in buttons)
        {
            Player.Tap(button);
            Player.Wait(1);
        }
        Assert.Equal("Pre Match Loader Scene", Application.loadedLevelName);
        Assert.Equal(mode, Blackboard.Instance.gameMode);
        // A league, tournament or survival match object is set only for its own mode, and friendly
        // and team challenge leave all three null.
        Assert.Equal(mode == Blackboard.GameMode.League, Blackboard.Instance.currentLeagueMatch != null);
        Assert.Equal(mode == Blackboard.GameMode.Tournament, Blackboard.Instance.currentTournamentMatch != null);
        Assert.Equal(mode == Blackboard.GameMode.Survival, Blackboard.Instance.currentSurvivalMatch != null);
    }

    [Theory]
    [InlineData(Blackboard.Scene.Menu, "Menu Scene")]
    [InlineData(Blackboard.Scene.PreGame, "Pre Match Loader Scene")]
    public void TheLoaderSceneOpensTheSceneItIsToldTo(Blackboard.Scene scene, string opened)
    {
        StartGame();
        Blackboard.Instance.sceneToLoad = scene;
        Application.LoadLevel("Loader Scene");
        // A tenth of a second must be enough for the loader to open the requested scene.
        Player.Wait(0.1f);
        Assert.Equal(opened, Application.loadedLevelName);
    }

    /// <summary>Back in the menu after a match with that score, as GameManager returns through the loader scene.</summary>
    static void BackFromMatch(uint user, uint cpu)
    {
        Assert.Equal("Pre Match Loader Scene", Application.loadedLevelName);
        Engine.Frame();
        // The score is written before Loader Scene loads with sceneToLoad set to Menu, and the
        // menu must be back within a second.
        Blackboard.Instance.userScore = user;
        Blackboard.Instance.cpuScore = cpu;
        Blackboard.Instance.sceneToLoad = Blackboard.Scene.Menu;
        Application.LoadLevel("Loader Scene");
        Player.Wait(1);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
    }

    [Fact]
    public void ALeagueGoesOnWhileItRuns()
    {
        ToMainMenu();
        Player.Tap("League Button"); Player.Wait(1);
        Player.Tap("Cup 1/Button"); Player.Wait(1);
        Player.Tap("Play League");
        League first = CompetitionManager.Instance.CurrentLeague;
        // Returns to the menu as a 1–0 win for the user.
        BackFromMatch(1, 0);
        Player.Tap("Score Panel/Back Button"); Player.Wait(1);
        Assert.Equal("League Table Menu", Live<MenuHud>().currentMenu.name);
        Player.Tap("League Table Menu/Back Button"); Player.Wait(1);
        Player.Tap("Play League");
        // Playing again must reuse the same League object rather than start a new one.
        Assert.Same(first, CompetitionManager.Instance.CurrentLeague);
        Assert.Equal("Pre Match Loader Scene", Application.loadedLevelName);
    }
}
