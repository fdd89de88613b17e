// "Menu Scene": the UI Root with MenuHud and the menus it pushes and pops, the MenuManager object with the settings
// checkboxes and the language selector, the information panel, the main menu's buttons, demo player and ball.
// Other parts of the table add their objects to these menus from their own files through the hooks at the end.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void MenuScene()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Make("GAv3", null, typeof(GoogleAnalyticsV3));
        GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(MenuHud));
        MenuHud hud = root.GetComponent<MenuHud>();

        // The team choice menus are awake at load, as MenuManager.Awake fills their emblem cards (and so is added after
        // them); once the scene is awake only the menus MenuHud pushes stay active. The other menus wake when pushed.
        hud.friendlyTeamMenu = Menu(hud, "Friendly Team Menu", typeof(PlayerSelectionEnabler));
        GameObject teams = EmblemGrid(hud.friendlyTeamMenu.transform, "Team Emblem Selector");
        GameObject opponents = EmblemGrid(hud.friendlyTeamMenu.transform, "Opponent Emblem Selector");
        hud.friendlyTeamMenu.SetActive(true);
        hud.survivalMenu = Menu(hud, "Survival Menu");
        hud.survivalMenu.tag = "Survival";
        GameObject survivors = EmblemGrid(hud.survivalMenu.transform, "Survival Emblem Selector");
        hud.survivalMenu.SetActive(true);
        MenuManager manager = Make("Menu Manager", null, typeof(MenuManager), typeof(AdMantle)).GetComponent<MenuManager>();
        manager.menuHud = hud;
        manager.teamsScrollViewGrid = teams;
        manager.opponentsScrollViewGrid = opponents;
        manager.survivalScrollViewGrid = survivors;
        manager.userEmblem = Emblem(teams, "Users");
        manager.opponentEmblem = Emblem(opponents, "CPUs");
        Emblem(survivors, "Users");
        // The emblem selectors' transitions (after MenuManager, whose event they join). In a friendly, "Next Button"
        // confirms both teams and shows the player selectors; a confirmed emblem, tapped, goes back to the teams.
        EmblemTransitions[] transitions = { Transitions(teams), Transitions(opponents) };
        GameObject next = Make("Next Button", hud.friendlyTeamMenu.transform, typeof(UIButton));
        Label("Label", next.transform).text = next.name;
        foreach (EmblemTransitions selector in transitions)
        {
            OnClick(OnClick(next, selector, "TweenTransitionPlayForward"), selector, "SendAnalyticsForward");
            foreach (EmblemTransitions other in transitions) OnClick(selector.transform.Find("Emblem Menu/Emblem").gameObject, other, "TweenTransitionPlayReverse");
        }
        PlayerSelectionEnabler versus = hud.friendlyTeamMenu.GetComponent<PlayerSelectionEnabler>();
        EmblemLoader opponent = manager.opponentEmblem.GetComponent<EmblemLoader>();
        versus.labelChallengesAgainsTeam = opponent.labelChallengesAgainsTeam = Label("Challenges", hud.friendlyTeamMenu.transform);
        versus.spriteMedalChallenges = opponent.spriteMedalChallenges = Make("Medal", hud.friendlyTeamMenu.transform, typeof(UISprite)).GetComponent<UISprite>();
        Engine.sceneLoaded = () =>
        {
            foreach (GameObject hidden in new[] { hud.friendlyTeamMenu, hud.survivalMenu, manager.userPlayer.transform.parent.gameObject, manager.opponentPlayer.transform.parent.gameObject })
                hidden.SetActive(false);
        };

        hud.splashMenu = Menu(hud, "Splash Menu", typeof(SplashPanel));
        SplashPanel splash = hud.splashMenu.GetComponent<SplashPanel>();
        splash.playButton = Button(hud.splashMenu.transform, "Play Button", MenuTypes.Main);
        splash.officialAppGameObject = Make("Official App", hud.splashMenu.transform, typeof(UITexture));
        hud.splashMenu.SetActive(true);

        hud.mainMenu = Menu(hud, "Main Menu", typeof(MenuLayer));
        MenuLayer layer = hud.mainMenu.GetComponent<MenuLayer>();
        layer.menuButtons = Make("Menu Buttons", hud.mainMenu.transform);
        // The Friendly and Survival buttons set their mode as they open its menu (the league and cup slots set theirs);
        // Friendly also returns both emblem selectors to the team choice.
        GameObject friendly = Button(layer.menuButtons.transform, "Friendly Button", MenuTypes.FriendlyTeam);
        friendly.GetComponent<MenuHudInput>().gameMode = Blackboard.GameMode.Friendly;
        friendly.AddComponent<UIButton>();
        foreach (EmblemTransitions selector in transitions) OnClick(friendly, selector, "TweenTransitionPlayReverse");
        Button(layer.menuButtons.transform, "League Button", MenuTypes.League);
        Button(layer.menuButtons.transform, "Survival Button", MenuTypes.Survival).GetComponent<MenuHudInput>().gameMode = Blackboard.GameMode.Survival;
        Button(layer.menuButtons.transform, "Tournament Button", MenuTypes.Tournament);
        Button(layer.menuButtons.transform, "Editor Button", MenuTypes.PlayerEditor);
        Button(hud.mainMenu.transform, "Settings Button", MenuTypes.Settings);
        Button(hud.mainMenu.transform, "Shop Button", MenuTypes.Shop);
        layer.menuPlayer = Make("Menu Player", null, typeof(Rigidbody2D), typeof(PlayerControllerMenu)).GetComponent<PlayerControllerMenu>();
        layer.menuBall = Make("Menu Ball", null, typeof(Rigidbody2D), typeof(Collider2D), typeof(BallControllerMenu)).GetComponent<BallControllerMenu>();
        layer.menuPlayer.ball = layer.menuBall.gameObject;
        layer.menuPlayer.tag = "Player";
        Make("Body", layer.menuPlayer.transform, typeof(Animator));
        Make("Foot", layer.menuPlayer.transform, typeof(FootControllerMenu)).GetComponent<FootControllerMenu>().ball = layer.menuBall.gameObject;
        layer.menuBall.GetComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D();
        MainMenuTweensReach(layer);

        hud.settingsMenu = Menu(hud, "Settings Menu");
        Transform settings = hud.settingsMenu.transform;
        manager.soundsCheckbox = Checkbox(settings, "Sounds Checkbox", manager, "SoundsCheckboxClicked");
        manager.musicCheckbox = Checkbox(settings, "Music Checkbox", manager, "MusicCheckboxClicked");
        manager.alertsCheckbox = Checkbox(settings, "Alerts Checkbox", manager, "AlertsCheckboxClicked");
        manager.everyplayCheckbox = Checkbox(settings, "Everyplay Checkbox", manager, "EveryplayCheckboxClicked");
        manager.gamepadCheckbox = Checkbox(settings, "Gamepad Checkbox", manager, null);
        manager.gamepadCheckbox.AddComponent<GamepadSettingVisibility>();
        // The language list: a button under an object named after each language (in the order of the selector's flags)
        // chooses it; the language button opens and closes the list.
        manager.languageSelector = Make("Language Selector", settings, typeof(LanguageSelectorController));
        LanguageSelectorController flags = manager.languageSelector.GetComponent<LanguageSelectorController>();
        flags.flagsTextures = new System.Collections.Generic.List<UITexture>();
        foreach (string language in new[] { "English", "French", "Italian", "Chinese", "Spanish", "German", "Japanese", "Portuguese", "Russian", "Hebrew", "Arabic", "Korean" })
        {
            Transform item = Make(language, manager.languageSelector.transform).transform;
            flags.flagsTextures.Add(Make("Flag", item, typeof(UITexture)).GetComponent<UITexture>());
            OnClick(OnClick(Make("Button", item, typeof(UIButton)), manager, language + "LanguageSelected"), flags, "FlagsTexturesUnloader");
        }
        manager.languageSelector.SetActive(false);
        manager.languageButton = OnClick(OnClick(Make("Language Button", settings, typeof(UIButton)), manager, "ChooseLanguageButtonPressed"), flags, "FlagsTexturesLoader");
        Button(settings, "Back Button", MenuTypes.Back);

        manager.survivalRecord = Label("Survival Record", hud.survivalMenu.transform).gameObject;
        PlayButton(hud.friendlyTeamMenu.transform, "Play Friendly", Blackboard.GameMode.Friendly);
        PlayButton(hud.friendlyTeamMenu.transform, "Play League", Blackboard.GameMode.League);
        PlayButton(hud.friendlyTeamMenu.transform, "Play Cup", Blackboard.GameMode.Tournament);
        PlayButton(hud.friendlyTeamMenu.transform, "Play Next Round", Blackboard.GameMode.Survival);
        PlayButton(hud.survivalMenu.transform, "Play Survival", Blackboard.GameMode.Survival);
        Label("Back Label", Button(hud.friendlyTeamMenu.transform, "Back Button", MenuTypes.Back).transform);
        Label("Label", Make("Title", hud.friendlyTeamMenu.transform).transform);
        Button(hud.survivalMenu.transform, "Back Button", MenuTypes.Back);

        hud.friendlyPlayerMenu = Menu(hud, "Friendly Player Menu");
        hud.leagueMenu = Menu(hud, "League Menu");
        hud.tournamentMenu = Menu(hud, "Tournament Menu");
        hud.playerConfigMenu = Menu(hud, "Player Configuration Menu");
        hud.shopMenu = Menu(hud, "Shop Menu");
        hud.scoreMenu = Menu(hud, "Score Panel");
        hud.scoreMenu.tag = "Score";
        hud.prizeMenu = Menu(hud, "Prize Menu");
        hud.leagueTableMenu = Menu(hud, "League Table Menu");
        hud.tournamentPreviousLeagueMenu = Menu(hud, "Tournament Previous League Menu");
        hud.tournamentTableMenu = Menu(hud, "Tournament Table Menu");
        hud.rankingLeagueMenu = Menu(hud, "Ranking League Menu");
        hud.rankingCupGroupsMenu = Menu(hud, "Ranking Cup Groups Menu");
        hud.rankingCupPlayoffMenu = Menu(hud, "Ranking Cup Playoff Menu");
        hud.playerEditorMenu = Menu(hud, "Editor Menu");
        hud.teamChallengeMenu = Menu(hud, "Team Challenge Menu");
        hud.teamChallengeScoreMenu = Menu(hud, "Team Challenge Score Menu");
        hud.teamChallengePodiumMenu = Menu(hud, "Team Challenge Podium Menu");
        hud.moreAppsMenu = Menu(hud, "More Apps Menu");

        InformationPanel information = Make("Information Panel", root.transform, typeof(InformationPanel)).GetComponent<InformationPanel>();
        information.coins = Label("Coins", information.transform);
        information.gems = Label("Gems", information.transform);
        information.userLevel = Label("Level", information.transform);

        // The developers' debug panel (Test, with the UserStats it counts goals in), pressed through its OnGUI buttons: on
        // the launch only, as its Start begins a survival run of its own, which would end the player's at every return.
        if (Time.frameCount == 0) Make("Debug Panel", null, typeof(UserStats), typeof(Test));

        PlayerMenus(hud, manager);
        EconomyMenus(hud);
        CompetitionMenus(hud, manager);
        MatchMenus(hud, manager);
        ServicesMenus(hud, manager);
    }

    // Hooks for the parts of the table that have not added their own call above.
    static partial void CompetitionMenus(MenuHud hud, MenuManager manager);
    static partial void MatchMenus(MenuHud hud, MenuManager manager);
    static partial void ServicesMenus(MenuHud hud, MenuManager manager);

    /// <summary>"Loader Scene": its script opens the scene Blackboard.sceneToLoad names.</summary>
    static void LoaderScene()
    {
        Make("Loader", null, typeof(LoaderSceneManager));
    }

    /// <summary>A menu MenuHud pushes and pops: its slide-in reports TweenPositionEnded and its leaving scale OnFinished
    /// to the UI Root's MenuHud. It starts inactive; MenuHud activates it when pushed.</summary>
    static GameObject Menu(MenuHud hud, string name, params Type[] scripts)
    {
        GameObject menu = Make(name, hud.transform, scripts);
        TweenPosition slide = menu.AddComponent<TweenPosition>();
        slide.duration = 0.5f; slide.enabled = false;
        slide.eventReceiver = hud.gameObject; slide.callWhenFinished = "TweenPositionEnded";
        TweenScale leave = menu.AddComponent<TweenScale>();
        leave.to = Vector3.zero; leave.duration = 0.3f; leave.enabled = false;
        leave.eventReceiver = hud.gameObject; leave.callWhenFinished = "OnFinished";
        menu.SetActive(false);
        return menu;
    }

    /// <summary>The main menu's slide-in sets the demo player and ball going; its leaving stops them.</summary>
    static void MainMenuTweensReach(MenuLayer layer)
    {
        layer.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(layer, "TweenPositionEnded"));
        layer.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(layer, "TweenScaleEnded"));
    }

    /// <summary>A button that opens a menu through MenuHudInput.</summary>
    static GameObject Button(Transform parent, string name, MenuTypes menu)
    {
        MenuHudInput input = HudButton(parent, name, MenuHudInput.MenuHudButtonTypes.ShowMenu);
        input.menu = menu;
        return input.gameObject;
    }

    /// <summary>A button that starts a match of the mode through MenuHudInput.</summary>
    static GameObject PlayButton(Transform parent, string name, Blackboard.GameMode mode)
    {
        MenuHudInput input = HudButton(parent, name, MenuHudInput.MenuHudButtonTypes.Play);
        input.gameMode = mode;
        return input.gameObject;
    }

    /// <summary>A MenuHudInput button of that type; its label shows its name.</summary>
    static MenuHudInput HudButton(Transform parent, string name, MenuHudInput.MenuHudButtonTypes type)
    {
        MenuHudInput input = Make(name, parent, typeof(MenuHudInput)).GetComponent<MenuHudInput>();
        Label("Label", input.transform).text = name;
        input.buttonType = type;
        return input;
    }

    /// <summary>An NGUI button whose click calls the target's method, as an EventDelegate wired in the scene.</summary>
    static GameObject OnClick(GameObject button, MonoBehaviour target, string method)
    {
        button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>A settings checkbox: a UIToggle with its Checkmark and Background, clicked through a UIButton.</summary>
    static GameObject Checkbox(Transform parent, string name, MonoBehaviour target, string method)
    {
        GameObject box = Make(name, parent, typeof(UIToggle), typeof(UIButton));
        Make("Checkmark", box.transform);
        Make("Background", box.transform);
        if (method != null) OnClick(box, target, method);
        return box;
    }

    /// <summary>The emblem selector's loader of the chosen team's emblem and name (after MenuManager, whose lists it reads),
    /// which its previous/next buttons call.</summary>
    static GameObject Emblem(GameObject grid, string side)
    {
        Transform selector = grid.transform.parent.parent;
        EmblemLoader loader = Make("Emblem", selector, typeof(EmblemLoader)).GetComponent<EmblemLoader>();
        loader.label = Label("Team Name", loader.transform).gameObject;
        OnClick(selector.Find("Left Button").gameObject, loader, side + "PreviousEmblem");
        OnClick(selector.Find("Right Button").gameObject, loader, side + "NextEmblem");
        return loader.gameObject;
    }

    /// <summary>An emblem selector's transition between browsing and a confirmed team: its tweens and its emblem's button,
    /// enabled once confirmed.</summary>
    static EmblemTransitions Transitions(GameObject grid)
    {
        GameObject selector = grid.transform.parent.parent.gameObject;
        foreach (UITweener tween in new UITweener[] { selector.AddComponent<TweenPosition>(), selector.AddComponent<TweenScale>() }) tween.enabled = false;
        Make("Emblem", Make("Emblem Menu", selector.transform).transform, typeof(UIButton)).GetComponent<UIButton>().enabled = false;
        return selector.AddComponent<EmblemTransitions>();
    }

    /// <summary>A scroll view (a clipped UIPanel) under an object of that name, holding a grid.</summary>
    static GameObject Grid(Transform menu, string name)
    {
        return Make("Grid", Make("Scroll View", Make(name, menu).transform, typeof(UIPanel)).transform);
    }

    /// <summary>An emblem selector: its previous/next buttons and a grid with a card for each team of Teams-Only.json,
    /// which MenuManager binds to the teams in order.</summary>
    static GameObject EmblemGrid(Transform menu, string name)
    {
        GameObject grid = Grid(menu, name);
        Make("Left Button", menu.Find(name), typeof(UIButton));
        Make("Right Button", menu.Find(name), typeof(UIButton));
        int count = LitJson.JsonMapper.ToObject(((TextAsset)Resources.Load("Teams-Only")).text).Count;
        for (int i = 0; i < count; i++)
        {
            Transform card = Make("Card " + (i + 1), grid.transform, typeof(EmblemPrefabComponent)).transform;
            Label("Country", card);
            foreach (string texture in new[] { "Player", "Emblem", "PowerUp" }) Make(texture, card, typeof(UITexture));
            Make("PowerUp Button", card, typeof(UIButton));
            UISprite[] stars = new UISprite[5];
            for (int s = 0; s < 5; s++) stars[s] = Make("Star " + (s + 1), card, typeof(UISprite)).GetComponent<UISprite>();
            card.GetComponent<EmblemPrefabComponent>().starsGameObject = stars;
        }
        return grid;
    }
}
