// The economy and its pop-ups: the shop and in-app purchases, rewarded videos, the daily reward, level up and the
// message centre.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class EconomyTests : GameTest
{
    /// <summary>Takes the day's reward (100 coins on a first start) once its button takes taps.</summary>
    static void TakeTheDaysReward()
    {
        Player.Wait(4);
        Player.Tap("Get It");
        Player.Wait(1);
    }

    /// <summary>Takes the day's reward, as a user would before anything else, then opens the shop.</summary>
    static void OpenShop()
    {
        TakeTheDaysReward();
        Player.Tap("Play Button");
        Player.Wait(1);
        Player.Tap("Shop Button");
        Player.Wait(2);
    }

    /// <summary>
    /// A path that finds nothing gives null from Player.Find, so this throws rather than returning
    /// an empty text; check absence with Player.Find itself.
    /// </summary>
    static string Text(string path) { return Player.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void ShopSellsCoinsForGemsAndOffersAStorePackForAShortfall()
    {
        // Set before StartGame because GoogleIAB lists a price only from the next inventory query
        // on; only Gems1 is listed, so the unlisted Gems 2 button shows "0".
        GoogleIAB.SucceedNextPurchase(ProductID(IAP.Gems1), "0,99 €");
        StartGame();
        OpenShop();
        Assert.Equal("20", Text("Gems 1/Label"));
        Assert.Equal("0,99 €", Text("Gems 1/Button/Button Label"));
        Assert.Equal("0", Text("Gems 2/Button/Button Label"));
        Player.Tap("Coins Tab");
        Assert.Equal("5", Text("Coins 1/Button/Button Label"));
        Assert.Equal("1,000", Text("Coins 1/Label"));

        // Coins 1 costs 5 gems for 1,000 coins: 10 - 5 = 5 gems, and 500 + 100 (day's reward) +
        // 1000 = 1600 coins.
        Player.Tap("Coins 1/Button");
        Player.Wait(3);
        Assert.Equal(5, Blackboard.Instance.gems);
        Assert.Equal(1600, Blackboard.Instance.coins);

        Player.Tap("Coins 2/Button");
        Player.Wait(1);
        Assert.Equal(5, Blackboard.Instance.gems);
        // Coins 2 costs 5 + 7 = 12 gems, and Gems1's 20 gems are offered at the price the store
        // listed.
        Assert.Equal("You need 7 more gems. Get 20 gems for 0,99 €?", Text("MessageYesOrNo(Clone)/Data/Text"));
        // With the yes-or-no pop-up open, this tap starts no purchase: gems stay 5 and the in-app
        // manager is not purchasing.
        Player.Tap("Gems Tab");
        Player.Tap("Gems 2/Button");
        Player.Wait(1);
        Assert.Equal(5, Blackboard.Instance.gems);
        Assert.False(SingletonInAppManager.Instance.Purchasing);
        // Yes pays the prepared Gems1 purchase: 5 + 20 = 25 gems, and the coin pack that raised
        // the shortfall is not bought with them; owned is empty because the game consumes what it
        // bought.
        Player.Tap("Yes");
        Player.Wait(3);
        Assert.Equal(25, Blackboard.Instance.gems);
        Assert.Equal("Thanks! You got 20 gems.", Text("MessageInformation(Clone)/Data/Text"));
        Assert.Empty(GoogleIAB.owned);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void VideosPayTheirZonesRewardOnceEachAndTheShopCountsItsDailyCap()
    {
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");    // a device whose dates are day-first
        StartGame();
        OpenShop();
        Player.Tap("Free Tab");
        // The fourth free offer pays one gem a video.
        Assert.Equal("+1", Text("Free 4/Label"));
        // The device holds the offers' answer past the 10 s wait: the user is told to try later, and the late answer
        // plays no video.
        GameObject device = GameObject.Find("NativeMessages");
        // An inactive NativeMessages object gets no Update, so the offers' answer stays queued.
        device.SetActive(false);
        Player.Tap("Free 4/Button");
        // Eleven seconds passes the 10 s wait for the offers' answer.
        Player.Wait(11);
        Assert.Equal("No video available. Try again later.", Text("MessageInformation(Clone)/Data/Text"));
        // Reactivating delivers the held answer, which must open no Collect pop-up.
        device.SetActive(true);
        Player.Wait(2);
        Assert.Null(Player.Find("Collect"));
        // Each video ends with SponsorPay's default CLOSE_FINISHED, so gems go 11, 12, and so on
        // to 15.
        for (int video = 1; video <= 5; video++)
        {
            Player.Tap("Free 4/Button");
            Player.Wait(2);
            Player.Tap("Collect");
            Player.Wait(2);
            Assert.Equal(10 + video, Blackboard.Instance.gems);
        }
        // Five videos is the shop's daily cap, as the cap theory below shows with five watched.
        Assert.Null(Player.Find("Free 4/Button"));
        // The press reached this way also pays nothing once the cap is hit: gems stay 15.
        Player.Tap("ShopPanel.Free4Press");
        Player.Wait(3);
        Assert.Equal(15, Blackboard.Instance.gems);

        Player.Tap("Shop Menu/Back Button");
        Player.Wait(1);
        Player.Tap("Friendly Button");
        Player.Wait(1);
        Player.Tap("Skills Button");
        Player.Wait(2);
        // Dismisses the improve-your-skills pop-up that comes up over the skills menu, leaving
        // none on top.
        Answer("Improve", null);
        // The skills video pays 100 coins: 600 after the day's reward, so 700.
        Assert.Equal("100", Text("Video Button/Reward"));
        Player.Tap("Video Button");
        Player.Wait(2);
        Answer("Collect", null);
        Assert.Equal(700, Blackboard.Instance.coins);

        Player.Tap("Player Configuration Menu/Back Button");
        Player.Wait(1);
        Player.Tap("Friendly Team Menu/Back Button");
        Player.Wait(1);
        Player.Tap("Survival Button");
        Player.Wait(1);
        Player.Tap("Play Survival");
        Player.Wait(9);
        Player.Touch("Ball", "Goal Left");
        Player.Wait(62);
        // After the goal and the wait, the match stops on the injury pop-up that offers a video to
        // go on.
        Assert.Equal(GameManager.Game.InjuryVideoPopup, Live<GameManager>().gameState);
        // Watching it resumes the match rather than restarting the score: the right player's score
        // still reads "0".
        Player.Press("Retry Video Menu/Video Button", true);
        Player.Wait(7);
        Assert.Equal(GameManager.Game.Running, Live<GameManager>().gameState);
        Assert.Equal("0", Text("Right Player Score"));
        Assert.Empty(Engine.errors);
    }

    static void LastRewardDaysAgo(int days)
    {
        // Written with the invariant culture so the dd-MM-yyyy form does not follow the device's
        // culture.
        EncryptedPlayerPrefs.SetString(Blackboard.LastDailyRewardDateKey, DateTime.Now.AddDays(-days).ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void TheDailyRewardFollowsTheStreakAndAVideoDoublesIt()
    {
        StartGame();
        TakeTheDaysReward();
        // First day: 500 + 100 = 600.
        Assert.Equal(600, Blackboard.Instance.coins);

        // A reward taken yesterday keeps the streak: the second day's reward, doubled by the
        // video, adds 300 for 900.
        LastRewardDaysAgo(1);
        Restart();
        StartGame();
        Player.Wait(4);
        Player.Tap("Video Button");
        Player.Wait(2);
        Player.Tap("Get It");
        Player.Wait(1);
        Assert.Equal(900, Blackboard.Instance.coins);

        // Three days missed break the streak, so the first day's 100 is paid again: 1000.
        LastRewardDaysAgo(3);
        Restart();
        StartGame();
        TakeTheDaysReward();
        Assert.Equal(1000, Blackboard.Instance.coins);

        // A second start on the same day offers no reward.
        Restart();
        StartGame();
        Player.Wait(4);
        Assert.Null(Player.Find("Get It"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SkillsBoughtWithCoinsRaiseTheLevelWhoseMessagePaysItsGems()
    {
        GoogleIAB.SucceedNextPurchase(ProductID(IAP.Gems1), "0,99 €");
        StartGame();
        TakeTheDaysReward();
        Player.Tap("Play Button");
        Player.Wait(1);
        Player.Tap("Friendly Button");
        Player.Wait(1);
        Player.Tap("Skills Button");
        Player.Wait(2);
        // Each skill bought with coins moves the level bar; four of them bring level 1 to 80%.
        foreach (string skill in new[] { "speed", "kick", "jump", "dash" })
        {
            Player.Tap(skill + "/Button");
            Player.Wait(2);
        }
        Assert.Equal("1", Text("Information Panel/Level"));
        Assert.Equal("80%", Text("Level Progress/Label"));
        // The fifth skill completes level 2: the five skills cost 600 - 100 = 500 coins together,
        // and the level-up pays its 5 gems (10 + 5) while its message is still showing.
        Player.Tap("power/Button");
        Player.Wait(3);
        Assert.Equal("MessageLevelUp(Clone)", Top());
        Assert.Equal("2", Text("MessageLevelUp(Clone)/Level"));
        Assert.Equal(100, Blackboard.Instance.coins);
        Assert.Equal(15, Blackboard.Instance.gems);
        Assert.Equal("2", Text("Information Panel/Level"));
        Assert.Equal("Amateur", Text("Level Name/Label"));
        Assert.Equal("0%", Text("Level Progress/Label"));
        Player.Wait(3);
        Player.Tap("MessageLevelUp(Clone)/OK");
        Player.Wait(1);
        Assert.NotEqual("MessageLevelUp(Clone)", Top());
        // Closing the level-up message pays nothing more.
        Assert.Equal(15, Blackboard.Instance.gems);

        // A shortfall declined, then gems bought twice: the shortfall's coins come with the first purchase only.
        Player.Tap("speed/Button");
        Player.Wait(1);
        Player.Tap("MessageExchangeMoney(Clone)/Cancel");
        Player.Wait(1);
        int[] coins = new int[2];
        for (int i = 0; i < 2; i++)
        {
            // A prepared purchase is used once, so each pass prepares another.
            GoogleIAB.SucceedNextPurchase(ProductID(IAP.Gems1));
            Singleton<SingletonInAppManager>.Instance.Purchase(IAP.Gems1);
            Player.Wait(3);
            coins[i] = Blackboard.Instance.coins;
        }
        Assert.Equal(coins[0], coins[1]);
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// Names the message object on screen, or null when none is.
    /// </summary>
    static string Top() { return SingletonMessagesCenter.Instance.currentMessageObject == null ? null : SingletonMessagesCenter.Instance.currentMessageObject.name; }

    /// <summary>Taps the pop-up's button once it takes taps; then the next pop-up (or none) is on top.</summary>
    static void Answer(string button, string next)
    {
        Player.Wait(1);
        Player.Tap(button);
        Player.Wait(1.5f);
        Assert.Equal(next, Top());
    }

    [Fact]
    public void QueuedMessagesShowOneAtATimeAndEachButtonAnswersAndClosesIt()
    {
        StartGame();
        TakeTheDaysReward();
        SingletonMessagesCenter centre = SingletonMessagesCenter.Instance;
        // An exchange of 450 coins asks 3 gems, since gems are rounded up at 200 coins each.
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ExchangeMoney, param1 = "450" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.DefaultReward, param1 = "Well done", param2 = "3" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ImproveYourSkills, param1 = "firstTime" });
        // Challengue is the type's name as the game spells it.
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.Challengue, param1 = "FCB", param2 = "WithoutWaitingTime" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.UnlockElement });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.Information, param1 = "One more" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ExchangeMoney, param1 = "4000" });
        // The seven queued messages show one at a time, each after the previous closes.
        centre.ShowQueueMessages();
        Player.Wait(1);
        Assert.Equal("MessageExchangeMoney(Clone)", Top());
        Assert.Equal("3", Text("Gems Price"));
        Answer("Accept", "MessageGemWon(Clone)");
        // Three gems give 3 * 200 = 600 coins, more than the 450 asked: 600 + 600 = 1200.
        Assert.Equal(7, Blackboard.Instance.gems);
        Assert.Equal(1200, Blackboard.Instance.coins);
        Assert.Equal("+3", Text("MessageGemWon(Clone)/Reward"));
        Answer("Collect", "MessageImproveYourSkills(Clone)");
        // The default reward pays its param2 of 3 gems: 7 + 3 = 10.
        Assert.Equal(10, Blackboard.Instance.gems);
        Answer("Improve", "MessageChallengueUnlocked(Clone)");
        Answer("OK", "MessageUnlockCup(Clone)");
        // Unlocking a cup starts a HUD tween, which must be over once the queue is empty.
        Assert.True(MenuManager.Instance.menuHud.isInTheMiddleOfATween);
        Answer("OK", "MessageInformation(Clone)");
        Assert.Equal("One more", Text("MessageInformation(Clone)/Data/Text"));
        Answer("OK", "MessageExchangeMoney(Clone)");
        // 4000 coins need 20 gems, more than the 10 held, so Accept opens the shop, and closing it
        // goes back to the exchange.
        Answer("Accept", "MessageShop(Clone)");
        Answer("Close", "MessageExchangeMoney(Clone)");
        Answer("Cancel", null);
        // Cancelling leaves the gems untouched.
        Assert.Equal(10, Blackboard.Instance.gems);
        Assert.False(MenuManager.Instance.menuHud.isInTheMiddleOfATween);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(Currency.Gems, 21, IAP.Gems2)]
    [InlineData(Currency.Gems, 600, IAP.Gems5)]
    [InlineData(Currency.Gems, 601, IAP.Gems5)]
    [InlineData(Currency.Coins, 3000, IAP.Coins3)]
    public void AShortfallIsOfferedTheSmallestPackThatCoversItElseTheLargest(Currency currency, int shortfall, IAP pack)
    {
        StartGame();
        // 600 and 601 both give Gems5, so a shortfall past every pack falls back to the largest.
        Assert.Equal(pack, SingletonInAppManager.Instance.FindIAP(currency, shortfall));
    }

    [Theory]
    [InlineData("400", 2, 400)]
    [InlineData("1", 1, 200)]
    public void CoinsAreExchangedAtTwoHundredAGemRoundedUp(string coinsAsked, int gemsPaid, int coinsGiven)
    {
        StartGame();
        Player.Wait(2);
        // No day's reward was taken, so balances are the start's 500 coins and 10 gems, and the
        // daily reward pop-up comes after.
        SingletonMessagesCenter.Instance.EnqueueAndShowNow(new Message { Type = Message.MessageType.ExchangeMoney, param1 = coinsAsked });
        Assert.Equal(gemsPaid.ToString(), Text("Gems Price"));
        Answer("Accept", "MessageDailyReward(Clone)");
        Assert.Equal(10 - gemsPaid, Blackboard.Instance.gems);
        Assert.Equal(500 + coinsGiven, Blackboard.Instance.coins);
    }

    [Theory]
    [InlineData(false, 0, 4, true)]
    [InlineData(false, 0, 5, false)]
    [InlineData(false, 1, 5, true)]
    [InlineData(true, 0, 5, true)]
    [InlineData(true, 0, 6, false)]
    [InlineData(true, 1, 6, true)]
    public void VideosAreCappedPerCalendarDay(bool skills, int daysAgo, int watched, bool available)
    {
        // The shop allows five videos a day and skills six; a date from another day makes the
        // count no longer apply.
        string date = DateTime.Now.AddDays(-daysAgo).ToString("MM/dd/yyyy");
        EncryptedPlayerPrefs.SetString(skills ? "Shop.VideoDateSkills" : "Shop.VideoDate", date);
        EncryptedPlayerPrefs.SetInt(skills ? "Shop.VideoSkills" : "Shop.Video", watched);
        SingletonVideoAdsManager videos = SingletonVideoAdsManager.Instance;
        Assert.Equal(available, skills ? videos.IsAvailableByUserInSkills() : videos.IsAvailableByUserInShop());
    }

    [Theory]
    [InlineData(4, 1, 0, 5)]
    [InlineData(5, 1, 100, 0)]
    public void TheStreakPaysGemsOnItsSixthDayAndStartsItsWeekOverOnTheSeventh(int achieved, int daysAgo, int coins, int gems)
    {
        StartGame();
        // An achieved count of 4 pays the sixth day's 5 gems and no coins; 5 starts the week over
        // at 100 coins.
        EncryptedPlayerPrefs.SetInt(Blackboard.LastDailyRewardAchievedKey, achieved);
        LastRewardDaysAgo(daysAgo);
        Restart();
        StartGame();
        TakeTheDaysReward();
        Assert.Equal(500 + coins, Blackboard.Instance.coins);
        Assert.Equal(10 + gems, Blackboard.Instance.gems);
    }

    [Theory]
    [InlineData(3, 9, 6, "50%", "Rookie")]
    [InlineData(9, 15, 15, "0%", "World")]
    public void TheLevelBarMeasuresTheSkillsBetweenTheLevelsThresholds(int level, int speed, int kick, string progress, string name)
    {
        StartGame();
        // Level 3 with speed 9 and kick 6 is half way to the next threshold; level 9 with 15 and
        // 15 shows 0%.
        EncryptedPlayerPrefs.SetInt(Blackboard.SettingsUserLevel, level);
        EncryptedPlayerPrefs.SetInt(Blackboard.PlayerSpeed, speed);
        EncryptedPlayerPrefs.SetInt(Blackboard.PlayerKick, kick);
        Restart();
        StartGame();
        Assert.Equal(level.ToString(), Text("Information Panel/Level"));
        Assert.Equal(progress, Text("Level Progress/Label"));
        Assert.Equal(name, Text("Level Name/Label"));
    }

    [Fact]
    public void AMessageOfTheTypeOnScreenIsDroppedAndLaterOnesWaitTheirTurn()
    {
        StartGame();
        TakeTheDaysReward();
        SingletonMessagesCenter centre = SingletonMessagesCenter.Instance;
        centre.EnqueueAndShowNow(new Message { Type = Message.MessageType.Information, param1 = "first" });
        // A second Information message while one is on screen is dropped, not queued.
        centre.EnqueueAndShowNow(new Message { Type = Message.MessageType.Information, param1 = "dropped" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.DefaultReward, param2 = "2" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.Information, param1 = "last" });
        Assert.Equal("first", Text("MessageInformation(Clone)/Data/Text"));
        Answer("OK", "MessageGemWon(Clone)");
        Answer("Collect", "MessageInformation(Clone)");
        Assert.Equal("last", Text("MessageInformation(Clone)/Data/Text"));
        Answer("OK", null);
        // Only the default reward's 2 gems were paid: 10 + 2 = 12.
        Assert.Equal(12, Blackboard.Instance.gems);
    }
}
