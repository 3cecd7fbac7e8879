/*
 * Holds the save data as plain public fields: money, day, map, work count and flags, plus arrays
 * of small record classes for bag items, other items, wrapped gifts, register progress, unlocked
 * NPCs, maps and photos, work topics with their times, and shop items. Each element is its own
 * object. The one-field classes hold a single flag for each array entry.
 */
using System;

/// <summary>
/// 存檔的JSON格式(bag、bagitem、bagother、pickgrid、Money、Other)
/// </summary>
public class ItemInventory
{
    public string name;
    public int NowMoney;//金額
    public BagDataItem[] BagInventory;//禮物類、道具類背包
    public OtherBagItem[] OtherBagInventory;//其他類背包
    public PickGrid[] PickGrid;//包裝清單
    public int GameDay;//遊戲天數
    public bool IsLeterRead;//是否還能讀信
    public bool IsFirstOpen;//是否第一次開啟遊戲
    public int NowMap;//目前的地圖
    public int ToWorkNumber;//打工次數
    public RegisterProgress[] RegisterRecord;//名冊進度
    public OpenNPC[] OpenNPCNumber;//開啟的NPC
    public OpenMap[] OpenMapNumber;//開啟的地圖
    public ToWorkTime[] ToWorkTime;//打工題目與時間
    public PhotoClass[] PhotoState;//照片狀態
    public ItemInventoryShopItemID[] NowShopItemID;//商店的道具
}

//背包的物品
public class BagDataItem
{
    public int number;
    public int id;
    public string name;
    public string description;
    public int price;
    public string slug;
    public bool Gift;
    public bool other;
    /// <summary>
    /// Both sell prices are strings, while price is an int.
    /// </summary>
    public string sellprice;
    public bool typePractical;
    public bool typeFood;
    public bool typeCommemorate;
    public bool typeNoble;
    public bool typeStrange;
    public bool GiftBox;
    public bool Ribbon;
}

//其他類背包的物品
public class OtherBagItem
{
    public int number;
    public int id;
    public string name;
    public string description;
    public string slug;
    public string sellprice;
}

//包裝後的禮物圖片名稱
public class PickGrid
{
    /// <summary>
    /// Each entry is one wrapped gift's picture name.
    /// </summary>
    public string PickGridString;
}

//名冊的故事進度與第幾句對話
public class RegisterProgress
{
    public int StoryProgress;
    public int DiaNumber;
}

public class OpenNPC
{
    public bool NPCBool;
}

public class OpenMap
{
    public bool MapBool;
}

public class PhotoClass
{
    public bool PhotoBool;
}

//打工題目與可以再接任務的時間
public class ToWorkTime
{
    public int ToWork_TopiceInt;
    public DateTime ToWork_TimeDateTime;
}

//商店的道具ID與是否還在架上
public class ItemInventoryShopItemID
{
    public int ShopItemID;
    public bool IsExist;
}
