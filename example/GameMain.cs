// Host example: the GameMain scene (shop, bags, wrapping, days, letters, saving) and the prefabs whose inside the scripts read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void GameMain()
    {
        // The components on this canvas (audio, databases, money, shop, settings, save and load,
        // scene choosers, level NPC) are the objects that grids, shop items, letters and the pack
        // grid reach through the `Canvas` field they are each given below.
        var canvas = Obj("Canvas");
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<ShopItemDataBase>();
        canvas.AddComponent<NPCGiftDataBase>();
        var money = canvas.AddComponent<Money>();
        var shop = canvas.AddComponent<ShopInventory>();
        canvas.AddComponent<SettingJson>();
        var record = canvas.AddComponent<RecordToJson>();
        var chooseLevel = canvas.AddComponent<ChooseLevel>();
        var chooseScenes = canvas.AddComponent<ChooseScenes>();
        canvas.AddComponent<LevelNPC>();
        var restore = canvas.AddComponent<JsonToRecord>();
        // One Text object serves as the money label for the gift grid, the letter and the shop.
        // Whichever of them writes to it changes the same on-screen number.
        money.NowMoney_Text = Label("MoneyText", canvas.transform, "0");
        // A single material that the pack drag, the pack grid and `PackageBool` all share.
        var gray = new Material { name = "Gray" };

        // the bags, on UI
        var ui = Obj("UI", canvas.transform);
        // Saving and loading are both handed the `UI` object, which carries the four grids. They
        // therefore read and fill the same bags.
        record.UI = restore.UI = ui;
        var giftGrid = ui.AddComponent<InventoryGiftGrid>();
        var itemGrid = ui.AddComponent<InventoryItemGrid>();
        var otherGrid = ui.AddComponent<InventoryOtherGrid>();
        var packGrid = ui.AddComponent<PackGrid>();
        var bagUI = Obj("BagUI", ui.transform);
        // The bags have 12 gift cells, 16 item cells and 8 other cells, named from 0 upward, for
        // example `GiftCell0`..`GiftCell11`.
        giftGrid.grid = Cells("GiftCell", 12, Obj("GiftBag", bagUI.transform));
        itemGrid.ItemGrid = Cells("ItemCell", 16, Obj("ItemBag", bagUI.transform));
        otherGrid.OtherGrid = Cells("OtherCell", 8, Obj("OtherBag", bagUI.transform));
        giftGrid.Canvas = itemGrid.Canvas = otherGrid.Canvas = packGrid.Canvas = canvas;
        // The three grids share one hidden "bag full" pop-up, which closes through its own
        // `CloseBagFullUI` button.
        giftGrid.BagFullUI = itemGrid.BagFullUI = otherGrid.BagFullUI = Panel("BagFullUI", ui.transform);
        giftGrid.Money = money.NowMoney_Text;

        // the main screen
        var mainUI = Obj("GameMainUI", canvas.transform);
        mainUI.AddComponent<Animator>();
        var shopUI = Obj("ShopUI", canvas.transform);
        // The shop starts hidden. The Shop button below shows it, and CloseShop hides it again.
        shopUI.SetActive(false);
        chooseLevel.GameMainUI = mainUI;
        chooseLevel.ShopUI = shopUI;
        Btn("Shop", mainUI.transform, shopUI, "SetActive", true);
        Btn("Bag", mainUI.transform, bagUI, "SetActive", true);
        // These three buttons call the same `Record_Json` with 0, 1 and 2. The map board's Play
        // button also passes 1.
        Btn("Save", mainUI.transform, record, nameof(RecordToJson.Record_Json), 0);
        Btn("SaveAndLevel", mainUI.transform, record, nameof(RecordToJson.Record_Json), 1);
        Btn("SaveAndWork", mainUI.transform, record, nameof(RecordToJson.Record_Json), 2);
        Btn("SaveAndExit", mainUI.transform, record, nameof(RecordToJson.ExitRecord_Json));
        Btn("ToWork", mainUI.transform, chooseLevel, nameof(ChooseLevel.Towork));
        Btn("ToLevel", mainUI.transform, chooseLevel, nameof(ChooseLevel.Level));
        Btn("Home", mainUI.transform, chooseScenes, nameof(ChooseScenes.GoToGameStart));

        // the day and the friends who come online
        var day = Add<Day>("Day", mainUI.transform);
        day.DayText = Label("DayText", day.transform, "1");
        // The three arrays are filled with the same index, so entry i of each belongs to friend
        // slot i. Each friend starts as a disabled button with its "New" mark hidden and its
        // offline label shown.
        day.RegisterCharater = new Button[4];
        day.CharaterNew = new GameObject[4];
        day.NoLine = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            day.RegisterCharater[i] = Btn("Friend" + i, day.transform, null, null);
            day.RegisterCharater[i].interactable = false;
            day.CharaterNew[i] = Label("New" + i, day.RegisterCharater[i].transform, "New").gameObject;
            day.CharaterNew[i].SetActive(false);
            day.NoLine[i] = Label("Offline" + i, day.RegisterCharater[i].transform, "離線").gameObject;
        }
        day.CharaterOnLine = Obj("OnLine", mainUI.transform);
        day.CharaterOnLine.AddComponent<Animator>();
        day.CharaterOnLine.AddComponent<OnLine>().UI = ui;
        // The online pop-up starts hidden. Its picture and name are children that `Day` fills
        // through `CharaterImg` and `CharaterName`.
        day.CharaterOnLine.SetActive(false);
        day.CharaterImg = Add<Image>("CharaterImg", day.CharaterOnLine.transform);
        day.CharaterName = Label("CharaterName", day.CharaterOnLine.transform);

        // the day's letter
        var leter = Add<Leter>("Leter", mainUI.transform);
        var leterUI = Obj("LeterUI", mainUI.transform);
        leterUI.SetActive(false);
        // `OpenLeter` receives the day label as its argument. The listener that shows the letter
        // panel is added second, so it runs after `OpenLeter`.
        leter.LeterBtn = Btn("LeterBtn", leter.transform, leter, nameof(Leter.OpenLeter), day.DayText);
        leter.LeterBtn.onClick.AddPersistentListener(leterUI, "SetActive", true);
        leter.One = Obj("One", leter.transform);
        leter.Content = Label("Content", leterUI.transform);
        leter.GetMoney = Label("LeterMoney", leterUI.transform);
        leter.Money = money.NowMoney_Text;
        // TakeMoney calls `GetMailMoney` first, then hides the letter panel.
        Btn("TakeMoney", leterUI.transform, leter, nameof(Leter.GetMailMoney)).onClick.AddPersistentListener(leterUI, "SetActive", false);

        // the shop
        shopUI.AddComponent<Animator>();
        var packageBool = shopUI.AddComponent<PackageBool>();
        shop.ShopNPC = Add<Image>("ShopNPC", shopUI.transform);
        shop.Money = money.NowMoney_Text.gameObject;
        shop.MoneyNot = Panel("MoneyNot", canvas.transform);
        var itemName = Label("ItemName", shopUI.transform);
        var itemDes = Label("ItemDes", shopUI.transform);
        var items = new ShopItemDes[3];
        for (int j = 0; j < 3; j++)
        {
            // Item j knows its own slot number through `NowShopItemNumber`. All three items share
            // one name label and one description label.
            var item = Obj("Item" + j, shopUI.transform);
            item.AddComponent<Image>();
            item.AddComponent<Animator>();
            items[j] = item.AddComponent<ShopItemDes>();
            items[j].NowShopItemNumber = j;
            items[j].Itemname = itemName;
            items[j].itemdes = itemDes;
            items[j].InventoryItemGridO = ui;
            items[j].MoneyNot = shop.MoneyNot;
            items[j].Canvas = canvas;
            // Both arrays are assigned by index, so `itemitem` and `price` must already hold at
            // least three slots. Items and their prices start hidden.
            shop.itemitem[j] = item;
            shop.price[j] = Label("Price_" + j, shopUI.transform).gameObject;
            item.SetActive(false);
            shop.price[j].SetActive(false);
        }
        var buy = Btn("Buy", shopUI.transform, null, null);
        var close = Btn("CloseItem", shopUI.transform, null, null);
        var refresh = Btn("Refresh", shopUI.transform, shop, nameof(ShopInventory.ShopItemRandomMoney));
        for (int j = 0; j < 3; j++)
        {
            // A click on item j first closes the other two items, then opens item j's buy view.
            // For j = 1 the order is `items[0].CloseOtherShopItem`, `items[2].CloseOtherShopItem`,
            // `items[1].OpenBuyUI(1)`.
            var open = items[j].gameObject.AddComponent<Button>();
            for (int k = 0; k < 3; k++)
                if (k != j)
                    open.onClick.AddPersistentListener(items[k], nameof(ShopItemDes.CloseOtherShopItem));
            open.onClick.AddPersistentListener(items[j], nameof(ShopItemDes.OpenBuyUI), j);
            // Buy, Close and Refresh each reach all three items. Refresh runs
            // `ShopItemRandomMoney` first, because it was added when the button was made, and only
            // then `TakeShopItemID` on each item.
            buy.onClick.AddPersistentListener(items[j], nameof(ShopItemDes.Buyitem));
            close.onClick.AddPersistentListener(items[j], nameof(ShopItemDes.CloseOtherShopItem));
            refresh.onClick.AddPersistentListener(items[j], nameof(ShopItemDes.TakeShopItemID));
        }
        Btn("CloseShop", shopUI.transform, shopUI, "SetActive", false);
        Btn("Teaching", shopUI.transform, chooseScenes, nameof(ChooseScenes.GoToSpecifyNoviceTeaching));
        // Five fixed lists of four item numbers each, for example list 4 holds 0, 5, 8 and 9.
        shop.ShopItemName0 = new List<int> { 0, 1, 2, 3 };
        shop.ShopItemName1 = new List<int> { 2, 3, 4, 5 };
        shop.ShopItemName2 = new List<int> { 4, 5, 6, 7 };
        shop.ShopItemName3 = new List<int> { 6, 7, 8, 9 };
        shop.ShopItemName4 = new List<int> { 0, 5, 8, 9 };

        // wrapping, inside the shop
        var packUI = Obj("PackUI", shopUI.transform);
        packUI.SetActive(false);
        // Wrap shows the pack panel first, then calls `InstantiateBagGift`.
        Btn("Wrap", shopUI.transform, packUI, "SetActive", true).onClick.AddPersistentListener(packGrid, nameof(PackGrid.InstantiateBagGift));
        Btn("ClosePack", packUI.transform, packUI, "SetActive", false);
        packGrid.PickUIBagGift = Obj("PickUIBagGift", packUI.transform).transform;
        packGrid.PickGift = Obj("PickGift", packUI.transform);
        var box = Add<Image>("GiftBox", packGrid.PickGift.transform);
        var ribbon = Add<Image>("GiftRibbon", packGrid.PickGift.transform);
        // Wrapping starts with the red box and red ribbon. Each color button calls the sprite
        // property's setter directly, for example BoxBlue sets the box to `RibBox_Blue`.
        box.sprite = Pic("RibBox_Red");
        ribbon.sprite = Pic("Rib_Red");
        foreach (var color in new[] { "Red", "Blue", "Green" })
        {
            Btn("Box" + color, packUI.transform, box, "set_sprite", Pic("RibBox_" + color));
            Btn("Ribbon" + color, packUI.transform, ribbon, "set_sprite", Pic("Rib_" + color));
        }
        // PackGiftBtn runs `PickGiftBtn`, then `PickToBagGift` on the gift grid, in that order.
        Btn("PackGiftBtn", packUI.transform, packGrid, nameof(PackGrid.PickGiftBtn)).onClick.AddPersistentListener(giftGrid, nameof(InventoryGiftGrid.PickToBagGift));
        var giftImg = Obj("GiftImg", packUI.transform);
        giftImg.AddComponent<Image>();
        var packDrag = giftImg.AddComponent<PackDrag>();
        giftImg.AddComponent<AudioSource>();
        Box(giftImg, 0, 0, 100, 100);
        var packBox = Obj("PackBox", packUI.transform);
        // The drop target carries the "Pack" tag and sits below the gift picture, at (0, -200)
        // against (0, 0).
        packBox.tag = "Pack";
        Box(packBox, 0, -200, 200, 200);
        packDrag.UI = ui;
        // One gift picture is shared by the pack grid and `PackageBool`.
        packGrid.GiftImg = packageBool.GiftImg = giftImg;
        packDrag.m = packGrid.m = packageBool.m = gray;
        packGrid.ShopUI = shopUI;
        packGrid.AlreadyPickUI = Obj("AlreadyPickUI", canvas.transform);
        // The notice window is nested as `AlreadyPickUI`/`Window`/`Frame`. Its close button sits
        // directly under `AlreadyPickUI`.
        var frame = Obj("Frame", Obj("Window", packGrid.AlreadyPickUI.transform).transform);
        Label("Title", frame.transform, "提示");
        Label("Message", frame.transform);
        Btn("CloseAlreadyPickUI", packGrid.AlreadyPickUI.transform, packGrid.AlreadyPickUI, "SetActive", false);
        packGrid.AlreadyPickUI.SetActive(false);
        // This call must come after everything above, because `MapBoard` fetches `LevelNPC`, the
        // grids, `RecordToJson` and the `BagUI` child that were created here.
        MapBoard(canvas, ui);
        RegisterChat(canvas, ui);
    }

    /// <summary>Numbered bag cells, each a button that is off until it holds something.</summary>
    static List<GameObject> Cells(string name, int count, GameObject parent)
    {
        // Cells are returned in index order, so list position i is the cell named name + i.
        var cells = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            var cell = Btn(name + i, parent.transform, null, null);
            cell.interactable = false;
            cells.Add(cell.gameObject);
        }
        return cells;
    }

    /// <summary>A pop-up, hidden, with a button that closes it.</summary>
    static GameObject Panel(string name, Transform parent)
    {
        var panel = Obj(name, parent);
        // The close button is named "Close" + name, for example `ClosePickGiftScoreUI`. Other code
        // can find it by that name to add more listeners.
        Btn("Close" + name, panel.transform, panel, "SetActive", false);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A gift in the bag: its picture, and the sound PackBag plays when it is picked.</summary>
    static GameObject BagGift(string name)
    {
        var gift = new GameObject(name);
        // The gift's name doubles as its sprite name.
        gift.AddComponent<Image>().sprite = Pic(name);
        gift.AddComponent<AudioSource>();
        return gift;
    }

    /// <summary>A wrapped gift "RibBox_XRib_Y": the box picture with the ribbon picture as child 0.</summary>
    static GameObject PackGift(string name)
    {
        // For `RibBox_RedRib_Blue`, rib is 10, so the box sprite is `RibBox_Red` and the ribbon
        // sprite is `Rib_Blue`. A name without "Rib_" gives -1, and `Substring` then throws.
        int rib = name.LastIndexOf("Rib_");
        var gift = new GameObject(name);
        gift.AddComponent<Image>().sprite = Pic(name.Substring(0, rib));
        Add<Image>("Ribbon", gift.transform).sprite = Pic(name.Substring(rib));
        return gift;
    }
}
