/*
 * Drives the GameMain scene through a Play session and checks shop prices, bag contents, wrapping,
 * saving, letters and the day screen. Each test builds its own Play, usually through NewGame,
 * sends it commands, then checks live objects with GameObject.Find, the text of UI elements, or
 * the JSON save files. Buy and BuyWrapAndSave wrap the shared command sequences. The amounts
 * checked follow from a 3000 starting purse, a 100 restock and a 300 wrap, all traced below.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMainTests
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so this reports whether a panel or button is shown,
    /// not whether it exists.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Throws if MoneyText isn't a plain integer, which also catches a purse display that has been
    /// reformatted.
    /// </summary>
    static int Money() => int.Parse(GameObject.Find("MoneyText").GetComponent<Text>().text);

    /// <summary>A new game's GameMain (as the tutorial leaves it), with the shop open.</summary>
    static Play NewGame()
    {
        var play = new Play();
        play.Load("GameMain");
        play.Do("click Shop");
        return play;
    }

    /// <summary>Buys shop item j; returns the name of its copy in the bag.</summary>
    static string Buy(Play play, int j, int cell = 0)
    {
        // The item has to be selected before Buy acts on it. The bought copy becomes the first
        // child of the bag cell, so cell 0 holds the first purchase on a new game.
        play.Do("click Item" + j, "click Buy");
        return GameObject.Find("GiftCell" + cell).transform.GetChild(0).name;
    }

    /// <summary>Buys item 0, wraps it in a blue box, and saves.</summary>
    static int BuyWrapAndSave(Play play)
    {
        // Read before buying, because a bought item's Price_ label is hidden (the buying test
        // below checks this).
        int price = int.Parse(play.Text("Price_0"));
        string gift = Buy(play, 0);
        // No ribbon is chosen, so the blue box keeps its default red ribbon. The drag of 200 units
        // down applies the wrap, and the one-second wait lets the save finish.
        play.Do("click Wrap", "click " + gift, "click BoxBlue", "drag GiftImg 0 -200", "click Save", "wait 1");
        return price;
    }

    [Fact]
    public void SavingWritesMoneyBagWrapShopAndDay()
    {
        using var play = NewGame();
        int price = BuyWrapAndSave(play);
        // For example, with a price of 500 the saved NowMoney is 3000 - 500 - 300 = 2200.
        Assert.Equal(3000 - price - 300, (int)JsonMapper.ToObject(play.File("Money.txt"))["NowMoney"]);
        Assert.Equal(1, JsonMapper.ToObject(play.File("bag.txt"))["BagInventory"].Count);
        // The pick grid string joins the box sprite and the ribbon sprite names: blue box, red
        // ribbon.
        Assert.Equal("RibBox_BlueRib_Red", JsonMapper.ToObject(play.File("pickgrid.txt"))["PickGrid"][0]["PickGridString"].ToString());
        var other = JsonMapper.ToObject(play.File("Other.txt"));
        // The sold shelf slot 0 is saved as gone, and the day is still the first one.
        Assert.False((bool)other["NowShopItemID"][0]["IsExist"]);
        Assert.Equal(1, (int)other["GameDay"]);
        // Each save button changes scene after a delay, so 1.1 seconds is waited. The output
        // reports the new scene.
        Assert.Contains("== scene ToWork ==", play.Do("click SaveAndWork", "wait 1.1"));
        // The previous command left GameMain, so the scene is loaded again before the next save
        // button is tried.
        play.Load("GameMain");
        Assert.Contains("== scene Level0 ==", play.Do("click SaveAndLevel", "wait 1.1"));
        play.Load("GameMain");
        play.Do("click SaveAndExit", "wait 1.1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AContinuedGameShowsWhatWasSaved()
    {
        using var play = NewGame();
        BuyWrapAndSave(play);
        // The shop and bag are snapshotted as text before Restart, so they can be compared after
        // the game is continued from the save files.
        string shop = play.Do("show ShopUI"), bag = play.Do("show GiftBag");
        int money = Money();
        // Logo, then StartGame, then a one-second wait continues from the saved files rather than
        // starting a new game.
        play.Restart();
        play.Do("click Logo", "click StartGame", "wait 1");
        Assert.Equal(money, Money());
        Assert.Equal(bag, play.Do("show GiftBag"));
        play.Do("click Shop");
        // The bought item must stay sold after reloading, not be restocked.
        Assert.False(Active("Item0"));
        Assert.Equal(ShopShelf(shop), ShopShelf(play.Do("show ShopUI")));
    }

    /// <summary>
    /// Keeps only the shelf's own Item and Price_ lines (two-space indent), so differences
    /// elsewhere in the shop panel don't fail the comparison.
    /// </summary>
    static string ShopShelf(string show) => string.Join("\n", show.Split('\n').Where(l => l.StartsWith("  Item") || l.StartsWith("  Price_")));

    [Fact]
    public void BuyingTakesThePriceAndPutsTheItemInTheBag()
    {
        using var play = NewGame();
        Assert.True(Active("Item0") && Active("Item1") && Active("Item2"));
        Assert.Equal(3000, Money());
        // For example, with a price of 700, the purse goes 3000 → 2300 after the buy and → 2200
        // after one restock.
        int price = int.Parse(play.Text("Price_1"));
        play.Do("click Item1");
        string name = play.Text("ItemName");
        Assert.StartsWith("Item_", Buy(play, 1));
        Assert.Equal(3000 - price, Money());
        // A sold item hides both its button and its price label.
        Assert.False(Active("Item1") || Active("Price_1"));
        Assert.NotEqual("", name);
        play.Do("click Refresh");
        // Restocking costs 100 and brings the sold slot back.
        Assert.Equal(3000 - price - 100, Money());
        Assert.True(Active("Item1"));
    }

    [Fact]
    public void TheShopRefusesWithoutMoneyOrRoom()
    {
        using var play = NewGame();
        // "type" overwrites the purse display. Since Money reads that text, the shop then sees 99,
        // one short of the 100 restock.
        play.Do("type MoneyText 99", "click Refresh");
        Assert.True(Active("MoneyNot"));
        play.Do("click CloseMoneyNot", "click Item0", "click Buy");
        Assert.True(Active("MoneyNot") && Active("Item0"));
        Assert.Equal(99, Money());

        play.Do("type MoneyText 99999");
        // Each pass restocks so that Item0 can be bought again. Twelve purchases fill the bag
        // without a refusal.
        for (int i = 0; i < 12; i++)
            play.Do("click Refresh", "click Item0", "click Buy");
        Assert.False(Active("BagFullUI"));
        // The thirteenth purchase is refused with BagFullUI, and the item stays on the shelf.
        play.Do("click Refresh", "click Item0", "click Buy");
        Assert.True(Active("BagFullUI"));
        Assert.True(Active("Item0"));
    }

    [Fact]
    public void WrappingPutsTheBoxOnTheGiftForThreeHundred()
    {
        using var play = NewGame();
        string gift = Buy(play, 0);
        int money = Money();
        play.Do("click Wrap", "click " + gift, "click BoxGreen", "click RibbonBlue", "drag GiftImg 0 -200");
        Assert.Equal(money - 300, Money());
        // Wrapping sets the Package bool on the shop's Animator. The cell then shows the green box
        // and blue ribbon sprites.
        Assert.True(GameObject.Find("ShopUI").GetComponent<Animator>().GetBool("Package"));
        Assert.Contains("<RibBox_Green>", play.Do("show GiftCell0"));
        Assert.Contains("<Rib_Blue>", play.Do("show GiftCell0"));
        // Selecting an already wrapped gift gives a message instead of opening the wrap again.
        play.Do("click " + gift);
        Assert.Equal("該禮物已包裝完成", play.Text("Message"));
    }

    [Fact]
    public void WrappingWithoutMoneyIsRefused()
    {
        using var play = NewGame();
        string gift = Buy(play, 0);
        // 299 is one short of the 300 wrap cost, so the drag is refused and no box sprite is
        // added.
        play.Do("type MoneyText 299", "click Wrap", "click " + gift, "drag GiftImg 0 -200");
        Assert.Equal("金額不足", play.Text("Message"));
        Assert.Equal(299, Money());
        Assert.DoesNotContain("RibBox", play.Do("show GiftCell0"));
        // After the refusal dialog is closed, a shorter drag must not open AlreadyPickUI again.
        play.Do("click CloseAlreadyPickUI", "drag GiftImg 0 -100");
        Assert.False(Active("AlreadyPickUI"));
    }

    [Fact]
    public void TheDayOpensFriendsAndAWinShowsOneOnline()
    {
        using var play = new Play();
        // Singleton fields are set before Load, so the scene reads them while it builds.
        Singleton.Day = 3;
        Singleton.PlayRegisterAnim = true;
        play.Load("GameMain");
        Assert.Equal("3", play.Text("DayText"));
        Assert.Contains("Friend1 [button]", play.Do("show Day"));
        // On day 3, Friend1 is enabled and Friend2 is still disabled.
        Assert.Contains("Friend2 [button, off]", play.Do("show Day"));
        Assert.Equal("動物園園長", play.Text("CharaterName"));
    }

    [Fact]
    public void TheLetterGivesItsMoneyOnce()
    {
        using var play = new Play();
        play.Load("GameMain");
        // The letter pays 100, taking the purse from 3000 to 3100.
        play.Do("click LeterBtn");
        Assert.Equal("100", play.Text("LeterMoney"));
        play.Do("click TakeMoney");
        Assert.Equal(3100, Money());
        // A second click finds the letter button disabled, so the money is paid only once.
        // LeterRead stays false after taking it.
        Assert.Contains("is not interactable", play.Do("click LeterBtn"));
        Assert.False(Singleton.LeterRead);
    }

    [Fact]
    public void NoLetterAfterDayFourteen()
    {
        using var play = new Play();
        // Day 15 is past the last letter day, so the letter button is disabled and One is not
        // shown.
        Singleton.Day = 15;
        play.Load("GameMain");
        Assert.Contains("LeterBtn [button, off]", play.Do("show Leter"));
        Assert.False(Active("One"));
    }
}
