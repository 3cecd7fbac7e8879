// Host example: GameMain's map board (maps, lock panels, level buttons, photos, diaries), the NPC card and giving a gift.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Level button k opens the NPC after the one whose win earns it (GamePlayManager.GameSuccessUI).</summary>
    static readonly int[] LevelButtonNPC = { 2, 3, 4, 5, 7, 8, 9, 10, 12, 13, 14, 15, 22, 23, 24, 25 };

    static void MapBoard(GameObject canvas, GameObject ui)
    {
        // These components come from `GameMain`, so this method only works after `GameMain` has
        // added them.
        var levelNPC = canvas.GetComponent<LevelNPC>();
        var giftGrid = ui.GetComponent<InventoryGiftGrid>();
        var mapUI = Obj("MapUI", ui.transform);
        var levelUI = Obj("LevelUI", ui.transform);
        levelUI.SetActive(false);

        // maps and their locks
        var mapLock = ui.AddComponent<MapLock>();
        mapLock.Canvas = canvas;
        mapLock.inventoryitemgrid = ui.GetComponent<InventoryItemGrid>();
        // Five maps and six lock images, each lock showing the "Lock" picture.
        mapLock.Map00 = Enumerable.Range(0, 5).Select(i => Obj("Map" + i, mapUI.transform)).ToArray();
        mapLock.Lock00 = Enumerable.Range(0, 6).Select(i => Add<Image>("Lock" + i, mapUI.transform)).ToArray();
        foreach (var lockImage in mapLock.Lock00)
            lockImage.sprite = Pic("Lock");
        mapLock.LockUIs = Obj("LockUIs", mapUI.transform).transform;
        // Map 0 has no lock panel: its button calls `MapOpenBoss(0)` directly. Maps 1 to 4 go
        // through `LockPanel`.
        Btn("GoMap0", mapUI.transform, mapLock, nameof(MapLock.MapOpenBoss), 0);
        (mapLock.Desert_LockUI, mapLock.DesertUnLockBu) = LockPanel("Desert", 1, ui, mapLock, nameof(MapLock.DesertLockUI), nameof(MapLock.DesertUnlickBtn));
        (mapLock.Tropical_LockUI, mapLock.TropicalUnLockBu) = LockPanel("Tropical", 2, ui, mapLock, nameof(MapLock.TropicalLockUI), nameof(MapLock.TropicaltUnlickBtn));
        (mapLock.Plateau_LockUI, mapLock.PlateauUnLockBu) = LockPanel("Plateau", 3, ui, mapLock, nameof(MapLock.PlateauLockUI), nameof(MapLock.PlateauUnlickBtn));
        (mapLock.GameCity_LockUI, mapLock.GameCityUnLockBu) = LockPanel("GameCity", 4, ui, mapLock, nameof(MapLock.GameCityLockUI), nameof(MapLock.GameCityUnlickBtn));
        // Ticket pieces are numbered 0 to 15 across all panels, and the last argument is the count
        // of slots. For example, piece 9 makes `Slot9_0`..`Slot9_2`, each with sprite `O_TP_9`.
        mapLock.DesertImg00 = Slots(mapLock.Desert_LockUI, 0, 1);
        mapLock.DesertImg01 = Slots(mapLock.Desert_LockUI, 1, 1);
        mapLock.DesertImg02 = Slots(mapLock.Desert_LockUI, 2, 1);
        mapLock.TropicalImg00 = Slots(mapLock.Tropical_LockUI, 3, 4);
        mapLock.TropicalImg01 = Slots(mapLock.Tropical_LockUI, 4, 2);
        mapLock.TropicalImg02 = Slots(mapLock.Tropical_LockUI, 5, 2);
        mapLock.TropicalImg03 = Slots(mapLock.Tropical_LockUI, 6, 2);
        mapLock.TropicalImg04 = Slots(mapLock.Tropical_LockUI, 7, 2);
        mapLock.GameCityImg00 = Slots(mapLock.GameCity_LockUI, 8, 2);
        mapLock.GameCityImg01 = Slots(mapLock.GameCity_LockUI, 9, 3);
        mapLock.GameCityImg02 = Slots(mapLock.GameCity_LockUI, 10, 2);
        mapLock.GameCityImg03 = Slots(mapLock.GameCity_LockUI, 11, 2);
        // Plateau pieces 12 to 15 have one slot each. Taking `[0]` from each turns `PlateauImg00`
        // into a flat array of four images.
        mapLock.PlateauImg00 = Enumerable.Range(12, 4).Select(p => Slots(mapLock.Plateau_LockUI, p, 1)[0]).ToArray();

        // level buttons (NPCs 1, 6, 11 and 21 always open), masks, photos, diaries
        var mapOpen = ui.AddComponent<MapOpen>();
        // These four buttons are not stored in `MapOpen`, so nothing here hands them to the unlock
        // logic.
        foreach (int npc in new[] { 1, 6, 11, 21 })
            Btn("Level" + npc, mapUI.transform, levelNPC, nameof(LevelNPC.MapToNPC), npc);
        // Both arrays follow `LevelButtonNPC` in order, so `LevelBtn[0]` is `Level2` calling
        // `MapToNPC(2)`, and `NPCMask[0]` is its "?" mask `Mask2`.
        mapOpen.LevelBtn = LevelButtonNPC.Select(npc => Btn("Level" + npc, mapUI.transform, levelNPC, nameof(LevelNPC.MapToNPC), npc)).ToArray();
        mapOpen.NPCMask = LevelButtonNPC.Select(npc => Label("Mask" + npc, mapUI.transform, "?")).Select(t => t.gameObject).ToArray();
        // Photo1 to Photo25 each pass their own name to `OpenBigPhoto`. `SmallPhoto` holds these
        // same button objects.
        mapOpen.PhotoBth = Enumerable.Range(1, 25).Select(n => Btn("Photo" + n, mapUI.transform, mapOpen, nameof(MapOpen.OpenBigPhoto), "Photo" + n)).ToArray();
        mapOpen.SmallPhoto = mapOpen.PhotoBth.Select(b => b.gameObject).ToArray();
        mapOpen.BigPhotoIns = Obj("BigPhoto", mapUI.transform).transform;
        mapOpen.PhotoIns = Obj("PhotoIns", mapUI.transform).transform;
        // `BigMap` is the same array as `Map00`, not a copy.
        mapOpen.BigMap = mapLock.Map00;
        var writter = Add<Writter>("Writter", mapUI.transform);
        writter.BigPhotoIns = mapOpen.BigPhotoIns;
        // Diary buttons 1 to 5 call `WritterDay` with their number, and all start disabled.
        mapOpen.Writter = Enumerable.Range(1, 5).Select(n => Btn("Diary" + n, mapUI.transform, writter, nameof(Writter.WritterDay), n)).ToArray();
        foreach (var diary in mapOpen.Writter)
            diary.interactable = false;

        // the NPC card
        levelNPC.MapUI = mapUI;
        levelNPC.LevelUI = levelUI;
        levelNPC.StoryUI = Obj("StoryUI", levelUI.transform);
        levelNPC.StoryUI.AddComponent<Animator>();
        levelNPC.BG = Add<Image>("NPCBG", levelUI.transform).gameObject;
        levelNPC.NPCIns = Obj("NPCIns", levelUI.transform).transform;
        levelNPC.BGFittingIns = Obj("BGFittingIns", levelUI.transform).transform;
        levelNPC.Gift00 = Add<Image>("Gift00", levelUI.transform).gameObject;
        levelNPC.Name = Label("Name", levelUI.transform);
        levelNPC.Color = Label("Color", levelUI.transform);
        levelNPC.Interest = Label("Interest", levelUI.transform);
        levelNPC.Hate = Label("Hate", levelUI.transform);
        levelNPC.StoryNPCName = Label("StoryNPCName", levelNPC.StoryUI.transform);
        levelNPC.Story = Label("Story", levelNPC.StoryUI.transform);
        var music = Add<StoryBtnMusic>("StoryBtnMusic", levelUI.transform);
        music.gameObject.AddComponent<AudioSource>();
        (music.MapUI, music.LevelUI) = (mapUI, levelUI);
        // BackToMap calls `LevelNPC.BackToMap` first, then the music's `BackToMapBtn`.
        Btn("BackToMap", levelUI.transform, levelNPC, nameof(LevelNPC.BackToMap)).onClick.AddPersistentListener(music, nameof(StoryBtnMusic.BackToMapBtn));
        // Play saves with mode 1, the same as GameMain's SaveAndLevel button.
        Btn("Play", levelUI.transform, canvas.GetComponent<RecordToJson>(), nameof(RecordToJson.Record_Json), 1);

        // choosing a bag cell, a ticket's go button, giving the chosen gift
        var bagDes = ui.AddComponent<BagItemDes>();
        bagDes.BagDesUI = Panel("BagDesUI", ui.transform);
        bagDes.BagDesImg = Add<Image>("BagDesImg", bagDes.BagDesUI.transform).transform;
        // All 36 bag cells (12 + 16 + 8) call `ShowItem` with the cell itself as the argument.
        // This relies on `Cells` having given each cell a `Button`.
        foreach (var cell in giftGrid.grid.Concat(mapLock.inventoryitemgrid.ItemGrid).Concat(ui.GetComponent<InventoryOtherGrid>().OtherGrid))
            cell.GetComponent<Button>().onClick.AddPersistentListener(bagDes, nameof(BagItemDes.ShowItem), cell);
        var ticket = Add<TicketGOBtn>("TicketGOBtn", ui.transform);
        (ticket.BagDesUI, ticket.BagUI, ticket.MapUI, ticket.UI) = (bagDes.BagDesUI, ui.transform.Find("BagUI").gameObject, mapUI, ui);
        // The go button passes the object of the description picture to `TicketOpenMap`.
        Btn("TicketGo", bagDes.BagDesUI.transform, ticket, nameof(TicketGOBtn.TicketOpenMap), bagDes.BagDesImg.gameObject);

        var present = ui.AddComponent<PreaentGift>();
        present.Canvas = canvas;
        present.BagFullUI = giftGrid.BagFullUI;
        present.GiftisnotPick = Panel("GiftisnotPick", ui.transform);
        present.PickGiftScoreUI = Panel("PickGiftScoreUI", ui.transform);
        // The close button is found by the name that `Panel` gave it. `ArrangeBag` is added after
        // the hide listener, so closing the score panel also rearranges the gift bag.
        present.PickGiftScoreUI.transform.Find("ClosePickGiftScoreUI").GetComponent<Button>().onClick.AddPersistentListener(giftGrid, nameof(InventoryGiftGrid.ArrangeBag));
        var surprise = present.PickGiftScoreUI.AddComponent<SurpriseAudio>();
        surprise.BagDesUI = bagDes.BagDesUI;
        present.PickGiftScoreUI.AddComponent<AudioSource>();
        present.PickGiftScoreUI.AddComponent<Animator>();
        present.SendGiftBG = Add<Image>("SendGiftBG", present.PickGiftScoreUI.transform).gameObject;
        present.PickGiftNPCIns = Obj("PickGiftNPCIns", present.PickGiftScoreUI.transform).transform;
        present.Gift = Obj("Gift", present.PickGiftScoreUI.transform).transform;
        present.Score = Label("Score", present.PickGiftScoreUI.transform);
        present.TalkBox = Obj("TalkBox", present.PickGiftScoreUI.transform);
        present.TalkBox13_14 = Obj("TalkBox13_14", present.PickGiftScoreUI.transform);
        present.NPCtalk = Label("NPCtalk", present.PickGiftScoreUI.transform);
        // The send button sits on the NPC card, not on the score panel that `PreaentGift` fills.
        Btn("SendGift", levelUI.transform, present, nameof(PreaentGift.SendGiftBtn));
    }

    /// <summary>A hidden lock panel with its unlock button; the map picker's button opens it (after ClearList).</summary>
    static (GameObject, Image) LockPanel(string name, int map, GameObject ui, MapLock mapLock, string open, string unlock)
    {
        var panel = Panel(name + "LockUI", ui.transform);
        // The map picker's GoMap button runs `ClearList` before the panel's open method. For
        // Desert this is `GoMap1`, then `DesertLockUI`.
        Btn("GoMap" + map, ui.transform.Find("MapUI"), mapLock, nameof(MapLock.ClearList)).onClick.AddPersistentListener(mapLock, open);
        // The unlock button passes the map number, for example `DesertUnlickBtn(1)`. The button's
        // `Image` is returned for `MapLock` to hold.
        var button = Btn("Unlock" + name, panel.transform, mapLock, unlock, map);
        return (panel, button.GetComponent<Image>());
    }

    /// <summary>The slots of one ticket piece, dark until a piece lights them.</summary>
    static Image[] Slots(GameObject panel, int piece, int count) => Enumerable.Range(0, count).Select(k =>
    {
        var slot = Add<Image>("Slot" + piece + "_" + k, panel.transform);
        slot.sprite = Pic("O_TP_" + piece);
        // The three-argument `Color` constructor leaves alpha at 1, so each slot is drawn opaque
        // black.
        slot.color = new Color(0, 0, 0);
        return slot;
    }).ToArray();
}
