// The player's own set-up: the editor, the choice of player and kit, the skills and the power-up, from the menu
// to the match, and the rules they rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Taps each button in turn and waits one second after every tap, so a menu has time to appear
    /// before the next button is looked up; an empty list does nothing.
    /// </summary>
    static void Go(params string[] buttons)
    {
        foreach (string button in buttons) { Player.Tap(button); Player.Wait(1f); }
    }

    /// <summary>
    /// Shown treats a null from Player.Find as an absent object, so a missing label here ends in a
    /// null dereference rather than an empty text.
    /// </summary>
    static string Text(string label) { return Player.Find(label).GetComponent<UILabel>().text; }

    static bool Shown(string path) { return Player.Find(path) != null; }

    /// <summary>
    /// Returns the whole JSON the game wrote under dataPath for that save name; the tests match
    /// substrings of it, so field order and the absence of spaces in the save matter.
    /// </summary>
    static string Saved(string file) { return File.ReadAllText(Path.Combine(dataPath, file + ".json")); }

    /// <summary>Taps the editor's grid cell that shows that asset.</summary>
    static void Pick(string asset)
    {
        // Matching on "/" plus the asset name keeps a cell whose name merely ends in the same
        // letters from being chosen, and First throws when the open grid has no such cell. The
        // OnClick message does what a tap on the cell would, and the frame after it lets the
        // figure take the new part.
        Object.FindObjectsOfType<EditorAssetInput>().First(cell => cell.mainSpritePath.EndsWith("/" + asset)).SendMessage("OnClick");
        Engine.Frame();
    }

    /// <summary>
    /// Lists the sprite path of every grid cell in the order FindObjectsOfType returns them; the
    /// beard test asserts that the first one is the no-beard cell.
    /// </summary>
    static string[] Grid() { return Object.FindObjectsOfType<EditorAssetInput>().Select(cell => cell.mainSpritePath).ToArray(); }

    /// <summary>The sprite the figure shows on its child with that tag.</summary>
    static Sprite Worn(Component figure, string tag)
    {
        // Inactive children are searched too, so a hidden part is still found; First throws when
        // no child carries the tag, while a part without a sprite gives null.
        return figure.GetComponentsInChildren<SpriteRenderer>(true).First(part => part.tag == tag).sprite;
    }

    /// <summary>
    /// Maps each tag to its sprite's name, with null for a part that has no sprite, so a whole look
    /// is compared in one Assert.Equal against an array of names.
    /// </summary>
    static string[] Worn(Component figure, params string[] tags) { return tags.Select(tag => Worn(figure, tag)?.name).ToArray(); }

    /// <summary>
    /// Assert.Same against this loaded sprite checks that the figure wears that very asset, not
    /// merely one with the same name.
    /// </summary>
    static Sprite Art(string path) { return (Sprite)Resources.Load(path, typeof(Sprite)); }

    /// <summary>
    /// The player and kit shown on a selector's side are read from its PlayerStandarMenu child.
    /// </summary>
    static PlayerLoader Side(string selector) { return Player.Find(selector + "/PlayerStandarMenu").GetComponent<PlayerLoader>(); }

    /// <summary>
    /// Gives read and write access to the coin balance on Blackboard.Instance, so a test can set
    /// the money before a purchase and check it afterwards.
    /// </summary>
    static int Coins { get { return Blackboard.Instance.coins; } set { Blackboard.Instance.coins = value; } }

    // ---- the jobs

    [Fact]
    public void EditedPlayerIsShownSavedAndBackAfterARestart()
    {
        // The picks are checked on the editor's figure, in the CustomPlayer save, and after a
        // restart both in the editor and on the figure playing the match.
        StartGame();
        Go("Play Button", "Editor Button");
        Player.Tap("Skin Button"); Pick("N_HeadA_B0_R0");
        Player.Tap("Head Button"); Pick("N_HeadR_B0_R0");
        Player.Tap("Hair Button"); Pick("Hair_Bang_C");
        Player.Tap("Eyes Button"); Pick("Eye_G_Normal_N");
        Player.Tap("Nose Button"); Pick("Nose_P");
        Player.Tap("Mouth Button"); Pick("Mouth_H_Normal");
        Player.Tap("Beard Button"); Pick("Beard_Goatee_1_HR");
        // The nickname is typed in lower case; the label and the save both hold it upper-cased.
        Player.Write("Input", "zico");

        // Tags and expected sprite names are paired by position, so the two arrays must keep the
        // same order.
        string[] tags = { "Head", "Hair", "Eye_Normal", "Nose", "Mouth_Normal", "Beard" };
        string[] look = { "N_HeadR_B0_R0", "Hair_Bang_C", "Eye_G_Normal_N", "Nose_P", "Mouth_H_Normal", "Beard_Goatee_1_HR" };
        Assert.Equal(look, Worn(Live<EditorPlayerLoader>(), tags));
        Assert.Equal("ZICO", Text("Name/Label"));
        // Assert.Contains on one fixed run of fields means the save must write these five fields
        // next to each other, in this order and without spaces.
        Assert.Contains("\"NickName\":\"ZICO\",\"PlayerId\":\"BRIBERIX100\",\"SkinColor\":\"N\",\"Head\":\"N_HeadR_B0_R0\",\"Hair\":\"Hair_Bang_C\"", Saved("CustomPlayer"));

        Restart();
        StartGame();
        Go("Play Button", "Editor Button");
        Assert.Equal(look, Worn(Live<EditorPlayerLoader>(), tags));
        // No arm is picked in the editor, yet the left arm must be the sprite of the N skin the
        // save records.
        Assert.Same(Art("Tex/BodyParts/Skins/N/Arm_Left"), Worn(Live<EditorPlayerLoader>(), "Arm_Left"));
        Assert.Equal("ZICO", Text("Name/Label"));
        Go("Team Challenge Button", "Emblem RMA", "Play Team Challenge");
        // The four extra seconds on top of Go's waits let the match scene load before it is
        // checked.
        Player.Wait(4f);
        Assert.Equal("Main Scene", Application.loadedLevelName);
        Assert.Equal("ZICO", Text("Left Player Nickname"));
        Assert.Equal(look, Worn(Live<PlayerController>(), tags));
        Assert.Same(Art("Tex/BodyParts/Skins/N/Arm_Left"), Worn(Live<PlayerController>(), "Arm_Left"));
    }

    [Fact]
    public void PlayersAndKitsAreBrowsedALockedKitIsBoughtWithCoinsAndTheMatchWearsIt()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button");
        PlayerLoader user = Side("Team Selector");
        // Right shows FCB 9 and Left goes back to FCB 7, the player the match is later checked
        // against.
        Player.Tap("Team Selector/Right Button");
        Assert.Equal("FCB 9", Text("Team Selector/Player Name"));
        Player.Tap("Team Selector/Left Button");
        Assert.Equal("FCB 7", Text("Team Selector/Player Name"));
        // The third kit is priced at 20 and the second at 40; only the second is bought.
        Player.Tap("Team Selector/Clothes3 Button");
        Assert.Same(Art("Tex/Team/FCB/Cloth/3a Equipacion/FCB_Body"), Worn(user, "Body"));
        Assert.Equal("20", Text("Team Selector/Buy Button/Price"));
        Player.Tap("Team Selector/Clothes2 Button");
        Assert.Same(Art("Tex/Team/FCB/Cloth/2a Equipacion/FCB_Body"), Worn(user, "Body"));
        Assert.Equal("40", Text("Team Selector/Buy Button/Price"));
        // While the selected kit is locked its lock sprite is enabled, and playing is refused with
        // a message while the menu scene stays loaded.
        Assert.True(Player.Find("Team Selector/Lock").GetComponent<SpriteRenderer>().enabled);
        Player.Tap("Play Friendly");
        Assert.Equal("Unlock the selected kits to continue.", Text("MessageInformation(Clone)/Data/Text"));
        Go("OK");
        Assert.Equal("Menu Scene", Application.loadedLevelName);

        Player.Tap("Team Selector/Buy Button");
        Player.Tap("Accept");
        Player.Wait(2f);
        // Paying 40 leaves 460, so the balance started at 500, the same start the skills test
        // shows with 400 left after a 100 upgrade.
        Assert.Equal(460, Coins);
        Assert.False(Shown("Team Selector/Buy Button"));
        Assert.False(Player.Find("Team Selector/Lock").GetComponent<SpriteRenderer>().enabled);

        Player.Tap("Play Friendly");
        Player.Wait(5f);
        Assert.Equal("Main Scene", Application.loadedLevelName);
        Assert.Equal("FCB 7", Text("Left Player Nickname"));
        Assert.Same(Art("Tex/Team/FCB/Cloth/2a Equipacion/FCB_Body"), Worn(Live<PlayerController>(), "Body"));

        Restart();
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button");
        // After the restart the bought kit is the one shown at first, and choosing it again brings
        // no buy button back, so both the purchase and the choice were saved.
        Assert.Same(Art("Tex/Team/FCB/Cloth/2a Equipacion/FCB_Body"), Worn(Side("Team Selector"), "Body"));
        Player.Tap("Team Selector/Clothes2 Button");
        Assert.False(Shown("Team Selector/Buy Button"));
    }

    [Fact]
    public void TheBuyButtonStaysWhileTheKitShownAgainWithinItsShrinkIsLocked()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button", "Team Selector/Clothes2 Button");
        // Clothes1 and Clothes2 are tapped back to back with no wait, so the locked kit returns
        // straight after being left; two seconds later its buy button must still be shown.
        Player.Tap("Team Selector/Clothes1 Button");
        Player.Tap("Team Selector/Clothes2 Button");
        Player.Wait(2f);
        Assert.True(Shown("Team Selector/Buy Button"));
    }

    [Fact]
    public void AnUpgradedSkillIsPaidKeptAndPlayedWith()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Skills Button");
        // The first speed upgrade costs 100; after it the price rises to 150 and the balance falls
        // from 500 to 400.
        Assert.Equal("100", Text("speed/Price"));
        Player.Tap("speed/Button");
        Player.Wait(0.2f);
        // The third argument makes Assert.Equal compare the slider value to three decimal places;
        // the short wait reads it right after the tap.
        Assert.Equal(1 / 15f, Player.Find("speed/Slider").GetComponent<UISlider>().value, 3);
        Player.Wait(2f);
        Assert.Equal(400, Coins);
        Assert.Equal("150", Text("speed/Price"));

        Restart();
        StartGame();
        Go("Play Button", "Friendly Button", "Skills Button");
        Assert.Equal("150", Text("speed/Price"));
        // A restart keeps both the raised price and the slider position.
        Assert.Equal(1 / 15f, Player.Find("speed/Slider").GetComponent<UISlider>().value, 3);
        Player.Wait(1.5f);   // the play button takes taps 2 s after the menu opens
        Player.Tap("Player Configuration Menu/Play Button");
        Player.Wait(5f);
        // The speed level bought in the menu must reach the PlayerController in the match.
        Assert.Equal(2.3667f, Live<PlayerController>().speedVelocity);
    }

    [Fact]
    public void ALockedPowerUpIsBoughtChosenAndTheMatchStartsWithIt()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button", "Change PowerUp");
        // At first PYRO BLAST is the selected power-up and unlocked, while TRIPLE CROSSBAR is
        // locked at a price of 10.
        Assert.True(Shown("PYRO BLAST/Selected") && !Shown("PYRO BLAST/Lock"));
        Assert.True(Shown("TRIPLE CROSSBAR/Lock") && Text("TRIPLE CROSSBAR/Buy Button/Price") == "10");
        Player.Tap("TRIPLE CROSSBAR/Buy Button");
        Player.Wait(2f);
        // The 10-gem price takes the gem balance to 0, and the bought power-up becomes the
        // selected one in place of PYRO BLAST.
        Assert.Equal(0, Blackboard.Instance.gems);
        Assert.True(Shown("TRIPLE CROSSBAR/Selected") && !Shown("TRIPLE CROSSBAR/Lock") && !Shown("PYRO BLAST/Selected"));
        // Only the first three entries of the saved LockedPowerUps array are matched.
        Assert.StartsWith("[false,false,true", Saved("LockedPowerUps"));
        // The Use buttons move the selection both ways; the last tap leaves TRIPLE CROSSBAR
        // selected, which the match after the restart must show.
        Player.Tap("PYRO BLAST/Use Button");
        Player.Wait(1f);
        Assert.True(Shown("PYRO BLAST/Selected") && !Shown("TRIPLE CROSSBAR/Selected"));
        Player.Tap("TRIPLE CROSSBAR/Use Button");

        Restart();
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button");
        Player.Tap("Play Friendly");
        Assert.Equal("Crossbar3_Stroked", Player.Find("Left PowerUp").GetComponent<UITexture>().mainTexture.name);
    }

    // ---- the editor's part rules

    /// <summary>A hair drawn for each head shape ("_Rap_") and the beard follow the head to its new shape; another
    /// hair stays as it is. The beard grid offers no beard and the beards drawn for the head's shape.</summary>
    [Theory]
    [InlineData("Hair_Rap_1_HA", "B_HeadM_B0_R0", "Hair_Rap_1_HM", "_HM")]
    [InlineData("Hair_Bang_C", "B_HeadR_B0_R0", "Hair_Bang_C", "_HR")]
    public void HairAndBeardFollowTheHeadShape(string hair, string head, string hairAfter, string shape)
    {
        StartGame();
        Go("Play Button", "Editor Button");
        Player.Tap("Hair Button"); Pick(hair);
        // The beard is picked in its HA form; in the first case the head B_HeadM_B0_R0 must turn
        // Beard_Goatee_1_HA into Beard_Goatee_1_HM.
        Player.Tap("Beard Button"); Pick("Beard_Goatee_1_HA");
        // The head is picked last, so any change to hair and beard comes from the head change
        // alone.
        Player.Tap("Head Button"); Pick(head);
        Assert.Equal(new[] { head, hairAfter, "Beard_Goatee_1" + shape }, Worn(Live<EditorPlayerLoader>(), "Head", "Hair", "Beard"));
        Player.Tap("Beard Button");
        // Skip(1) leaves out the first cell, which must be the no-beard one; every other beard
        // must carry the head's shape suffix.
        Assert.All(Grid().Skip(1), beard => Assert.EndsWith(shape, beard));
        Assert.EndsWith("No_Beard", Grid()[0]);
    }

    /// <summary>A skin turns the head, eyes and limbs to that colour, keeping the head's shape, and is what a
    /// restart brings back and the saved player records.</summary>
    [Theory]
    [InlineData("White", "B", "_B")]
    [InlineData("Brown", "M", "_N")]
    public void SkinColoursHeadEyesAndLimbsAndSurvivesARestart(string skin, string code, string eyes)
    {
        StartGame();
        Go("Play Button", "Editor Button");
        // The head is picked with code B first, so the White case keeps that code and the Brown
        // case changes it, while the T shape must stay.
        Player.Tap("Head Button"); Pick("B_HeadT_B0_R0");
        Player.Tap("Skin Button"); Pick(code + "_HeadT_B0_R0");
        // The first run checks the state right after the pick and the second the state after a
        // restart; the restart at the end of the second run only returns to the editor.
        for (int run = 0; run < 2; run++)
        {
            EditorPlayerLoader figure = Live<EditorPlayerLoader>();
            Assert.Equal(code + "_HeadT_B0_R0", Worn(figure, "Head").name);
            Assert.EndsWith("_Normal" + eyes, Worn(figure, "Eye_Normal").name);
            Assert.Same(Art("Tex/BodyParts/Skins/" + code + "/Leg_Right"), Worn(figure, "Leg_Right"));
            Assert.Contains("\"SkinColor\":\"" + code + "\"", Saved("CustomPlayer"));
            // The skin's name is kept in EncryptedPlayerPrefs under Skin_path, while the
            // CustomPlayer save holds its code.
            Assert.Equal(skin, EncryptedPlayerPrefs.GetString("Skin_path"));
            Restart();
            StartGame();
            Go("Play Button", "Editor Button");
        }
    }

    // ---- prices and refusals

    /// <summary>Short of coins a skill or a kit is refused with the offer of the coins missing for gems, and nothing
    /// is paid or gained; short of gems a power-up is refused with the shop.</summary>
    [Theory]
    [InlineData("Skills Button", "speed/Button", null)]
    [InlineData(null, "Team Selector/Clothes3 Button", "Team Selector/Buy Button")]
    [InlineData("Change PowerUp", "TRIPLE CROSSBAR/Buy Button", null)]
    public void ShortOfMoneyNothingIsBought(string menu, string item, string buy)
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button");
        // The kit case opens no menu, since the kit buttons are on the screen Next leads to.
        if (menu != null) Go(menu);
        // The balances are set after the menus open, so every purchase is tried against 10 coins
        // and 5 gems.
        Coins = 10;
        Blackboard.Instance.gems = 5;
        Player.Tap(item);
        // A kit needs a buy and an accept; a skill or a power-up is bought by the single tap.
        if (buy != null) { Player.Tap(buy); Player.Tap("Accept"); }
        Player.Wait(2f);
        Assert.Equal(10, Coins);
        Assert.Equal(5, Blackboard.Instance.gems);
        if (menu == "Change PowerUp")
        {
            Assert.True(Shown("MessageShop(Clone)") && Shown("TRIPLE CROSSBAR/Lock"));
            return;
        }
        // Coins needed are the price less the 10 held: 100 - 10 = 90 for the speed skill and 20 -
        // 10 = 10 for the third kit.
        Assert.Equal(item.StartsWith("speed") ? "90" : "10", Text("MessageExchangeMoney(Clone)/Coins Needed"));
        Assert.Equal(0, Blackboard.Instance.speedLevel);
        Assert.False(MenuManager.Instance.thirdEquipmentUnlocked);
    }

    /// <summary>The opponent's random player is drawn from the whole squad, its last player included.</summary>
    [Fact]
    public void ARandomOpponentCanBeAnyPlayerOfTheSquad()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Next Button");
        HashSet<string> drawn = new HashSet<string>();
        // Forty draws make it very likely that each of the three players turns up; the set keeps
        // each name once and the sort fixes the order for the comparison.
        for (int i = 0; i < 40; i++)
        {
            Player.Tap("Opponent Selector/Random Button");
            drawn.Add(Text("Opponent Selector/Player Name"));
        }
        Assert.Equal(new[] { "RMA 1", "RMA 7", "RMA 9" }, drawn.OrderBy(name => name));
    }

    // ---- level progression

    /// <summary>Each upgrade charges the price of the level reached so far; five upgrades raise the user's level,
    /// and a skill at its last level is not upgraded any more.</summary>
    [Fact]
    public void SkillLevelsClimbThePriceTableToTheirMaximum()
    {
        StartGame();
        Go("Play Button", "Friendly Button", "Skills Button");
        // A balance of 100000 covers every level, so no upgrade is refused for money.
        Coins = 100000;
        // The level count comes from the price table, so the loop taps once per level and ends at
        // the maximum.
        int levels = Blackboard.Instance.skillPricesList.Count;
        int spent = 0;
        for (int level = 0; level < levels; level++)
        {
            // Each tap is charged the kick price of the level reached before it, and the sum is
            // what the balance must have lost.
            spent += Blackboard.Instance.skillPricesList[level]["kick"];
            Player.Tap("kick/Button");
            Player.Wait(2f);
            // The fifth tap, level 4 counted from 0, must have raised the user's level to 2.
            if (level == 4) Assert.Equal(2, Blackboard.Instance.userLevel);
        }
        Player.Wait(3f);
        // The stored kick level equals the table's length, and at that level the button is
        // disabled and the Max mark shown.
        Assert.Equal(levels, EncryptedPlayerPrefs.GetInt("Player.Kick", 0));
        Assert.Equal(100000 - spent, Coins);
        Assert.False(Player.Find("kick/Button").GetComponent<UIButton>().isEnabled);
        Assert.True(Shown("kick/Max"));
    }
}
