// The pop-ups SingletonMessagesCenter loads from "Prefabs/Messages/<name>": each with its script, the UIPanel and the
// "BackgroundBlack" collider MessageComponentAbstract reads, the labels and objects its script reads and the buttons
// that answer it. A button runs the named method on the scripts of the message it belongs to, as the EventDelegate
// wired in the prefab would. The scripts of "MessageYesOrNo", "MessageUnlockCup" and "MessageRetryVideo" are not in
// the repository: the first two carry the plain information and base scripts, the retry video the reward script that
// reads what ShopPanel and PlayerSkills put in a VideoReward message (text, amount, coins or gems).
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Each message path is mapped to a builder delegate that makes the pop-up's objects, not to a
    /// built object.
    /// </summary>
    static partial void RegisterEconomyPrefabs()
    {
        // Only the information pop-up gets a button from this call: one "OK" that sends
        // CloseMessage. The Yes/No and shop pop-ups call InformationMessage with no names and add
        // their own answers.
        Engine.prefabs["Prefabs/Messages/MessageInformation"] = () => InformationMessage("OK");
        Engine.prefabs["Prefabs/Messages/MessageYesOrNo"] = YesOrNoMessage;
        Engine.prefabs["Prefabs/Messages/MessageShop"] = ShopMessage;
        Engine.prefabs["Prefabs/Messages/MessageExchangeMoney"] = ExchangeMoneyMessage;
        Engine.prefabs["Prefabs/Messages/MessageImproveYourSkills"] = ImproveYourSkillsMessage;
        // Both paths share one builder, so a gem won and a retry video message have the same
        // objects and the same MessageDefaultRewardComponent.
        Engine.prefabs["Prefabs/Messages/MessageGemWon"] = RewardMessage;
        Engine.prefabs["Prefabs/Messages/MessageRetryVideo"] = RewardMessage;
        Engine.prefabs["Prefabs/Messages/MessageChallengueUnlocked"] = ChallengeMessage;
        Engine.prefabs["Prefabs/Messages/MessageUnlockCup"] = UnlockCupMessage;
        Engine.prefabs["Prefabs/Messages/MessageDailyReward"] = DailyRewardMessage;
        Engine.prefabs["Prefabs/Messages/MessageLevelUp"] = LevelUpMessage;
    }

    /// <summary>
    /// Every pop-up's root is an unparented object named "Message" holding a UIPanel and the given
    /// script, with a "BackgroundBlack" child that has a BoxCollider.
    /// </summary>
    static GameObject Popup(Type script)
    {
        GameObject go = Make("Message", null, typeof(UIPanel), script);
        Make("BackgroundBlack", go.transform, typeof(BoxCollider));
        return go;
    }

    /// <summary>A button of the message that runs the method on the message's scripts.</summary>
    static GameObject Answer(Transform parent, string name, string method)
    {
        // The callback walks up from the pressed button, UIButton.current, to the first transform
        // holding a MessageComponentAbstract. SendMessage then runs the method on every script of
        // that object. So an answer must sit somewhere under its message's root, even when nested
        // as in the shop's "Gems 3/Button".
        return Answer(parent, name, () =>
        {
            Transform message = UIButton.current.transform;
            while (message.GetComponent<MessageComponentAbstract>() == null) message = message.parent;
            message.gameObject.SendMessage(method);
        });
    }

    static GameObject Answer(Transform parent, string name, EventDelegate.Callback call)
    {
        // The BoxCollider is what lets the button take a tap, since a button without an enabled
        // collider takes none.
        GameObject button = Make(name, parent, typeof(UIButton), typeof(BoxCollider));
        button.GetComponent<UIButton>().onClick.Add(new EventDelegate(call));
        return button;
    }

    /// <summary>
    /// Makes a child with a UILabel and returns the label itself, so callers can set its text or
    /// store it in a script field directly.
    /// </summary>
    static UILabel Label(string name, Transform parent) { return Make(name, parent, typeof(UILabel)).GetComponent<UILabel>(); }

    /// <summary>The coins and gems shown on the shop and exchange pop-ups.</summary>
    static Transform Balances(Transform message)
    {
        // ExchangeMoneyMessage finds the two labels by the paths "Coins/Label" and
        // "Diamonds/Label", so these names must stay as they are.
        Transform panel = Make("Information Panel", message, typeof(UIWidget)).transform;
        Label("Label", Make("Coins", panel).transform);
        Label("Label", Make("Diamonds", panel).transform);
        return panel;
    }

    static GameObject InformationMessage(params string[] buttons)
    {
        GameObject go = Popup(typeof(MessageInformationComponent));
        MessageInformationComponent information = go.GetComponent<MessageInformationComponent>();
        // TextToShow holds the label's GameObject, which sits under a "Data" child, rather than
        // the UILabel component.
        information.TextToShow = Label("Text", Make("Data", go.transform).transform).gameObject;
        information.spinner = Make("Spinner", go.transform, typeof(UISprite));
        // Each name given becomes a button that closes the message. With no names, the caller adds
        // its own buttons.
        foreach (string button in buttons) Answer(go.transform, button, "CloseMessage");
        return go;
    }

    /// <summary>The one Yes/No question of the jobs, ShopPanel's offer of a gem pack: Yes buys it.</summary>
    static GameObject YesOrNoMessage()
    {
        // The base has no buttons, so Yes and No are the only answers.
        GameObject go = InformationMessage();
        Answer(go.transform, "Yes", () =>
        {
            // The purchase is started first, and then the current message is closed through the
            // messages center, without SendMessage.
            SingletonInAppManager.Instance.PurchaseSuggestedIAP();
            SingletonMessagesCenter.Instance.CloseCurrentMessage();
        });
        Answer(go.transform, "No", "CloseMessage");
        return go;
    }

    static GameObject ShopMessage()
    {
        GameObject go = InformationMessage();
        // ShopPopUp sits beside MessageInformationComponent on the root, so every answer sent by
        // SendMessage reaches both scripts.
        go.AddComponent<ShopPopUp>();
        Balances(go.transform);
        Transform packs = Make("Gems Panel", go.transform).transform;
        // Packs are numbered from 1 to 5. The button of pack i sends "Gems" + i + "Press", so pack
        // 3's button sends Gems3Press.
        for (int i = 1; i <= 5; i++)
        {
            Transform pack = Make("Gems " + i, packs).transform;
            Label("Button Label", Answer(pack, "Button", "Gems" + i + "Press").transform);
            Label("Label", pack);
        }
        Answer(go.transform, "Close", "CloseMessage");
        return go;
    }

    static GameObject ExchangeMoneyMessage()
    {
        GameObject go = Popup(typeof(MessageExchangeMoney));
        MessageExchangeMoney exchange = go.GetComponent<MessageExchangeMoney>();
        exchange.labelExchangeMoney = Label("Coins Needed", go.transform);
        exchange.labelPrizeGems = Label("Gems Price", go.transform);
        Transform balances = Balances(go.transform);
        // These paths depend on the names Balances gives.
        exchange.coins = balances.Find("Coins/Label").GetComponent<UILabel>();
        exchange.gold = balances.Find("Diamonds/Label").GetComponent<UILabel>();
        // Accept sends the method of the same name to the message's scripts, and Cancel closes the
        // message.
        Answer(go.transform, "Accept", "Accept");
        Answer(go.transform, "Cancel", "CloseMessage");
        return go;
    }

    static GameObject ImproveYourSkillsMessage()
    {
        GameObject go = Popup(typeof(MessageImproveYourSkills));
        MessageImproveYourSkills skills = go.GetComponent<MessageImproveYourSkills>();
        skills.labelTitle = Label("Title", go.transform);
        skills.labelText = Label("Text", go.transform);
        // Both buttons close the message. The script also keeps them as fields.
        skills.playButton = Answer(go.transform, "Play", "CloseMessage");
        skills.improveButton = Answer(go.transform, "Improve", "CloseMessage");
        return go;
    }

    static GameObject RewardMessage()
    {
        GameObject go = Popup(typeof(MessageDefaultRewardComponent));
        MessageDefaultRewardComponent reward = go.GetComponent<MessageDefaultRewardComponent>();
        reward.labelTitle = Label("Title", go.transform);
        reward.labelMessage = Label("Text", go.transform);
        reward.labelReward = Label("Reward", go.transform);
        // The TweenAlpha is added with its default settings, on the reward label only.
        reward.labelReward.gameObject.AddComponent<TweenAlpha>();
        reward.iconGems = Make("Gem", go.transform);
        reward.iconCoins = Make("Coin", go.transform);
        // Collect sends AcceptReward, and OK sends CloseMessage. The script keeps both buttons.
        reward.buttonReward = Answer(go.transform, "Collect", "AcceptReward");
        reward.buttonOk = Answer(go.transform, "OK", "CloseMessage");
        return go;
    }

    static GameObject ChallengeMessage()
    {
        GameObject go = Popup(typeof(MessageChallengueUnlockedComponent));
        MessageChallengueUnlockedComponent challenge = go.GetComponent<MessageChallengueUnlockedComponent>();
        // The array length and the loop both use 6, so the ticks are "Tick 1" to "Tick 6" at
        // indices 0 to 5.
        challenge.tickForChallengue = new GameObject[6];
        for (int i = 0; i < 6; i++) challenge.tickForChallengue[i] = Make("Tick " + (i + 1), go.transform, typeof(UISprite));
        challenge.labelRewardCoins = Label("Reward", go.transform);
        // OK closes through the messages center directly instead of sending a method to the
        // message's scripts.
        Answer(go.transform, "OK", () => SingletonMessagesCenter.Instance.CloseCurrentMessage());
        return go;
    }

    static GameObject UnlockCupMessage()
    {
        GameObject go = Popup(typeof(MessageComponentAbstract));
        // OK is the only answer, and it closes the current message through the messages center.
        Answer(go.transform, "OK", () => SingletonMessagesCenter.Instance.CloseCurrentMessage());
        return go;
    }

    static GameObject DailyRewardMessage()
    {
        GameObject go = Popup(typeof(MessageDailyRewardComponent));
        MessageDailyRewardComponent daily = go.GetComponent<MessageDailyRewardComponent>();
        // The two arrays are parallel: index i holds "Day i+1" and that day's "x2" badge, which
        // starts inactive.
        daily.rewards = new GameObject[6];
        daily.x2Badges = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // The assignment stores the day object in rewards[i] and yields it, so its transform
            // becomes the parent of the day's labels and parts.
            Transform day = (daily.rewards[i] = Make("Day " + (i + 1), go.transform)).transform;
            foreach (string label in new[] { "CoinsLabel", "Title", "Day number" }) Label(label, day);
            Make("Coin", day, typeof(UISprite));
            Make("Gem", day, typeof(UISprite));
            Make("BigCoins", day, typeof(UIWidget));
            Make("BigGems", day, typeof(UIWidget));
            foreach (string part in new[] { "BackgroundGreen", "BackgroundGrey", "BottomBlueBand", "BottomRedBand", "SpriteTickGreen", "SpriteTickWhite", "Lock" })
                Make(part, day);
            (daily.x2Badges[i] = Make("x2", day)).SetActive(false);
        }
        // Get It sends AcceptDailyReward and also carries a UISprite.
        daily.getItButton = Answer(go.transform, "Get It", "AcceptDailyReward");
        daily.getItButton.AddComponent<UISprite>();
        // The video button sends DoubleRewardByVideo and has a child label.
        daily.videoButton = Answer(go.transform, "Video Button", "DoubleRewardByVideo");
        Label("Label", daily.videoButton.transform);
        daily.videoText = Make("Video Text", go.transform);
        daily.x2Cash = Make("x2 Cash", go.transform);
        daily.x2Gold = Make("x2 Gold", go.transform);
        return go;
    }

    static GameObject LevelUpMessage()
    {
        GameObject go = Popup(typeof(MessageLevelUpComponent));
        MessageLevelUpComponent levelUp = go.GetComponent<MessageLevelUpComponent>();
        levelUp.starsTexture = new UITexture[3];
        levelUp.starsParticleSystem = new ParticleSystem[3];
        // Star i+1 goes to index i of starsTexture, and its "Particles" child goes to the same
        // index of starsParticleSystem.
        for (int i = 0; i < 3; i++)
        {
            levelUp.starsTexture[i] = Make("Star " + (i + 1), go.transform, typeof(UITexture)).GetComponent<UITexture>();
            levelUp.starsParticleSystem[i] = Make("Particles", levelUp.starsTexture[i].transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        }
        levelUp.levelUpLabelLevel = Label("Level", go.transform);
        levelUp.gemsEarned = Label("Gems", go.transform);
        levelUp.gameLevelLabel = Label("Title", go.transform);
        levelUp.cupTexture = Make("Cup", go.transform, typeof(UITexture));
        // Share sends ShareByFacebook, and OK sends CloseMessage.
        levelUp.shareFacebookButton = Answer(go.transform, "Share", "ShareByFacebook");
        Answer(go.transform, "OK", "CloseMessage");
        return go;
    }
}
