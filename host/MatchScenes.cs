// "Pre Match Loader Scene" and "Main Scene": the objects that carry the match's scripts, the buttons the match is
// played through (Left, Right, Jump, Kick, PowerUp, Pause Button, Exit Button, Resume Button, Video Button, Gems
// Button, the retry pop-up's Exit Button), the tweens whose ends drive the goal, foul, sudden death, pause and retry
// sequences; and the match's prefabs (power-ups, cages, the power-up lines). Layers: the user's player on 10, the
// CPU's on 9, as FootController.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the loader's single object and hangs every visual piece under it: the loading bar
    /// with its foreground sprite, four labels and four textures. The loader script sits on that
    /// same root, so t is both its transform and the parent each child is made under. Each field is
    /// filled with the component the loader reads, except loadingScrollBar, which keeps the whole
    /// GameObject.
    /// </summary>
    static void PreMatchLoaderScene()
    {
        PreMatchLoaderManager loader = Make("Pre Match Loader", null, typeof(PreMatchLoaderManager)).GetComponent<PreMatchLoaderManager>();
        Transform t = loader.transform;
        loader.loadingScrollBar = Make("Loading Bar", t);
        Make("Scroll Bar Foreground", loader.loadingScrollBar.transform, typeof(UISprite));
        loader.matchLabel = Label("Match", t);
        loader.stadiumNameLabel = Label("Stadium", t);
        loader.leftTeamName = Label("Left Team", t);
        loader.rightTeamName = Label("Right Team", t);
        loader.leftEmblemTexture = Make("Left Emblem", t, typeof(UITexture)).GetComponent<UITexture>();
        loader.rightEmblemTexture = Make("Right Emblem", t, typeof(UITexture)).GetComponent<UITexture>();
        loader.leftPowerupTexture = Make("Left PowerUp", t, typeof(UITexture)).GetComponent<UITexture>();
        loader.rightPowerupTexture = Make("Right PowerUp", t, typeof(UITexture)).GetComponent<UITexture>();
    }

    /// <summary>
    /// Builds the match in dependency order: the HUD root, the manager and camera, then the ball,
    /// which must exist before the players and goals because each of them stores a reference to it.
    /// After that come the limits, the scoreboard, the controls, the pause menu, the banners, and
    /// the retry and purchase pop-ups.
    /// </summary>
    static void MainScene()
    {
        // GameManager.Start shows the clock through GameHud, which finds its labels in its own Start: the HUD starts first.
        GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(GameHud));
        GameHud hud = root.GetComponent<GameHud>();
        // DummyLoader rides on the GameManager's object; this GameObject is the receiver the
        // banners call back and the source of the GameManager that the Gems Button calls.
        GameObject manager = Make("GameManager", null, typeof(GameManager), typeof(DummyLoader));
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraController), typeof(Blur));
        camera.tag = "MainCamera";
        Make("Fade", camera.transform, typeof(SpriteRenderer));
        Make("Background", null, typeof(SpriteRenderer));

        GameObject ball = Make("Ball", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D), typeof(BallController));
        ball.tag = "Ball";
        // A fresh PhysicsMaterial2D with bounciness 0.88 keeps 88% of the speed on each bounce, so
        // a ball hitting at 10 units per second leaves at 8.8.
        ball.GetComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 0.88f };
        WithTag(Make("Shadow", ball.transform, typeof(SpriteRenderer)), "Shadow");
        // Each ball skin is its own sprite child, and the particle effects follow as children too,
        // so they are found under the ball by name.
        foreach (string name in new[] { "RockBall", "RockBallBlue", "RedWhiteBall", "IceBall" })
            Make(name, ball.transform, typeof(SpriteRenderer));
        foreach (string name in new[] { "ShadowIce", "ParticleIce", "ParticleElectric", "ParticleBubble", "ParticleSand", "ParticleSandBlue",
            "ParticleEase_MB", "ParticleEase_MB_LightBlue", "ParticleBackFoot_MB", "ParticleFire", "ParticleFireBlue", "ParticleFireYellow",
            "ParticleThunder", "ParticleThunderRed", "ParticleLine", "ParticleLineRedBlue", "ParticleWater", "ParticlePoison" })
            Make(name, ball.transform, typeof(ParticleSystem));
        // Only this particle child carries a tag, "Ball Particle System", along with a Renderer
        // and a ParticleSortingLayer.
        WithTag(Make("ParticleSupershotStandar", ball.transform, typeof(ParticleSystem), typeof(Renderer), typeof(ParticleSortingLayer)), "Ball Particle System");

        // The two players differ in name, tag, layer, start x and script. MatchPlayer derives the
        // side from the layer, so layer 10 must stay with the left-hand start (-2) and layer 9
        // with the right (2).
        GameObject user = MatchPlayer("Player User", "Player", 10, new Vector3(-2f, -1f, 0f), typeof(PlayerController), ball);
        GameObject cpu = MatchPlayer("Player CPU", "Enemy", 9, new Vector3(2f, -1f, 0f), typeof(AI), ball);
        // Each goal receives the side opposite its own: the goal at x = -5 gets GoalSides.Right
        // and the goal at x = 5 gets GoalSides.Left.
        GoalAt("Goal Left", -5f, GoalController.GoalSides.Right, ball);
        GoalAt("Goal Right", 5f, GoalController.GoalSides.Left, ball);
        // Where a teleported player comes back: over its own goal.
        MatchAt("OverTheLeftGoalTransform", null, -5f, 2f);
        // Both return points sit 2 units above the goals' y of 0.
        MatchAt("OverTheRightGoalTransform", null, 5f, 2f);
        // Each player gets its own checker with four points: x runs from -5.5 to 5.5, half a unit
        // past the goals at ±5, and y runs from -1.5 to 5. The starting y of -1 lies inside those
        // bounds.
        GameObject limits = Make("Limits");
        foreach (GameObject player in new[] { user, cpu })
        {
            PlayerLimitsChecker checker = Make("Limits Checker", limits.transform, typeof(PlayerLimitsChecker)).GetComponent<PlayerLimitsChecker>();
            checker.PlayerToBeChecked = player;
            checker.Left = MatchAt("Left Limit", checker.transform, -5.5f, 0f);
            checker.Right = MatchAt("Right Limit", checker.transform, 5.5f, 0f);
            checker.Top = MatchAt("Top Limit", checker.transform, 0f, 5f);
            checker.Bottom = MatchAt("Bottom Limit", checker.transform, 0f, -1.5f);
        }

        // The HUD camera goes on layer 8. The next line finds it by the name "Camera", so the
        // panel only lands under it while that name stays unchanged.
        Make("Camera", root.transform, typeof(Camera)).layer = 8;
        Make("Panel", root.transform.Find("Camera"), typeof(UIPanel));   // where the tutorial opens
        Make("TimeCircle", root.transform, typeof(UISprite));
        Transform board = Make("Scoreboard", root.transform, typeof(UIWidget)).transform;
        // The scoreboard's pieces are found by tag, one tag per side. The nickname label is tagged
        // "... Player Name", not "... Player Nickname".
        WithTag(Label("Timer", board).gameObject, "Timer");
        foreach (string side in new[] { "Left", "Right" })
        {
            WithTag(Make(side + " Player Score", board, typeof(UILabel), typeof(TweenScale)), side + " Player Score");
            WithTag(Make(side + " Player Emblem", board, typeof(UITexture), typeof(TweenScale)), side + " Player Emblem");
            WithTag(Make(side + " Player Team", board, typeof(UILabel), typeof(TweenScale)), side + " Player Team");
            WithTag(Make(side + " Player Nickname", board, typeof(UILabel), typeof(TweenScale)), side + " Player Name");
            // Each side's power bar is an empty object holding an "Empty" sprite and a "Full"
            // sprite.
            Transform bar = Make(side + " Player Power Bar", board).transform;
            Make("Empty", bar, typeof(UISprite));
            Make("Full", bar, typeof(UISprite));
        }
        GameObject challenge = Make("Challenge Matches", board, typeof(ChallengeMatchesWonLabelUpdater));
        challenge.GetComponent<ChallengeMatchesWonLabelUpdater>().label = Label("Label", challenge.transform);

        // Left and Right go under "Controller Buttons"; Jump, Kick and PowerUp go under "Actions
        // Buttons". Every one of them targets the user's player, and none targets the CPU.
        Transform controls = Make("Controller Buttons", root.transform, typeof(UIWidget)).transform;
        MatchButton("Left", controls, PlayerInput.ButtonTypes.Left, user);
        MatchButton("Right", controls, PlayerInput.ButtonTypes.Right, user);
        Transform actions = Make("Actions Buttons", root.transform, typeof(UIWidget)).transform;
        MatchButton("Jump", actions, PlayerInput.ButtonTypes.Jump, user);
        MatchButton("Kick", actions, PlayerInput.ButtonTypes.Kick, user);
        // The PowerUp button also gets a tag and a UIButton, and its "Fire" texture is handed to
        // the user's PlayerController, which MatchPlayer has already added.
        GameObject powerUp = MatchButton("PowerUp", actions, PlayerInput.ButtonTypes.PowerUp, user);
        WithTag(powerUp, "PowerUp Button").AddComponent<UIButton>();
        user.GetComponent<PlayerController>().powerUpFire = Make("Fire", powerUp.transform, typeof(UITexture));

        // The Pause Button and the pause menu's Resume Button share MenuButtonTypes.Pause, so both
        // go through the same input case.
        MatchMenuButton("Pause Button", Make("Pause Button", root.transform).transform, MenuInput.MenuButtonTypes.Pause);
        GameObject pause = WithTag(Make("Pause Menu", root.transform, typeof(UIPanel), typeof(TweenAlpha)), "Pause");
        // A 0.5 s fade with no receiver, left disabled until something starts it.
        MatchTween(pause.GetComponent<TweenAlpha>(), 0.5f, null, null);
        MatchMenuButton("Exit Button", pause.transform, MenuInput.MenuButtonTypes.Exit);
        MatchMenuButton("Resume Button", pause.transform, MenuInput.MenuButtonTypes.Pause);
        Make("BackgroundBlack", pause.transform, typeof(BoxCollider));

        // The goal, foul and sudden death banners call the named GameManager methods when their
        // tweens finish. Game Over passes a null callback, so nothing is called for it. Each
        // banner's tag equals its name.
        MatchBanner("Goal Animation", "Goal Animation", root.transform, manager, "GoalTweenDidDisapear");
        MatchBanner("Foul Animation", "Foul Animation", root.transform, manager, "FoulTweenDidDisappear");
        MatchBanner("Sudden Death", "Sudden Death", root.transform, manager, "SuddenDeathTweenDidDisappear");
        MatchBanner("Game Over", "Game Over", root.transform, manager, null);

        // The retry pop-up is kept on the HUD, fades over 0.5 s and is switched off at the end of
        // this block, so the match always starts with it hidden.
        hud.retryVideoMenu = Make("Retry Video Menu", root.transform, typeof(UIPanel), typeof(TweenAlpha));
        MatchTween(hud.retryVideoMenu.GetComponent<TweenAlpha>(), 0.5f, null, null);
        Transform retry = hud.retryVideoMenu.transform;
        Make("Information Panel", retry, typeof(InformationPanel));
        Label("Label - Retry", Make("Data", retry).transform);
        Make("BackgroundBlack", retry, typeof(BoxCollider));
        // Built through MatchMenuButton, so the object already carries the UIButton and
        // BoxCollider the HUD fields read from it.
        hud.videoButton = MatchMenuButton("Video Button", retry, MenuInput.MenuButtonTypes.WatchVideo);
        hud.videoNGUIButton = hud.videoButton.GetComponent<UIButton>();
        // Unlike the other retry buttons, the Gems Button has no MenuInput; its click goes
        // straight to GameManager.WasteGemsToRetry.
        OnClick(Make("Gems Button", retry, typeof(UIButton), typeof(BoxCollider)), manager.GetComponent<GameManager>(), "WasteGemsToRetry");
        hud.exitButton = MatchMenuButton("Exit Button", retry, MenuInput.MenuButtonTypes.NoWatchVideo);
        hud.retyVideoExitCollider = hud.exitButton.GetComponent<BoxCollider>();
        hud.countdownSprite = Make("Countdown", retry, typeof(UISprite)).GetComponent<UISprite>();
        hud.retryVideoMenu.SetActive(false);

        // The question to buy gems when there are too few to retry.
        hud.purchaseYesNo = Make("Purchase Question", root.transform, typeof(UIPanel));
        // Yes calls the HUD's MakePurchase and No calls HidePurchaseYesNo; the whole panel starts
        // inactive.
        hud.purchaseLabel = Label("Label", hud.purchaseYesNo.transform);
        OnClick(Make("Yes", hud.purchaseYesNo.transform, typeof(UIButton)), hud, "MakePurchase");
        OnClick(Make("No", hud.purchaseYesNo.transform, typeof(UIButton)), hud, "HidePurchaseYesNo");
        hud.purchaseYesNo.SetActive(false);
    }

    /// <summary>The menu's score panel: the result, the match, goal and total coins it credits, the survival record, and
    /// its back button.</summary>
    static partial void MatchMenus(MenuHud hud, MenuManager manager)
    {
        // Several children share the name "Label", under "Match/Sprite", "Goals", "Goals/Sprite"
        // and "Total/Sprite", so lookups must use the full path. The script keeps only scorePanel,
        // scoreboard and survivalRecord.
        Transform panel = hud.scoreMenu.transform;
        ScorePanel score = hud.scoreMenu.AddComponent<ScorePanel>();
        Label("Back Label", Button(panel, "Back Button", MenuTypes.Back).transform);
        score.scorePanel = Make("Score", panel);
        Transform result = score.scorePanel.transform;
        Label("Title", result);
        Label("Label", Make("Sprite", Make("Match", result).transform).transform);
        Transform goals = Make("Goals", result).transform;
        Label("Label", goals);
        Label("Label", Make("Sprite", goals).transform);
        Label("Label", Make("Sprite", Make("Total", result).transform).transform);
        score.scoreboard = Make("Scoreboard", panel);
        Label("Player", score.scoreboard.transform);
        Label("Opponent", score.scoreboard.transform);
        score.survivalRecord = Label("Survival Record", panel).gameObject;
    }

    /// <summary>
    /// Maps each "Prefabs/..." path to a factory that builds a new object on every call. This
    /// registers three plain prefabs and 28 power-ups: 3 TypeB, 4 TypeA, 7 TypeD, 1 TypeC, 1 TypeE,
    /// then 8 TypeD and 4 TypeA across the two sides.
    /// </summary>
    static partial void RegisterMatchPrefabs()
    {
        Engine.prefabs["Prefabs/Plane_fx"] = () => Make("Plane_fx", null, typeof(Renderer));
        Engine.prefabs["Prefabs/Ice_Cage"] = () => Make("Ice_Cage", null, typeof(SpriteRenderer), typeof(PolygonCollider2D));
        Engine.prefabs["Prefabs/Bubble_Cage"] = () => Make("Bubble_Cage", null, typeof(SpriteRenderer));
        // Which effect each power-up plays: TypeD handles the names it tests; the shots that grow the ball are TypeB.
        foreach (string name in new[] { "MediumHeadFire", "MediumHeadElectric", "MediumHeadPoison" }) PowerUpPrefab(name, typeof(PowerUpTypeB));
        foreach (string name in new[] { "Ease_MB", "BackFoot", "BackFootLine", "Bubble" }) PowerUpPrefab(name, typeof(PowerUpTypeA));
        foreach (string name in new[] { "ScissorKick", "ScissorKickIce", "ScissorKickThunder", "Crossbar", "Crossbar_Bubble", "MassiveThunder", "Multishot" })
            PowerUpPrefab(name, typeof(PowerUpTypeD));
        PowerUpPrefab("MultiKick", typeof(PowerUpTypeC));
        PowerUpPrefab("MediumHeadTele", typeof(PowerUpTypeE));
        foreach (string side in new[] { "_Left", "_Right" })
        {
            // The side suffix joins the name directly, giving for example "PowerUp_Ice_Left" and
            // "PowerUp_Poison_Right".
            foreach (string name in new[] { "Ice", "Ice_MB", "Multishot_Rock", "Crossbar3" }) PowerUpPrefab(name + side, typeof(PowerUpTypeD));
            foreach (string name in new[] { "Poison", "PoisonYellow" }) PowerUpPrefab(name + side, typeof(PowerUpTypeA));
        }
    }

    /// <summary>A power-up effect: its script, the particles it plays, and for TypeA/B the sprite that grows with the ball.
    /// The multiballs (and multishots) burst three decoy balls a second into the shot, each 3 s in play.</summary>
    static void PowerUpPrefab(string name, Type effect)
    {
        // The lambda captures name and effect, so every registered key builds its own kind of
        // effect.
        Engine.prefabs["Prefabs/PowerUp_" + name] = () =>
        {
            GameObject go = Make("PowerUp_" + name, null, typeof(ParticleSystem), effect);
            if (effect == typeof(PowerUpTypeA) || effect == typeof(PowerUpTypeB)) Make("Sprite", go.transform, typeof(SpriteRenderer));
            // The cast requires every effect type passed here to derive from PowerUpFX; any other
            // type makes this line throw.
            PowerUpFX fx = (PowerUpFX)go.GetComponent(effect);
            // "Ease_MB", "Ice_MB_Left", "Multishot" and "Multishot_Rock_Right" get multiballs.
            // "MultiKick" does not, because it neither contains "_MB" nor starts with "Multishot".
            fx.withMultiball = name.Contains("_MB") || name.StartsWith("Multishot");
            // Three launch velocities, one for each decoy ball.
            fx.ballsVelocityArray = new[] { new Vector2(6f, 4f), new Vector2(7f, 6f), new Vector2(8f, 8f) };
            fx.fakeBallsLifetime = 3f;
            fx.timeWhenTheBurstStarts = 1f;
            return go;
        };
    }

    /// <summary>A player: its body and trigger, the animator, head and foot, shadow, particles and power-up anchor.</summary>
    static GameObject MatchPlayer(string name, string tag, int layer, Vector3 position, Type script, GameObject ball)
    {
        // The body's collider is a trigger, and the head and foot below get the same layer as the
        // body.
        GameObject player = Make(name, null, typeof(Rigidbody2D), typeof(Collider2D), typeof(Animator));
        WithTag(player, tag).layer = layer;
        player.transform.position = position;
        player.GetComponent<Collider2D>().isTrigger = true;
        // Only layer 10 maps to the left side; every other layer, such as the CPU's 9, maps to the
        // right.
        GameManager.SidePositions side = layer == 10 ? GameManager.SidePositions.Left : GameManager.SidePositions.Right;
        foreach (string part in new[] { "Head", "Foot" })
        {
            // Head and foot are tagged with their own names, are triggers, and are told the
            // player's side through FootController.
            GameObject limb = WithTag(Make(part, player.transform, typeof(Collider2D), typeof(FootController)), part);
            limb.layer = layer;
            limb.GetComponent<Collider2D>().isTrigger = true;
            limb.GetComponent<FootController>().playerPosition = side;
        }
        WithTag(Make("Shadow", player.transform, typeof(SpriteRenderer)), "Shadow");
        PlayerBody(player.transform);
        WithTag(Make("PowerUp Particles", player.transform, typeof(ParticleSystem)), "PowerUp Particle System");
        WithTag(Make("Dash Particles", player.transform, typeof(ParticleSystem)), "Dash Particle System");
        WithTag(Make("Stun Particles", player.transform, typeof(ParticleSystem)), "Stun Particle System");
        foreach (string particles in new[] { "Particle_Poison_Player", "Particle_Poison_Player_Red", "Particle_Poison_Player_Yellow", "Particle_Electrocuted",
            "Particle_Electrocuted_Red", "Particle_Burn", "Particle_Burn_Blue", "ParticleTeleport", "ParticleTeleportRed" })
            Make(particles, player.transform, typeof(ParticleSystem));
        // The anchor sits one unit above the start in world space; for the user at (-2, -1) that
        // is (-2, 0).
        WithTag(MatchAt("Power Up Transform", player.transform, position.x, position.y + 1f), "Power Up Transform");
        // The animator controller's transitions: the state each trigger leads to, by the names the code compares; the
        // kick's clip goes back to Idle when played.
        string[] transitions = { "RunForward", "run", "RunBackwards", "run_Back", "StopRunning", "Idle", "Jump", "Jump", "StopJumping", "Idle", "ReturnToNormal", "Idle" };
        Animator animator = player.GetComponent<Animator>();
        // The array is read in pairs: an even index holds the trigger and the next index holds the
        // state suffix. At i = 2 "RunBackwards" maps to "Base Layer.Playerstandar_run_Back". The
        // array's length must stay even, or i + 1 runs past its end.
        for (int i = 0; i < transitions.Length; i += 2) animator.transitions[transitions[i]] = "Base Layer.Playerstandar_" + transitions[i + 1];
        // The Foot_Shot state is paired with Idle and 0.3f.
        animator.exits["Base Layer.Playerstandar_Foot_Shot"] = new System.Collections.Generic.KeyValuePair<string, float>("Base Layer.Playerstandar_Idle", 0.3f);
        // Added after the head and foot, so that the player's stats, written to their FootControllers in its Awake, stay.
        player.AddComponent(script);
        // Any script other than AI is treated as PlayerController, so only those two types may be
        // passed; any other type leaves GetComponent with nothing to set.
        if (script == typeof(AI)) { player.GetComponent<AI>().ball = ball; player.GetComponent<AI>().playerPosition = side; }
        else { player.GetComponent<PlayerController>().ball = ball; player.GetComponent<PlayerController>().playerPosition = side; }
        return player;
    }

    static void GoalAt(string name, float x, GoalController.GoalSides scorer, GameObject ball)
    {
        // Each goal's tag equals its name, so renaming a goal also changes the tag it is found by.
        GameObject goal = WithTag(Make(name, null, typeof(Collider2D), typeof(GoalController)), name);
        goal.transform.position = new Vector3(x, 0f, 0f);
        goal.GetComponent<Collider2D>().isTrigger = true;
        goal.GetComponent<GoalController>().goalSide = scorer;
        goal.GetComponent<GoalController>().ball = ball;
    }

    /// <summary>An on-screen match control: PlayerInput sends its presses to the user's PlayerController.</summary>
    static GameObject MatchButton(string name, Transform parent, PlayerInput.ButtonTypes type, GameObject user)
    {
        // Has a collider and PlayerInput only, with no sprite; the press goes to the object in
        // target.
        GameObject button = Make(name, parent, typeof(BoxCollider), typeof(PlayerInput));
        button.GetComponent<PlayerInput>().buttonType = type;
        button.GetComponent<PlayerInput>().target = user;
        return button;
    }

    static GameObject MatchMenuButton(string name, Transform parent, MenuInput.MenuButtonTypes type)
    {
        // The returned object carries all four components, which is why callers can read its
        // UIButton or BoxCollider directly.
        GameObject button = Make(name, parent, typeof(UISprite), typeof(BoxCollider), typeof(UIButton), typeof(MenuInput));
        button.GetComponent<MenuInput>().buttonType = type;
        return button;
    }

    /// <summary>A banner that scales in from nothing; both ends of its scale tween call the GameManager back.</summary>
    static void MatchBanner(string name, string tag, Transform parent, GameObject manager, string callback)
    {
        // The banner starts at zero scale with its position tween off, so only the 0.5 s scale
        // tween plays, with the GameManager object as its receiver.
        GameObject banner = WithTag(Make(name, parent, typeof(TweenPosition), typeof(TweenScale)), tag);
        Make("Image", banner.transform, typeof(UITexture));
        banner.transform.localScale = Vector3.zero;
        banner.GetComponent<TweenPosition>().enabled = false;
        TweenScale scale = banner.GetComponent<TweenScale>();
        scale.from = Vector3.zero;
        MatchTween(scale, 0.5f, manager, callback);
    }

    static void MatchTween(UITweener tween, float duration, GameObject receiver, string callback)
    {
        // The tween is set up and then disabled, so it does not play until it is started
        // elsewhere. A null receiver or callback means nothing is called when it ends.
        tween.duration = duration;
        tween.eventReceiver = receiver;
        tween.callWhenFinished = callback;
        tween.enabled = false;
    }

    /// <summary>
    /// Returns the same object, so calls can chain, as in WithTag(...).layer = layer.
    /// </summary>
    static GameObject WithTag(GameObject go, string tag) { go.tag = tag; return go; }

    static GameObject MatchAt(string name, Transform parent, float x, float y)
    {
        // The world position is set after parenting, so the object lands at (x, y, 0) whatever its
        // parent's position.
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }
}
