// The match against the CPU, from the menu and back: the pre-match screen, play through the match's buttons, goals,
// fouls, sudden death, power-ups, pause, exit, retry and the coins credited in the menu; then the rules these rest on.
using System;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    /// <summary>
    /// Looked up on every use rather than cached, so it always reads whichever GameManager the
    /// currently loaded scene holds, including after a retry or a scene change.
    /// </summary>
    static GameManager Game { get { return Live<GameManager>(); } }
    static GameObject Ball { get { return GameObject.FindWithTag("Ball"); } }

    /// <summary>From the splash to the main menu's button for the mode.</summary>
    static void Open(string menu)
    {
        // Starts from the default "Menu Scene". Each tap is followed by a one-second wait so the
        // menu's transitions finish before the next tap lands.
        StartGame();
        Player.Tap("Play Button");
        Player.Wait(1);
        Player.Tap(menu);
        Player.Wait(1);
    }

    /// <summary>The mode's menu, the choices tapped there, its play button, and the match kicked off.</summary>
    static void Play(string menu, string play, params string[] choices)
    {
        Open(menu);
        // Each choice gets its own second of settling, so taps such as the CPU's-next-emblem
        // button register one by one; the same choice passed four times advances the opponent four
        // teams.
        foreach (string choice in choices) { Player.Tap(choice); Player.Wait(1); }
        Player.Tap(play);
        // Six seconds covers the pre-match loader, which hands over to "Main Scene" a little after
        // three seconds, plus the kick-off that follows.
        Player.Wait(6);
    }

    static void Friendly(params string[] choices) { Play("Friendly Button", "Play Friendly", choices); }

    static string Text(string name) { return Player.Find(name).GetComponent<UILabel>().text; }

    static Rigidbody2D Body(Component c) { return c.GetComponent<Rigidbody2D>(); }

    /// <summary>Runs until the clock's next tick.</summary>
    static void Tick()
    {
        // Busy-waits frame by frame until timeLeft changes. If the clock cannot move, for example
        // while paused with a time scale of 0, this loop never returns.
        int clock = Game.timeLeft;
        while (Game.timeLeft == clock) Engine.Frame();
    }

    /// <summary>Puts the players side by side at that distance, the user's (left) player on the right when crossed, as
    /// the physics engine would have moved them.</summary>
    static void Place(float distance, bool crossed)
    {
        // The user's x is the sign-flipped half distance. With distance 1 crossed, the user sits
        // at 0.5 and the CPU at -0.5. With distance 0.5 not crossed, the user sits at -0.25 and
        // the CPU at 0.25, so the gap is always the full distance.
        float user = crossed ? distance / 2 : -distance / 2;
        Player.Place("Player User", user, -1f);
        Player.Place("Player CPU", -user, -1f);
    }

    /// <summary>The ball beside the player (as the physics engine would bring it), then their contact.</summary>
    static void TouchBall(Component player)
    {
        // The ball sits 0.3 to the right of the player at the same height, and 0.04 s passes so
        // the placement takes effect before the contact is reported.
        Player.Place("Ball", player.transform.position.x + 0.3f, player.transform.position.y);
        Player.Wait(0.04f);
        Player.Touch(player.name, "Ball");
    }

    [Fact]
    public void AFriendlyChosenInTheMenuOpensItsMatchThroughThePreMatchScreen()
    {
        Open("Friendly Button");
        Player.Tap("Opponent Emblem Selector/Right Button");
        Player.Tap("Next Button");
        // One step right on the opponent emblem selector switches the CPU's team, and its shown
        // player changes to match.
        Assert.Equal("ATH 7", Text("Opponent Selector/Player Name"));   // the player shown follows the team chosen
        Player.Tap("Team Selector/Right Button");
        Player.Tap("Play Friendly");

        Blackboard choices = Blackboard.Instance;
        // The tuple comparison checks all four Blackboard choices in one assertion. The
        // team-selector tap changed the user's player to number 9 of "FCB".
        Assert.Equal((Blackboard.GameMode.Friendly, "FCB", 9, "ATH"), (choices.gameMode, choices.userPlayerSelectedTeam, choices.userPlayerSelectedID, choices.cpuPlayerSelectedTeam));
        Assert.Equal("Pre Match Loader Scene", Application.loadedLevelName);
        Assert.Equal(new[] { "Friendly", "FC BARCELONA", "ATHLETIC CLUB" }, new[] { Text("Match"), Text("Left Team"), Text("Right Team") });
        Assert.Contains(Text("Stadium"), new[] { "Camp Nou", "San Mames" });
        Assert.Equal("MediumHeadFire_Stroked", Player.Find("Left PowerUp").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("Crossbar_Stroked", Player.Find("Right PowerUp").GetComponent<UITexture>().mainTexture.name);
        // At 2.9 s the loading bar is already full but the scene has not switched yet. By 3.1 s it
        // has, which pins the loader's hand-over between those two moments.
        Player.Wait(2.9f);
        Assert.Equal(1f, Player.Find("Scroll Bar Foreground").GetComponent<UISprite>().fillAmount);
        Assert.Equal("Pre Match Loader Scene", Application.loadedLevelName);
        Player.Wait(0.2f);
        Assert.Equal("Main Scene", Application.loadedLevelName);
        Assert.Equal(new[] { "FCB 9", "ATHLETIC CLUB" }, new[] { Text("Left Player Nickname"), Text("Right Player Team") });
    }

    [Fact]
    public void TheFirstFriendlysTeamMenuIsSetUpForItAndAConfirmedEmblemGoesBack()
    {
        Open("Friendly Button");
        Assert.Equal((Localization.Get("Friendly"), "BACK"), (Text("Title/Label"), Text("Back Label")));
        Player.Tap("Next Button");
        Assert.NotNull(Player.Find("Team Selector"));
        Player.Tap("Team Emblem Selector/Emblem Menu/Emblem");
        Assert.Null(Player.Find("Team Selector"));
        Assert.NotNull(Player.Find("Team Emblem Selector/Right Button"));
    }

    [Fact]
    public void TheFriendlyTeamMenuOpenedAgainIsBackToTheTeamChoice()
    {
        Open("Friendly Button");
        Player.Tap("Next Button");
        Player.Tap("Friendly Team Menu/Back Button"); Player.Wait(1);
        Player.Tap("Friendly Button"); Player.Wait(1);
        Assert.Null(Player.Find("Team Selector"));
        Assert.NotNull(Player.Find("Team Emblem Selector/Right Button"));
        Player.Tap("Team Emblem Selector/Right Button");
        Player.Tap("Next Button");
        Assert.Equal("RMA 7", Text("Team Selector/Player Name"));
    }

    [Fact]
    public void TheUsersPlayerRunsStopsKicksAndJumpsThroughTheMatchButtons()
    {
        Friendly();
        PlayerController user = Live<PlayerController>();
        Animator look = user.GetComponent<Animator>();
        // Each match opens in the Playing state with the clock showing 60 seconds.
        Assert.Equal((GameManager.Match.Playing, "60''"), (Game.matchState, Text("Timer")));
        Player.Press("Right", true); Player.Wait(0.04f);
        // Holding a direction sets the body's horizontal velocity straight to speedVelocity,
        // positive for right and negative for left, and releasing it sets it back to zero.
        Assert.Equal(user.speedVelocity, Body(user).velocity.x);
        Assert.Contains("RunForward", look.triggers);
        Player.Press("Right", false); Player.Wait(0.04f);
        Assert.Equal(0f, Body(user).velocity.x);
        Player.Press("Left", true); Player.Wait(0.04f);
        Assert.Equal(-user.speedVelocity, Body(user).velocity.x);
        Player.Press("Left", false);
        Player.Press("Kick", true); Player.Wait(0.04f);
        Assert.Equal(Animator.StringToHash("Base Layer.Playerstandar_Foot_Shot"), look.GetCurrentAnimatorStateInfo(0).nameHash);
        Player.Press("Kick", false); Player.Wait(0.5f);
        Player.Press("Right", true); Player.Wait(0.04f);
        Player.Press("Right", false); Player.Wait(0.04f);
        // The 0.5 s wait lets the shot animation run out before running again. Releasing the
        // button must then zero the velocity as it did before the kick.
        Assert.Equal(0f, Body(user).velocity.x);   // the kick over, the player stops again
        Player.Press("Jump", true); Player.Wait(0.04f);
        Assert.Equal(user.jumpVelocity, Body(user).velocity.y);
        Assert.Contains("Jump", look.triggers);
        Player.Press("Jump", false);
        Player.Wait(1f);
        // Within a second of play the CPU's animator has been given at least one trigger.
        Assert.NotEmpty(Live<AI>().GetComponent<Animator>().triggers);
    }

    [Fact]
    public void AFriendlysGoalsAreScoredAndItsCoinsCreditedInTheMenu()
    {
        Friendly();
        // A ball in "Goal Right" is a goal for the user, and a ball in "Goal Left" is one for the
        // CPU.
        Player.Touch("Ball", "Goal Right");
        Assert.Equal((GameManager.Match.Goal, 1u, 0u, "1"), (Game.matchState, Game.userScore, Game.cpuScore, Text("Left Player Score")));
        Player.Wait(0.6f);
        Assert.Equal(Vector3.one, Player.Find("Goal Animation").transform.localScale);
        Player.Wait(1.2f);
        Assert.Equal(GameManager.Match.Playing, Game.matchState);
        Assert.Null(Player.Find("Goal Animation"));
        // After the celebration, about 1.8 s in total, the ball is back at the origin and launched
        // at (2, 0).
        Assert.Equal((Vector3.zero, new Vector2(2f, 0f)), (Ball.transform.position, Body(Ball.transform).velocity));
        Player.Touch("Ball", "Goal Left");
        Assert.Equal((1u, 1u, "1"), (Game.userScore, Game.cpuScore, Text("Right Player Score")));

        // Seventy seconds outlasts the 60-second clock and the result sequence, so the game is
        // back in the menu with the final score copied to the Blackboard.
        Player.Wait(70f);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
        Assert.Equal((1u, 1u), (Blackboard.Instance.userScore, Blackboard.Instance.cpuScore));
        // A 1–1 draw is worth 50 for the match and 10 for the user's single goal, 60 in all, and
        // the coin balance ends at 560.
        Assert.Equal(new[] { "Draw", "50", "10", "60" }, new[] { Text("Score/Title"), Text("Match/Sprite/Label"), Text("Goals/Sprite/Label"), Text("Total/Sprite/Label") });
        Assert.Equal(560, Blackboard.Instance.coins);
    }

    [Fact]
    public void ThePowerUpsChargeArmAndPlayOutOnTheNextTouch()
    {
        string next = "EmblemLoader.CPUsNextEmblem";
        // Four taps on the CPU's-next-emblem button bring up the "RSO" opponent, whose power-up is
        // the ice scissor kick used below.
        Friendly(next, next, next, next);
        PlayerController user = Live<PlayerController>();
        AI cpu = Live<AI>();
        BallController ball = Ball.GetComponent<BallController>();
        // The power-up takes 30 s to charge. At 15 s the bar is roughly half full and the button
        // still disabled, and by 31 s it is enabled.
        Assert.Equal(("RSO", 30f), (cpu.playersTeam, user.timeToPowerUp));
        Player.Wait(15f);
        Assert.InRange(Player.Find("Left Player Power Bar/Full").GetComponent<UISprite>().fillAmount, 0.4f, 0.6f);
        Assert.False(Player.Find("PowerUp").GetComponent<UIButton>().isEnabled);
        Player.Wait(16f);
        Assert.True(Player.Find("PowerUp").GetComponent<UIButton>().isEnabled);
        Assert.Equal("Powerup-Fire-Enabled", Player.Find("PowerUp/Fire").GetComponent<UITexture>().mainTexture.name);

        // The CPU's scissor kick turns the ball to ice: the user it touches is frozen in a cage for 3 s.
        Assert.Equal(GameManager.PowerUpStates.Ready, Game.cpuPowerUpState);
        TouchBall(cpu);
        // A touch while Ready starts the power-up. The match switches to its PowerUp state and the
        // effect is attached under the touching player.
        Assert.Equal((GameManager.PowerUpStates.Starting, GameManager.Match.PowerUp), (Game.cpuPowerUpState, Game.matchState));
        Assert.NotNull(cpu.transform.Find("PowerUp_ScissorKickIce(Clone)"));
        Player.Wait(2.2f);
        // About 2.2 s after the touch the power-up moves from Starting to Executing, and here the
        // ball turns to ice.
        Assert.Equal((GameManager.PowerUpStates.Executing, BallController.BallState.Ice), (Game.cpuPowerUpState, ball.ballState));
        TouchBall(user);
        Player.Wait(0.2f);
        Assert.Equal(PlayerController.PlayerStates.Frozen, user.playerState);
        Assert.NotNull(Player.Find("Ice_Cage(Clone)"));
        // Four seconds outlasts the three-second freeze, so the player, the ball and the match are
        // all back to normal.
        Player.Wait(4f);
        Assert.Equal((PlayerController.PlayerStates.OnGround, BallController.BallState.Normal), (user.playerState, ball.ballState));
        Assert.Null(Player.Find("Ice_Cage(Clone)"));
        Assert.Equal((GameManager.PowerUpStates.Ended, GameManager.Match.Playing), (Game.cpuPowerUpState, Game.matchState));

        // The user's own: armed by the button, started by the next touch, its grown ball shot and the effect gone.
        Player.Press("PowerUp", true); Player.Wait(0.04f);
        // Pressing and releasing the button only arms the power-up (Ready). Nothing starts until
        // the player next touches the ball.
        Player.Press("PowerUp", false);
        Assert.Equal(GameManager.PowerUpStates.Ready, Game.userPowerUpState);
        TouchBall(user);
        Assert.Equal((GameManager.PowerUpStates.Starting, GameManager.Match.PowerUp), (Game.userPowerUpState, Game.matchState));
        Assert.Equal("PowerUp_MediumHeadFire(Clone)", user.powerUpFX.name);
        Player.Wait(2.2f);
        Assert.Equal(GameManager.PowerUpStates.Executing, Game.userPowerUpState);
        // While executing, the user's power-up has grown the ball past twice its size and shot it
        // at 15 to the right, toward the CPU's goal.
        Assert.True(Ball.transform.localScale.x > 2f);
        Assert.Equal(15f, Body(Ball.transform).velocity.x);
        TouchBall(cpu);
        // The grown ball stuns the CPU it reaches.
        Assert.Equal(AI.PlayerStates.Stunned, cpu.playerState);
        Player.Wait(2.5f);
        Assert.Equal((GameManager.PowerUpStates.Ended, GameManager.Match.Playing), (Game.userPowerUpState, Game.matchState));
        Assert.True(user.powerUpFX == null);
        // The ball's scale returns to 1, to three decimal places, once the power-up has ended.
        Assert.Equal(1f, Ball.transform.localScale.x, 3);
    }

    [Fact]
    public void TheTeleportHeadsShotTeleportsThePlayerItReaches()
    {
        string next = "EmblemLoader.CPUsNextEmblem";
        // Two taps on the CPU's-next-emblem button bring up the opponent whose power-up is the
        // teleport shot.
        Friendly(next, next);
        PlayerController user = Live<PlayerController>();
        AI cpu = Live<AI>();
        BallController ball = Ball.GetComponent<BallController>();
        Player.Wait(31f);
        TouchBall(cpu);
        Assert.Equal("PowerUp_MediumHeadTele(Clone)", cpu.powerUpFX.name);
        Player.Wait(2.2f);
        Assert.Equal((GameManager.PowerUpStates.Executing, BallController.BallState.Teleport), (Game.cpuPowerUpState, ball.ballState));
        TouchBall(user);
        // While teleported, the user's player object is deactivated, not just moved.
        Assert.Equal((PlayerController.PlayerStates.Teleported, false), (user.playerState, user.gameObject.activeSelf));
        Player.Wait(2.5f);
        // Back over its own goal, in the air.
        Assert.Equal((PlayerController.PlayerStates.Jumping, true), (user.playerState, user.gameObject.activeSelf));
        // It reappears exactly at the position of the marker placed over its own goal.
        Assert.Equal(Player.Find("OverTheLeftGoalTransform").transform.position, user.transform.position);
        Assert.Equal((GameManager.PowerUpStates.Ended, BallController.BallState.Normal), (Game.cpuPowerUpState, ball.ballState));
        Assert.True(cpu.powerUpFX == null);
    }

    [Fact]
    public void TheMultiKickFiresTheBallWhenItIsLetGoAndEnds()
    {
        string next = "EmblemLoader.CPUsNextEmblem";
        // Six taps on the CPU's-next-emblem button bring up the multi-kick opponent.
        Friendly(next, next, next, next, next, next);
        AI cpu = Live<AI>();
        Player.Wait(31f);
        TouchBall(cpu);
        Assert.Equal("PowerUp_MultiKick(Clone)", cpu.powerUpFX.name);
        Player.Wait(2.2f);
        // The multi-kick fires the ball at 17.5 to the left, toward the user's goal. About 1.5 s
        // later the power-up has ended.
        Assert.Equal((GameManager.PowerUpStates.Executing, -17.5f), (Game.cpuPowerUpState, Body(Ball.transform).velocity.x));
        Player.Wait(1.5f);
        Assert.Equal((GameManager.PowerUpStates.Ended, GameManager.Match.Playing), (Game.cpuPowerUpState, Game.matchState));
        Assert.True(cpu.powerUpFX == null);
    }

    [Fact]
    public void TheMatchPausesResumesIsRetriedAfterALossAndLeftAsA0to10Loss()
    {
        Play("Survival Button", "Play Survival");
        Player.Tap("Pause Button/Pause Button");
        Player.Wait(1f);
        // The clock is read only once the pause has taken hold. With the time scale at 0 it must
        // still show the same value three seconds later.
        int clock = Game.timeLeft;
        Assert.Equal((GameManager.Game.Paused, 0f), (Game.gameState, Time.timeScale));
        Assert.True(Player.Find("Resume Button").GetComponent<BoxCollider>().enabled);
        Player.Wait(3f);
        Assert.Equal(clock, Game.timeLeft);
        Player.Tap("Resume Button");
        Player.Wait(1f);
        Assert.Equal((GameManager.Game.Running, 1f), (Game.gameState, Time.timeScale));
        Assert.Null(Player.Find("Pause Menu"));

        // With 10 gems the retry is affordable. Paying drops the count to 8, so one retry costs 2
        // gems, and the match restarts at 0–0 with a fresh clock of 59 or 60.
        LoseToTheRetryQuestion(10);
        Player.Tap("Gems Button");
        Assert.Equal(8, Blackboard.Instance.gems);
        Player.Wait(4f);
        Assert.Equal((GameManager.Game.Running, GameManager.Match.Playing, 0u, 0u), (Game.gameState, Game.matchState, Game.userScore, Game.cpuScore));
        Assert.Equal(new[] { "0", "0" }, new[] { Text("Left Player Score"), Text("Right Player Score") });
        Assert.InRange(Game.timeLeft, 59, 60);
        Assert.Null(Player.Find("Retry Video Menu"));

        Player.Tap("Pause Button/Pause Button");
        Player.Wait(1f);
        Player.Tap("Exit Button");
        Player.Wait(5f);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
        // Leaving through the pause menu records the match as a 0–10 loss, which the menu's
        // scoreboard then shows.
        Assert.Equal((0u, 10u), (Blackboard.Instance.userScore, Blackboard.Instance.cpuScore));
        Assert.Equal("10", Text("Scoreboard/Opponent"));
    }

    [Fact]
    public void ShortOfGemsTheRetryQuestionAnsweredNoAndThenTheExitLeadToTheScorePanel()
    {
        Play("Survival Button", "Play Survival");
        // One gem is less than the two a retry costs, so the Gems button asks about a purchase
        // instead of retrying.
        LoseToTheRetryQuestion(1);
        Player.Tap("Gems Button");
        Player.Tap("No");
        Player.Tap("Retry Video Menu/Exit Button");
        Player.Wait(5f);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
        // Leaving from the retry question lands on the menu's score panel rather than its main
        // page.
        Assert.Equal("Score Panel", Live<MenuHud>().currentMenu.name);
        Assert.Equal("1", Text("Scoreboard/Opponent"));
    }

    /// <summary>A goal against and the whistle: the retry question, with that many gems.</summary>
    static void LoseToTheRetryQuestion(int gems)
    {
        Player.Touch("Ball", "Goal Left");
        // Setting the clock to zero directly ends regulation time. The goal conceded just before
        // makes it a loss, so the retry popup appears instead of a plain game over.
        Game.timeLeft = 0;
        Player.Wait(5f);
        Assert.Equal(GameManager.Game.InjuryVideoPopup, Game.gameState);
        Assert.NotNull(Player.Find("Retry Video Menu"));
        // The gem count is set once the popup is showing, so the next Gems button tap decides
        // whether the retry is affordable.
        Blackboard.Instance.gems = gems;
    }

    [Fact]
    public void ShortOfGemsToRetryTheOfferOfAPackIsDeclinedOrBoughtAndTheRetryPaid()
    {
        Play("Survival Button", "Play Survival");
        LoseToTheRetryQuestion(1);
        Player.Tap("Gems Button");
        Assert.NotNull(Player.Find("Purchase Question"));
        Player.Tap("No");
        Assert.Null(Player.Find("Purchase Question"));
        Player.Tap("Gems Button");
        // The offered pack is the store manager's suggested one. Its TotalUnits sets the expected
        // balance below.
        IAPCurrency pack = (IAPCurrency)Singleton<SingletonInAppManager>.Instance.GetIAPInfo(Singleton<SingletonInAppManager>.Instance.SuggestedIAP);
        // Primes the fake Google billing store so the next purchase of this product succeeds.
        GoogleIAB.SucceedNextPurchase(pack.ProductID);
        Player.Tap("Yes");
        Player.Wait(1f);
        Assert.Null(Player.Find("Purchase Question"));
        Assert.Equal(1 + pack.TotalUnits, Blackboard.Instance.gems);
        Player.Tap("Gems Button");
        Player.Wait(4f);
        // After the purchase the balance is 1 + TotalUnits. The retry then takes 2 gems and play
        // resumes.
        Assert.Equal((GameManager.Game.Running, 1 + pack.TotalUnits - 2), (Game.gameState, Blackboard.Instance.gems));
    }

    // ---- the rules the match rests on

    /// <summary>Only the real ball counts, from three quarters of its size to under 1.75, and not while the side
    /// receiving the goal (the CPU, right) is starting its power-up.</summary>
    [Theory]
    [InlineData(false, 1f, false, true)]
    [InlineData(true, 1f, false, false)]
    [InlineData(false, 0.74f, false, false)]
    [InlineData(false, 0.75f, false, true)]
    [InlineData(false, 1.75f, false, false)]
    [InlineData(false, 1f, true, false)]
    public void AGoalCountsForTheRealBallOfNormalSizeUnlessTheReceiverIsStartingItsPowerUp(bool fake, float scale, bool receiverStarting, bool counts)
    {
        Friendly();
        GameObject shot = Ball;
        if (fake)
        {
            // The fake is a copy of the live ball marked fake. The original stays in play, and the
            // copy is the one touched against the goal.
            shot = UnityEngine.Object.Instantiate(Ball);
            shot.GetComponent<BallController>().theBallIsFake = true;
        }
        shot.transform.localScale = Vector3.one * scale;
        // The goal is scored into the right goal, so the CPU is the receiving side whose Starting
        // power-up blocks it.
        if (receiverStarting) Game.cpuPowerUpState = GameManager.PowerUpStates.Starting;
        // The size cases show the bounds. A scale of 0.74 is rejected and 0.75 is accepted, so the
        // lower bound is inclusive; 1.75 is rejected, so the upper bound is exclusive.
        Player.Touch(shot.name, "Goal Right");
        Assert.Equal(counts ? 1u : 0u, Game.userScore);
        Assert.Equal(counts ? "1" : "0", Text("Left Player Score"));
    }

    /// <summary>A foul is called on the fourth tick in a row with the players crossed less than 0.75 apart.</summary>
    [Fact]
    public void PlayersCrossedAndCloseForFourTicksInARowGiveAFoul()
    {
        Friendly();
        // One tick first, so the counting below starts on a clean clock boundary.
        Tick();
        Place(1f, true);
        // Crossed but a full 1 apart for five ticks counts nothing, because the players are not
        // close enough.
        for (int i = 0; i < 5; i++) Tick();
        Place(0.5f, true);
        Tick(); Tick(); Tick();
        // One uncrossed tick breaks the run. The three close, crossed ticks before it do not carry
        // over, so the count starts again.
        Place(0.5f, false);
        Tick();
        Place(0.5f, true);
        Tick(); Tick(); Tick();
        Assert.Equal(GameManager.Match.Playing, Game.matchState);
        Tick();
        Assert.Equal(GameManager.Match.Foul, Game.matchState);
        Player.Wait(2f);
        // Two seconds after the foul, play resumes with the user's player reset to x = -2.
        Assert.Equal((GameManager.Match.Playing, -2f), (Game.matchState, Live<PlayerController>().transform.position.x));
    }

    /// <summary>At 0 s with a level score, sudden death in survival, team challenge and the cup's knockout rounds
    /// (the next goal ends the match), the final whistle elsewhere (a friendly, a league, the cup's groups).</summary>
    [Theory]
    [InlineData(Blackboard.GameMode.Friendly, Phase.Final, false)]
    [InlineData(Blackboard.GameMode.Tournament, Phase.GroupStage, false)]
    [InlineData(Blackboard.GameMode.Tournament, Phase.RoundOf16, true)]
    [InlineData(Blackboard.GameMode.Survival, Phase.GroupStage, true)]
    [InlineData(Blackboard.GameMode.TeamChallenge, Phase.GroupStage, true)]
    public void ALevelScoreAtTheWhistleGoesToSuddenDeathInTheModesThatHaveIt(Blackboard.GameMode mode, Phase phase, bool suddenDeath)
    {
        // The match is started as a friendly. The mode and the tournament phase are then swapped
        // in before the clock is zeroed, so only the end-of-time decision sees them.
        Friendly();
        Blackboard.Instance.gameMode = mode;
        // A fresh Tournament carries the phase; group stage and knockout round are told apart only
        // through CurrentPhase.
        CompetitionManager.Instance.CurrentTournament = new Tournament { CurrentPhase = phase };
        Game.timeLeft = 0;
        // Just over a second lets the zeroed clock be noticed and the end of time decided.
        Player.Wait(1.1f);
        if (!suddenDeath)
        {
            Assert.Equal(GameManager.Game.Over, Game.gameState);
            return;
        }
        Assert.Equal((GameManager.Match.SuddenDeath, GameManager.Game.Running), (Game.matchState, Game.gameState));
        Player.Wait(2f);
        // After two more seconds, the sudden-death intro is over and the next goal is live.
        Assert.True(Game.suddenDeathStarted);
        Player.Touch("Ball", "Goal Right");
        Player.Wait(1.1f);
        Assert.Equal((GameManager.Game.Over, 1u), (Game.gameState, Game.userScore));
    }

    /// <summary>The score panel credits the mode's award for a win (half for a draw, none for a loss), floored to 5,
    /// plus the goals' award, all doubled where the double-coins purchase is owned.</summary>
    [Theory]
    [InlineData("Friendly", 2, 1, false, 120)]
    [InlineData("Friendly", 0, 1, false, 0)]
    [InlineData("Survival", 1, 0, false, 60)]
    [InlineData("League", 3, 0, false, 130)]
    [InlineData("Friendly", 1, 0, true, 220)]
    public void TheMenuCreditsTheMatchAndGoalCoinsByResultAndMode(string mode, int user, int cpu, bool doubleCoins, int credit)
    {
        // League play first needs a cup chosen on its menu; the other modes go straight to their
        // play button.
        string[] taps = mode == "League" ? new[] { "Cup 1/Button" } : new string[0];
        Play(mode + " Button", "Play " + mode, taps);
        if (doubleCoins)
        {
            // The fake store is primed with a price string, and the double-coins item is then
            // bought through the in-app manager, not through the menu.
            GoogleIAB.SucceedNextPurchase(ProductID(IAP.DoubleCoin), "1,99 €");
            Singleton<SingletonInAppManager>.Instance.Purchase(IAP.DoubleCoin);
            Player.Wait(1f);
        }
        // The baseline is taken after any purchase, so only the match's own credit is measured.
        int coins = Blackboard.Instance.coins;
        for (int goal = 0; goal < user + cpu; goal++)
        {
            // The user's goals come first into the right goal, then the CPU's into the left. Two
            // seconds after each goal the celebration has passed and play is live again.
            Player.Touch("Ball", goal < user ? "Goal Right" : "Goal Left");
            Player.Wait(2f);
        }
        Game.timeLeft = 0;
        Player.Wait(6f);
        Assert.Equal("Menu Scene", Application.loadedLevelName);
        // The cases fit a win award of 100 in a friendly or league and 50 in survival, plus 10 per
        // user goal. A friendly won 2–1 gives 100 + 20 = 120, a league won 3–0 gives 130, and a
        // friendly won 1–0 with double coins gives 110 × 2 = 220.
        Assert.Equal(credit, Blackboard.Instance.coins - coins);
    }
}
