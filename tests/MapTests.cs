/*
 * Checks map unlocking with pieces, the level board and its cards, and giving wrapped gifts to an
 * NPC. Most tests start from a continued game built by Play.Continued, whose save text is edited
 * with bag arrays made by Bag. The gift tests rely on the bag closing up after a gift is given, so
 * the same cell holds the next gift each time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Builds a bag array from space-separated slugs, taking the id from the part after the last
    /// underscore. For example, "Item_1 O_TP_3" gives [{"slug": "Item_1", "id": 1},{"slug":
    /// "O_TP_3", "id": 3}].
    /// </summary>
    internal static string Bag(string slugs) => "[" + string.Join(",", slugs.Split(' ').Select(s => "{\"slug\": \"" + s + "\", \"id\": " + s.Split('_').Last() + "}")) + "]";

    /// <summary>
    /// Continues a game whose item bag, in bagitem.txt, holds the given pieces instead of being
    /// empty.
    /// </summary>
    static Play WithPieces(string pieces) => Play.Continued("bagitem.txt", "\"BagInventory\": []", "\"BagInventory\": " + Bag(pieces));

    [Fact]
    public void AllPiecesUnlockTheMapAndGiveItsTicket()
    {
        using var play = WithPieces("O_TP_0 O_TP_1 O_TP_2 O_TP_3");
        play.Do("click GoMap2");
        // The tropical map lacks a piece: its unlock button and the missing Slot3_1 are tinted,
        // and unlocking is refused.
        Assert.Contains("UnlockTropical rgb(116,116,116)", play.Do("show TropicalLockUI"));
        Assert.Contains("Slot3_1 <O_TP_3> rgb(0,0,0)", play.Do("show TropicalLockUI"));
        Assert.Contains("不行解鎖", play.Do("click UnlockTropical"));
        Assert.False(Singleton.MapBool[1]);
        play.Do("click CloseTropicalLockUI", "click GoMap1");
        // The desert needs no tint because pieces 0 to 2 are all owned.
        Assert.DoesNotContain("rgb", play.Do("show DesertLockUI"));
        play.Do("click UnlockDesert", "wait 1");
        Assert.True(Singleton.MapBool[0]);
        Assert.Equal(1, Singleton.NowMapNumber);
        Assert.NotNull(GameObject.Find("Map1"));
        Assert.Null(GameObject.Find("Map0"));
        // Unlocking uses up pieces 0 to 2, so only O_TP_3 is left in the item bag.
        Assert.Equal(new[] { "O_TP_3" }, play.Do("show ItemBag").Split('<').Skip(1).Select(s => s.Split('>')[0]));
        Assert.Contains("<ShopBoss_1>", play.Do("click Shop", "show ShopNPC", "click CloseShop"));
        string ticket = GameObject.Find("OtherCell0").transform.GetChild(0).name;
        Assert.StartsWith("O_TP_Ticket_", ticket);
        play.Do("click OtherCell0", "click TicketGo");
        // "O_TP_Ticket_" is 12 characters long, so Substring(12, 1) is the digit after it. The
        // ticket must take the game to that map.
        Assert.Equal(int.Parse(ticket.Substring(12, 1)), Singleton.NowMapNumber);
    }

    [Fact]
    public void TheBoardFollowsTheFlagsAndAWinOpensTheNextNPC()
    {
        using var play = new Play();
        // These flags, set before loading, decide which levels, photos and diary entries the board
        // enables.
        Singleton.NPCBool[0] = true;
        Singleton.PhotoState[4] = true;
        Singleton.NPCNumberMath = 6;
        Singleton.NPCTemporarily = 4;
        play.Load("GameMain");
        string board = play.Do("show MapUI");
        Assert.Contains("Level2 [button]", board);
        Assert.Contains("Level3 [button, off]", board);
        Assert.Contains("Level7 [button]", board);
        Assert.DoesNotContain("Mask7", board);
        Assert.Contains("Photo5 [button]", board);
        Assert.Contains("Photo6 [button]", board);
        Assert.DoesNotContain("Photo1 ", board);
        Assert.Contains("Photo06(Clone)", board);
        Assert.Contains("Diary1 [button]", board);
        Assert.Contains("Writter01(Clone)", play.Do("click Diary1", "show BigPhoto"));
        Assert.Contains("Photo5(Clone)", play.Do("click Photo5", "show BigPhoto"));
        // Opening level 7's card fills the name, colour, liked, hated and story fields.
        play.Do("click Level7");
        Assert.Equal("巴布", play.Text("Name"));
        Assert.Equal("Red", play.Text("Color"));
        Assert.Equal("跳舞", play.Text("Interest"));
        Assert.Equal("安靜", play.Text("Hate"));
        Assert.Equal("巴布喜歡跳舞，最討厭安靜。", play.Text("Story"));
        play.Do("click BackToMap", "wait 0.1");
        Assert.NotNull(GameObject.Find("MapUI"));
    }

    /// <summary>
    /// The four gifts are Item_1 (red box, red ribbon), Item_8 (red box, blue ribbon), O_Gift_44
    /// (blue box, blue ribbon) and Item_0 (unwrapped). The item bag holds one piece.
    /// </summary>
    static Play WithWrappedGifts() => Play.Continued(
        "bag.txt", "\"BagInventory\": []", "\"BagInventory\": " + Bag("Item_1 Item_8 O_Gift_44 Item_0"),
        "pickgrid.txt", "\"PickGrid\": []", "\"PickGrid\": [{\"PickGridString\": \"RibBox_RedRib_Red\"}, {\"PickGridString\": \"RibBox_RedRib_Blue\"}, {\"PickGridString\": \"RibBox_BlueRib_Blue\"}, {\"PickGridString\": \"Item_0\"}]",
        "bagitem.txt", "\"BagInventory\": []", "\"BagInventory\": " + Bag("O_TP_0"));

    [Fact]
    public void ALikedGiftInTheLikedColourDelightsTheNPC()
    {
        using var play = WithWrappedGifts();
        play.Do("click Level1", "click GiftCell0", "click SendGift");
        int score = int.Parse(play.Text("Score").Replace("+", ""));
        // The bounds are written as three summed parts. Only the middle one varies, from 15 to 19,
        // so the score falls between 30 and 34.
        Assert.InRange(score, 10 + 15 + 5, 10 + 19 + 5);
        Assert.Equal("太棒了，我超喜歡！", play.Text("NPCtalk"));
        Assert.Equal("GiftCell0 [button]", play.Do("show GiftCell0").Trim());
        // The given gift leaves cell 0, and the three remaining gifts close up, leaving cell 3
        // empty and disabled.
        Assert.Contains("GiftCell3 [button, off]", play.Do("click ClosePickGiftScoreUI", "show GiftBag"));
        // Adding an item piece to the gift turns the reply into the disliked one.
        play.Do("click GiftCell0", "click ItemCell0", "click SendGift");
        Assert.Equal("我不喜歡這個……", play.Text("NPCtalk"));
    }

    [Fact]
    public void HatedOwnAndUnwrappedGifts()
    {
        using var play = WithWrappedGifts();
        play.Do("click Level1", "click GiftCell1", "click SendGift");
        // As the bag closes up, cell 1 holds, in turn, Item_8 (scores -45), then the NPC's own
        // O_Gift_44 (scores 0), then the unwrapped Item_0.
        Assert.Equal("-45", play.Text("Score"));
        Assert.Equal("我不喜歡這個……", play.Text("NPCtalk"));
        play.Do("click ClosePickGiftScoreUI", "click GiftCell1", "click SendGift");
        Assert.Equal("居然是0分！？", play.Text("Score"));
        Assert.Equal("這不是我送你的東西嗎？", play.Text("NPCtalk"));
        play.Do("click ClosePickGiftScoreUI", "click GiftCell1", "click SendGift");
        // An unwrapped gift is refused with GiftisnotPick, and no score panel is shown.
        Assert.NotNull(GameObject.Find("GiftisnotPick"));
        Assert.Null(GameObject.Find("PickGiftScoreUI"));
    }

    [Fact]
    public void NoGiftIsGivenWithAFullBag()
    {
        // With twelve items in the bag, sending a gift shows BagFullUI instead of scoring it.
        using var play = Play.Continued("bag.txt", "\"BagInventory\": []", "\"BagInventory\": " + Bag(string.Join(" ", Enumerable.Repeat("Item_1", 12))));
        play.Do("click Level1", "click GiftCell0", "click SendGift");
        Assert.NotNull(GameObject.Find("BagFullUI"));
        Assert.Null(GameObject.Find("PickGiftScoreUI"));
    }
}
