// The economy and its pop-ups: the shop and in-app purchases, rewarded videos, the daily reward, level up and the
// message centre.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests : GameTest
{
    const string Gems1 = "com.peltara.headsoccerlaliga.gems1_v3";

    /// <summary>Takes the day's reward (100 coins) as a user would before anything else, then opens the shop.</summary>
    static void OpenShop()
    {
        Player.Wait(4);
        Player.Tap("Get It");
        Player.Wait(1);
        Player.Tap("Play Button");
        Player.Wait(1);
        Player.Tap("Shop Button");
        Player.Wait(2);
    }

    static string Text(string path) { return Player.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void ShopSellsCoinsForGemsAndOffersAStorePackForAShortfall()
    {
        GoogleIAB.SucceedNextPurchase(Gems1, "0,99 €");
        StartGame();
        OpenShop();
        Assert.Equal("20", Text("Gems 1/Label"));
        Assert.Equal("0,99 €", Text("Gems 1/Button/Button Label"));
        Assert.Equal("0", Text("Gems 2/Button/Button Label"));
        Player.Tap("Coins Tab");
        Assert.Equal("5", Text("Coins 1/Button/Button Label"));
        Assert.Equal("1,000", Text("Coins 1/Label"));

        Player.Tap("Coins 1/Button");
        Player.Wait(3);
        Assert.Equal(5, Blackboard.Instance.gems);
        Assert.Equal(1600, Blackboard.Instance.coins);

        Player.Tap("Coins 2/Button");
        Player.Wait(1);
        Assert.Equal(5, Blackboard.Instance.gems);
        Assert.Equal("You need 7 more gems. Get 20 gems for 0,99 €?", Text("MessageYesOrNo(Clone)/Data/Text"));
        Player.Tap("Gems Tab");
        Player.Tap("Gems 2/Button");
        Player.Wait(1);
        Assert.Equal(5, Blackboard.Instance.gems);
        Player.Tap("Yes");
        Player.Wait(3);
        Console.WriteLine(Player.Show());
        foreach (var e in Engine.errors) Console.WriteLine("ERR " + e);
        Assert.Equal(25, Blackboard.Instance.gems);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ShopVideosPayAGemEachUntilTheDailyCap()
    {
        StartGame();
        OpenShop();
        Player.Tap("Free Tab");
        for (int video = 1; video <= 5; video++)
        {
            Player.Tap("Free 4/Button");
            Player.Wait(2);
            Player.Tap("Collect");
            Player.Wait(2);
            Assert.Equal(10 + video, Blackboard.Instance.gems);
        }
        Assert.Null(Player.Find("Free 4/Button"));
        Player.Tap("ShopPanel.Free4Press");
        Player.Wait(3);
        Assert.Equal(15, Blackboard.Instance.gems);
        Assert.Equal(5, EncryptedPlayerPrefs.GetInt("Shop.Video", 0));
        Assert.Empty(Engine.errors);
    }

    static void LastRewardDaysAgo(int days)
    {
        EncryptedPlayerPrefs.SetString(Blackboard.LastDailyRewardDateKey, DateTime.Now.AddDays(-days).ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void TheDailyRewardFollowsTheStreakAndAVideoDoublesIt()
    {
        StartGame();
        Player.Wait(4);
        Player.Tap("Get It");
        Player.Wait(1);
        Assert.Equal(600, Blackboard.Instance.coins);

        LastRewardDaysAgo(1);
        Restart();
        StartGame();
        Player.Wait(4);
        Player.Tap("Video Button");
        Player.Wait(2);
        Player.Tap("Get It");
        Player.Wait(1);
        Assert.Equal(900, Blackboard.Instance.coins);

        LastRewardDaysAgo(3);
        Restart();
        StartGame();
        Player.Wait(4);
        Player.Tap("Get It");
        Player.Wait(1);
        Assert.Equal(1000, Blackboard.Instance.coins);

        Restart();
        StartGame();
        Player.Wait(4);
        Assert.Null(Player.Find("Get It"));
        Assert.Empty(Engine.errors);
    }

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
        Player.Wait(4);
        Player.Tap("Get It");
        Player.Wait(1);
        SingletonMessagesCenter centre = SingletonMessagesCenter.Instance;
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ExchangeMoney, param1 = "450" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.DefaultReward, param1 = "Well done", param2 = "3" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ImproveYourSkills, param1 = "firstTime" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.Challengue, param1 = "FCB", param2 = "WithoutWaitingTime" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.UnlockElement });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.Information, param1 = "One more" });
        centre.EnqueueMessageToShowItLater(new Message { Type = Message.MessageType.ExchangeMoney, param1 = "4000" });
        centre.ShowQueueMessages();
        Player.Wait(1);
        Assert.Equal("MessageExchangeMoney(Clone)", Top());
        Assert.Equal("3", Text("Gems Price"));
        Answer("Accept", "MessageGemWon(Clone)");
        Assert.Equal(7, Blackboard.Instance.gems);
        Assert.Equal(1200, Blackboard.Instance.coins);
        Assert.Equal("+3", Text("MessageGemWon(Clone)/Reward"));
        Answer("Collect", "MessageImproveYourSkills(Clone)");
        Assert.Equal(10, Blackboard.Instance.gems);
        Answer("Improve", "MessageChallengueUnlocked(Clone)");
        Answer("OK", "MessageUnlockCup(Clone)");
        Assert.True(MenuManager.Instance.menuHud.isInTheMiddleOfATween);
        Answer("OK", "MessageInformation(Clone)");
        Assert.Equal("One more", Text("MessageInformation(Clone)/Data/Text"));
        Answer("OK", "MessageExchangeMoney(Clone)");
        Answer("Accept", "MessageShop(Clone)");
        Answer("Close", "MessageExchangeMoney(Clone)");
        Answer("Cancel", null);
        Assert.Equal(10, Blackboard.Instance.gems);
        Assert.False(MenuManager.Instance.menuHud.isInTheMiddleOfATween);
        Assert.Empty(Engine.errors);
    }
}
