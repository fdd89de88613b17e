// The player's own set-up in "Menu Scene": the editor (body-part buttons, asset grid, figure, name); the team and
// opponent selectors of the friendly team menu (figure, previous/next, three kits, buy button, lock, the power-up
// chosen) and its way to the skills of the player configuration menu; and their prefabs: the editor's grid cell, the
// kit purchase, skill upgrade and power-up selection messages.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Adds the player's objects to the menus the menu scene made.</summary>
    static void PlayerMenus(MenuHud hud, MenuManager manager)
    {
        EditorMenu(hud.playerEditorMenu.transform);
        FriendlyTeamMenuController kits = hud.friendlyTeamMenu.AddComponent<FriendlyTeamMenuController>();
        manager.userPlayer = KitSelector(hud.friendlyTeamMenu.transform, "Team Selector", false, kits);
        manager.opponentPlayer = KitSelector(hud.friendlyTeamMenu.transform, "Opponent Selector", true, kits);
        Transform user = manager.userPlayer.transform.parent;
        user.gameObject.tag = "Player Menu";
        manager.opponentPlayer.transform.parent.gameObject.tag = "Enemy Menu";
        OnClick(Make("Random Button", manager.opponentPlayer.transform.parent, typeof(UIButton)), manager.opponentPlayer.GetComponent<PlayerLoader>(), "ShowRandomOpponentPlayer");
        Transform powerUp = Make("PowerUp Panel", user, typeof(PowerUpPanel)).transform;
        powerUp.GetComponent<PowerUpPanel>().selectedPowerup = Make("Selected PowerUp", powerUp, typeof(UITexture), typeof(PowerUpSelected));
        OnClick(Make("Change PowerUp", powerUp, typeof(UIButton)), manager, "SelectPowerUpPressed");
        Button(hud.friendlyTeamMenu.transform, "Skills Button", MenuTypes.PlayerConfiguration);
        SkillsPanel(hud.playerConfigMenu.transform);
        // Playing with a kit still locked is refused with the reason; going back clears the locks and kits.
        foreach (GameObject menu in new[] { hud.friendlyTeamMenu, hud.playerConfigMenu })
            foreach (MenuHudInput play in menu.GetComponentsInChildren<MenuHudInput>(true))
                if (play.buttonType == MenuHudInput.MenuHudButtonTypes.Play) play.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(kits, "AdvanceOnSubMenu"));
        hud.friendlyTeamMenu.transform.Find("Back Button").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(kits, "BackUpOnSubMenu"));
    }

    static void EditorMenu(Transform menu)
    {
        BodyPartSelectorController parts = Make("Body Part Selector", menu, typeof(BodyPartSelectorController)).GetComponent<BodyPartSelectorController>();
        foreach (string part in new[] { "Head", "Hair", "Eyes", "Nose", "Mouth", "Beard", "Skin" })
            typeof(BodyPartSelectorController).GetField(part + "Button").SetValue(parts,
                OnClick(Make(part + " Button", menu, typeof(UIButton)), parts, part + "ButtonPressed"));
        OnClick(Make("Back Button", menu, typeof(UIButton)), parts, "BackButtonPressed");
        OnClick(Make("Team Challenge Button", menu, typeof(UIButton)), parts, "TeamChallengePressed");
        GameObject displayer = Make("Displayer", menu, typeof(UIPanel), typeof(UIScrollView));
        displayer.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 632f, 632f);
        parts.displayerPanel = displayer.GetComponent<UIPanel>();
        parts.displayerScrollView = displayer.GetComponent<UIScrollView>();
        GameObject grid = Make("Grid", displayer.transform, typeof(UIGrid), typeof(UICenterOnChild));
        parts.displayerGrid = grid.GetComponent<UIGrid>();
        parts.displayerCenterOnChild = grid.GetComponent<UICenterOnChild>();
        parts.selector = Make("Selector", parts.transform, typeof(UISprite));

        PlayerFigure(menu, "Editor Player", typeof(EditorPlayerLoader)).GetComponent<EditorPlayerLoader>().selectorController = parts;
        GameObject name = Make("Name", menu, typeof(EditorNameController));
        UIInput input = Make("Input", name.transform, typeof(UIInput)).GetComponent<UIInput>();
        input.label = Label("Label", name.transform);
        input.onSubmit.Add(new EventDelegate(name.GetComponent<EditorNameController>(), "NameChanged"));
    }

    /// <summary>A figure whose loader dresses the children carrying the body-part and kit tags.</summary>
    static GameObject PlayerFigure(Transform parent, string name, Type loader)
    {
        GameObject figure = Make(name, parent, typeof(Animator), loader);
        PlayerBody(figure.transform);
        return figure;
    }

    /// <summary>The sprites of a figure, one a body-part or kit tag; a child already named after the tag (the match
    /// player's head and foot) carries its sprite itself.</summary>
    static void PlayerBody(Transform figure)
    {
        foreach (string tag in Enum.GetNames(typeof(PlayerEditorFather.bodyTag)).Concat(Enum.GetNames(typeof(PlayerEditorFather.ClothesTag))))
        {
            Transform part = figure.Find(tag) ?? Make(tag, figure).transform;
            part.gameObject.AddComponent<SpriteRenderer>();
            part.tag = tag;
        }
    }

    /// <summary>One side of the friendly team menu: the figure, its name, previous/next player, three kits, the buy
    /// button whose label PlayerLoader prices, and the lock shown over a locked kit. The user's side also shows the
    /// power-up chosen and opens the list; the opponent's draws a random player of the team.</summary>
    static GameObject KitSelector(Transform menu, string name, bool cpu, FriendlyTeamMenuController kits)
    {
        Transform side = Make(name, menu).transform;
        PlayerLoader loader = PlayerFigure(side, "PlayerStandarMenu", typeof(PlayerLoader)).GetComponent<PlayerLoader>();
        loader.isCpu = cpu;
        loader.footballerName = Make("Player Name", side, typeof(UILabel));
        string who = cpu ? "CPUs" : "Users";
        OnClick(Make("Left Button", side, typeof(UIButton)), loader, who + "PreviousPlayer");
        OnClick(Make("Right Button", side, typeof(UIButton)), loader, who + "NextPlayer");
        loader.EquipmentButtons = new System.Collections.Generic.List<GameObject>();
        string[] kitMethods = cpu ? new[] { "EnemieFirstClothes", "EnemieSecondClothes", "EnemieThirdClothes" } : new[] { "FirstClothes", "SecondClothes", "ThirdClothes" };
        for (int option = 0; option < 3; option++)
        {
            GameObject kit = Make("Clothes" + (option + 1) + " Button", side, typeof(UI2DSprite), typeof(UIButton), typeof(TweenScale), typeof(ClothesButtonLoader));
            kit.GetComponent<ClothesButtonLoader>().option = option;
            kit.GetComponent<ClothesButtonLoader>().isCpu = cpu;
            Make("Right Shoulder", kit.transform, typeof(UI2DSprite));
            Make("Left Shoulder", kit.transform, typeof(UI2DSprite));
            loader.EquipmentButtons.Add(OnClick(kit, loader, kitMethods[option]));
        }
        GameObject buy = Make("Buy Button", side, typeof(UIButton), typeof(TweenScale), typeof(BuyButtonController));
        buy.GetComponent<BuyButtonController>().isCpu = cpu;
        OnClick(buy, kits, cpu ? "UnlockEquipmentForCpu" : "UnlockEquipmentForPlayer");
        loader.buyButtonLabel = Make("Price", buy.transform, typeof(UILabel)).GetComponent<UILabel>();
        buy.SetActive(false);
        Make("Lock", side, typeof(SpriteRenderer), typeof(PlayerSelectedLocker)).GetComponent<PlayerSelectedLocker>().isCpu = cpu;
        return loader.gameObject;
    }

    /// <summary>The player configuration menu's "Skills": per skill its bar, its button (whose scale tween reports to
    /// TweenerFinished) with price, coins, plus and max marks; the play button (a friendly match, the mode of the
    /// friendly team menu it is reached from).</summary>
    static void SkillsPanel(Transform menu)
    {
        PlayerSkills skills = Make("Skills", menu, typeof(PlayerSkills)).GetComponent<PlayerSkills>();
        foreach (string skill in new[] { "speed", "kick", "jump", "dash", "power" })
        {
            Transform group = Make(skill, skills.transform).transform;
            GameObject button = Make("Button", group, typeof(UISprite), typeof(UIButton), typeof(BoxCollider), typeof(TweenScale));
            TweenScale tween = button.GetComponent<TweenScale>();
            tween.to = Vector3.one; tween.enabled = false;
            tween.eventReceiver = skills.gameObject; tween.callWhenFinished = "TweenerFinished";
            OnClick(button, skills, "Expand" + char.ToUpper(skill[0]) + skill.Substring(1) + "Button");
            Make("Price", group, typeof(UILabel));
            Make("Coins", group);
            typeof(PlayerSkills).GetField(skill + "Button").SetValue(skills, button);
            typeof(PlayerSkills).GetField(skill + "Slider").SetValue(skills, Make("Slider", group, typeof(UISlider)).GetComponent<UISlider>());
            typeof(PlayerSkills).GetField(skill + "Plus").SetValue(skills, Make("Plus", group, typeof(UISprite)));
            typeof(PlayerSkills).GetField(skill + "Max").SetValue(skills, Make("Max", group));
        }
        skills.playButton = PlayButton(menu, "Play Button", Blackboard.GameMode.Friendly);
        skills.playButton.AddComponent<BoxCollider>();
        skills.playVideoButton = OnClick(Make("Video Button", skills.transform, typeof(UIButton), typeof(BoxCollider)), skills, "PlaySkillVideo");
        skills.playVideoReward = Label("Reward", skills.playVideoButton.transform);
        Button(menu, "Back Button", MenuTypes.Back);
    }

    static partial void RegisterPlayerPrefabs()
    {
        Engine.prefabs["Prefabs/BodyAsset"] = () =>
        {
            GameObject asset = Make("BodyAsset", null, typeof(EditorAssetInput), typeof(BoxCollider));
            Make("Texture", asset.transform, typeof(UITexture));
            return asset;
        };
        Engine.prefabs["Prefabs/Messages/MessageUpgradingSkill"] = () => InformationMessage("OK");
        Engine.prefabs["Prefabs/Messages/MessageUnlockClothes"] = () =>
        {
            GameObject go = Popup(typeof(MessageUnlockClothes));
            go.GetComponent<MessageUnlockClothes>().labelMessage = Label("Text", go.transform);
            go.GetComponent<MessageUnlockClothes>().labelPrice = Label("Price", go.transform);
            Answer(go.transform, "Accept", "Accept");
            Answer(go.transform, "Cancel", "CloseMessage");
            return go;
        };
        Engine.prefabs["Prefabs/Messages/MessagePowerUpSelection"] = PowerUpSelectionMessage;
    }

    /// <summary>The power-up list: a row per power-up of PowerUpsData, named and labelled with its public name, with
    /// its lock, buy (priced), use and selected marks.</summary>
    static GameObject PowerUpSelectionMessage()
    {
        GameObject go = Popup(typeof(MessagePowerUpSelection));
        MessagePowerUpSelection selection = go.GetComponent<MessagePowerUpSelection>();
        selection.powerupsScrollView = Make("Scroll View", go.transform, typeof(UIPanel));
        selection.powerupsScrollViewGrid = Make("Grid", selection.powerupsScrollView.transform, typeof(UIGrid));
        foreach (var entry in MenuManager.Instance.powerupsList)
        {
            PowerUpScrollElement row = Make(entry["publicName"], selection.powerupsScrollViewGrid.transform, typeof(UIWidget), typeof(PowerUpScrollElement)).GetComponent<PowerUpScrollElement>();
            row.name = Label("Name", row.transform).gameObject;
            row.name.GetComponent<UILabel>().text = entry["publicName"];
            row.buyButton = OnClick(Make("Buy Button", row.transform, typeof(UIButton)), row, "BuyingPowerUp");
            Label("Price", row.buyButton.transform);
            row.useButton = OnClick(Make("Use Button", row.transform, typeof(UIButton)), row, "PowerupSelected");
            row.lockButton = Make("Lock", row.transform);
            row.checkButton = Make("Check", row.transform);
            row.selectedButton = Make("Selected", row.transform);
        }
        Answer(go.transform, "Close", "CloseMessage");
        return go;
    }
}
