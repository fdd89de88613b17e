// The services' part of the table. In "Menu Scene": the more-apps menu (its scroll view, two app tiles and the main
// menu's button to it), the Play Games button, the atlas choice, the blurred screenshot's texture, the ranking
// buttons of the pre-match menu (opening the league table and the cup's ranking tables), the score panel's video
// sharing button, the settings' Everyplay enabler and the Arabic entry's fixed texts. The tutorial overlay prefabs
// (phone and tablet), whose TutorialComponent part is closed through TutorialComponent.CloseTutorial, as its close
// button's EventDelegate would.
using UnityEngine;

public static partial class Scenes
{
    static partial void ServicesMenus(MenuHud hud, MenuManager manager)
    {
        Button(hud.mainMenu.transform, "More Apps Button", MenuTypes.MoreApps);
        Make("PlayGames Button", hud.mainMenu.transform, typeof(UIButton), typeof(GameCenterEnabler));
        Make("Atlas Quality", hud.transform, typeof(AtlasQualitySelector));
        Make("Blur Screenshot", hud.transform, typeof(UITexture), typeof(ScreenShotForBlur));
        Transform apps = Make("Scroll View", hud.moreAppsMenu.transform, typeof(UIPanel), typeof(ScrollViewResizer)).transform;
        foreach (AlleRoAppButton.Position position in new[] { AlleRoAppButton.Position.One, AlleRoAppButton.Position.Two })
        {
            AlleRoAppButton app = Make("App " + position, apps, typeof(UITexture), typeof(UIButton), typeof(AlleRoAppButton)).GetComponent<AlleRoAppButton>();
            app.position = position;
            Label("Name", app.transform);
            OnClick(app.gameObject, app, "AppPressed");
        }
        Button(hud.moreAppsMenu.transform, "Back Button", MenuTypes.Back);

        hud.friendlyTeamMenu.AddComponent<RankingButtonActivator>().RankingLeagueButton = Button(hud.friendlyTeamMenu.transform, "Ranking League Button", MenuTypes.LeagueTable);
        hud.friendlyTeamMenu.AddComponent<RankingCupButtonActivator>().RankingCupButton = Button(hud.friendlyTeamMenu.transform, "Ranking Cup Button", MenuTypes.CupTable);
        // The ranking tables trade their back button for the one of the rankings when opened from there.
        foreach (GameObject table in new[] { hud.leagueTableMenu, hud.rankingCupGroupsMenu, hud.rankingCupPlayoffMenu })
        {
            Button(table.transform, "Back Button 4ranking", MenuTypes.Back).SetActive(false);
            if (table.transform.Find("Back Button") == null) Button(table.transform, "Back Button", MenuTypes.Back);
        }

        ScorePanel score = hud.scoreMenu.GetComponent<ScorePanel>();
        score.everyplayButton = Make("Everyplay Button", hud.scoreMenu.transform);
        Label("Label Reward", Make("Sprite", OnClick(Make("Share", score.everyplayButton.transform, typeof(UIButton)), score, "ManageEveryplay").transform).transform);
        Make("Thumbnail Image", Make("Thumbnail", score.everyplayButton.transform, typeof(UISprite)).transform, typeof(UITexture));
        score.enableEveryplayText = Label("Enable Everyplay", hud.scoreMenu.transform).gameObject;

        EveryplayButtonEnabler everyplay = hud.settingsMenu.AddComponent<EveryplayButtonEnabler>();
        everyplay.everyplaySettingsButton = manager.everyplayCheckbox;
        everyplay.languageSettingsButton = manager.languageButton;
        Transform arabic = manager.languageSelector.transform.Find("Arabic");
        Make("Title", arabic, typeof(TextMesh), typeof(Fix3dTextCS)).GetComponent<Fix3dTextCS>().text = "العربية";
        Make("Caption", arabic, typeof(GUIText), typeof(FixGUITextCS)).GetComponent<FixGUITextCS>().text = "العربية";
    }

    static partial void RegisterServicesPrefabs()
    {
        foreach (string name in new[] { "TutorialMenus", "TutorialMenusIpad" })
            Engine.prefabs["Prefabs/Tutorial/" + name] = () => Make("Tutorial", Make(name).transform, typeof(TutorialComponent)).transform.parent.gameObject;
    }
}
