/*
 * Manages the gift bag, a fixed list of slot GameObjects. It places new items in the first empty
 * slot, overlays wrapped-gift visuals named in PackGrid's PickGiftList, repacks occupied slots to
 * the front, and saves the contents as JSON to bag.txt under persistentDataPath. gridID (sprite
 * names) and gridIDID (item ids) are parallel lists that GridToJson and ArrangeBag read by index,
 * so they must stay aligned with each other and with slot order. Awake resolves the two databases
 * from Canvas and PackGrid from this object before any other method runs.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;
using UnityEngine.UI;

public class InventoryGiftGrid : MonoBehaviour 
{
    /// <summary>
    /// Its BagInventory array is rebuilt from scratch on each GridToJson call, so nothing from an
    /// earlier save carries over.
    /// </summary>
    private ItemInventory iteminventory;//用這個存入背包Json中
    private PackGrid packgrid;//接收點連來的禮物特效
    public GameObject Canvas;//要抓那邊的資料庫所以把它掛進來
    /// <summary>
    /// The same writer is reused for every save, and GridToJson resets it first so its text holds
    /// only the current bag.
    /// </summary>
    private JsonWriter jsonwriter = new JsonWriter();//使用jsonwriter寫json出來(需宣告在程式才能活寫入)
    public List<GameObject> grid = new List<GameObject>();//背包格子的陣列
    public List<string> gridID = new List<string>();//背包裡面的格子ItemID
    /// <summary>
    /// ArrangeGrid and ArrangeGridint are scratch lists that ArrangeBag fills and empties in one
    /// call, so they are empty between calls.
    /// </summary>
    public List<string> ArrangeGrid = new List<string>();//整理背包使用
    public List<int> ArrangeGridint = new List<int>();//整理背包使用
    /// <summary>
    /// Kept parallel to gridID: entry i is the database id for the item whose sprite name is
    /// gridID[i].
    /// </summary>
    public List<int> gridIDID = new List<int>();//背包格子的ID
    public GameObject BagFullUI;//當背包滿的時候執行的UI事件    
    private ShopItemDataBase shopitemdatabase;//宣告為物品欄資料庫
    private ShopItemJson itemToAdd;//宣告資料庫的物品類別，用來存取象依個物品對應的ID
    private NPCGiftDataBase npcgiftdatabase;//宣告為官方物品欄資料庫
    private NPCGiftJson itemToNPCGiftAdd;//宣告資料庫的物品類別，用來存取象依個物品對應的ID
    public Text Money;

    /// <summary>
    /// Awake runs before Start, so the lookups here are ready even if another component's Start
    /// calls into this bag.
    /// </summary>
    private void Awake()
    {
        shopitemdatabase = Canvas.GetComponent<ShopItemDataBase>();//禮物依舊是讀取商店Item json
        npcgiftdatabase = Canvas.GetComponent<NPCGiftDataBase>();//其他是讀取官方的Item json
        packgrid = this.GetComponent<PackGrid>();
        iteminventory = new ItemInventory();//初始化ItemInventory
        iteminventory.name = "bag";//把人名初始化為"bag"
    }

    void Start()
    {
        // These writer settings apply to every later GridToJson call, because the writer object is
        // never replaced.
        jsonwriter.PrettyPrint = true;//用於JSON縮排格式中打開
        jsonwriter.IndentValue = 4;//設定 JSON INdent value 縮排寬度
    }

    //把Pack中接收來的禮物物件放進空格中
    public void PickToBagGift()
    {
        // Entry i of PickGiftList is treated as belonging to slot i, so the list must be in slot
        // order, and every slot it reaches needs a child at index 0.
        for (int i = 0; i < packgrid.PickGiftList.Count; i++)
        {
            var Image = grid[i].transform.GetChild(0).gameObject;
            // Only items that have no overlay yet are wrapped. A slot already holding a wrapped
            // child is skipped, so repeated calls do not stack copies.
            if (Image.transform.childCount == 0)
            {
                // If the item's sprite name already equals the pack entry, the plain item is what
                // should show, so no overlay is added.
                if (Image.GetComponent<Image>().sprite.name != packgrid.PickGiftList[i])
                {
                    // The base image is hidden so that only the wrapped prefab, created as its
                    // child, is visible.
                    Image.GetComponent<Image>().enabled = false;
                    GameObject prefab = Instantiate(Resources.Load<GameObject>("Prefab/PackGift/" + packgrid.PickGiftList[i]));
                    prefab.transform.SetParent(Image.transform);
                    prefab.transform.localPosition = new Vector3(0, 0, -30f);
                    prefab.transform.localScale = new Vector3(2f, 2f, 2f);//讓放進格子中的物件大小重設
                }
            }
        }
    }

    //存入背包Json中(禮物類)
    public void GridToJson()
    {
        // The array is sized from gridID, while ids come from gridIDID at the same index, so
        // gridIDID needs at least as many entries.
        iteminventory.BagInventory = new BagDataItem[gridID.Count];//把json中改變陣列大小成為gridID的大小
        for (int i = 0; i < gridID.Count; i++)//運行陣列中(依照gridID)
        {
            //gridID包含Item,表示為商店道具
            if (gridID[i].ToString().Contains("Item"))
            {
                itemToAdd = shopitemdatabase.FetchShopItemByID(gridIDID[i]);
                iteminventory.BagInventory[i] = new BagDataItem();//初始化BagInventory
                iteminventory.BagInventory[i].number = i;
                iteminventory.BagInventory[i].id = itemToAdd.ID;
                iteminventory.BagInventory[i].name = itemToAdd.Name;
                iteminventory.BagInventory[i].description = itemToAdd.Description;
                iteminventory.BagInventory[i].price = itemToAdd.Price;
                iteminventory.BagInventory[i].slug = itemToAdd.Slug;
                iteminventory.BagInventory[i].Gift = itemToAdd.Gift;
                iteminventory.BagInventory[i].other = itemToAdd.Other;
                // Sellprice is stored as text in the saved entry, while price is copied as is.
                iteminventory.BagInventory[i].sellprice = itemToAdd.Sellprice.ToString();
                iteminventory.BagInventory[i].typePractical = itemToAdd.TypePractical;
                iteminventory.BagInventory[i].typeFood = itemToAdd.TypeFood;
                iteminventory.BagInventory[i].typeCommemorate = itemToAdd.TypeCommemorate;
                iteminventory.BagInventory[i].typeNoble = itemToAdd.TypeNoble;
                iteminventory.BagInventory[i].typeStrange = itemToAdd.TypeStrange;
                iteminventory.BagInventory[i].GiftBox = itemToAdd.GiftBox;
                iteminventory.BagInventory[i].Ribbon = itemToAdd.Ribbon;
            }
            //如果沒包含就把資料讀到NPCGift json
            else
            {
                itemToNPCGiftAdd = npcgiftdatabase.FetchNPCGiftByID(gridIDID[i]);
                iteminventory.BagInventory[i] = new BagDataItem();//初始化BagInventory
                iteminventory.BagInventory[i].number = i;
                iteminventory.BagInventory[i].id = itemToNPCGiftAdd.ID;
                iteminventory.BagInventory[i].name = itemToNPCGiftAdd.Name;
                iteminventory.BagInventory[i].description = itemToNPCGiftAdd.Description;
                iteminventory.BagInventory[i].price = itemToNPCGiftAdd.Price;
                iteminventory.BagInventory[i].slug = itemToNPCGiftAdd.Slug;
                iteminventory.BagInventory[i].Gift = itemToNPCGiftAdd.Gift;
                iteminventory.BagInventory[i].other = itemToNPCGiftAdd.Other;
                iteminventory.BagInventory[i].sellprice = itemToNPCGiftAdd.Sellprice.ToString();
                iteminventory.BagInventory[i].typePractical = itemToNPCGiftAdd.TypePractical;
                iteminventory.BagInventory[i].typeFood = itemToNPCGiftAdd.TypeFood;
                iteminventory.BagInventory[i].typeCommemorate = itemToNPCGiftAdd.TypeCommemorate;
                iteminventory.BagInventory[i].typeNoble = itemToNPCGiftAdd.TypeNoble;
                iteminventory.BagInventory[i].typeStrange = itemToNPCGiftAdd.TypeStrange;
                iteminventory.BagInventory[i].GiftBox = itemToNPCGiftAdd.GiftBox;
                iteminventory.BagInventory[i].Ribbon = itemToNPCGiftAdd.Ribbon;
            }
        }
        print("禮物類已寫入");
        // The reset clears the previous save's text, and WriteAllText then replaces the whole
        // file.
        jsonwriter.Reset();
        JsonMapper.ToJson(iteminventory, jsonwriter);//把 JSON物件轉為文字
        File.WriteAllText(Application.persistentDataPath + "/bag.txt", jsonwriter.ToString());//將JSON文字寫入檔案
    }

    //加入新物品到背包或是同樣套用到背包已有物品上提高數量的動作
    public void AddBagItem(GameObject item, int itemId)
    {
        // Scans the slots in order and fills the first one that has no child. Occupied slots are
        // passed over, and if the last slot is occupied the loop ends with the full UI shown.
        for (int i = 0; i < grid.Count; i++)
        {
            //判斷背包裡是否有該物品,若有進 if 判斷,沒有會跳到 else if
            if (grid[i].transform.childCount > 0)
            {
                //如果已經是最後一個格子
                if (i >= grid.Count - 1)
                {
                    //把滿背包resourse重新設定
                    BagFullUI.SetActive(true);
                    // Reached only when the last slot already holds a child, so this check returns
                    // true here as well.
                    BagGiftJFull();
                }
                else
                {
                    //繼續循環檢查
                    continue;
                }
            }
            //如果(背包格子 == 0)為空的話
            else if (grid[i].transform.childCount == 0)
            {
                // The check runs before the new item is placed, so filling the last empty slot
                // does not raise the full UI until the next add.
                BagGiftJFull();
                //創造一個Transform(父物件)
                Transform gridImage = grid[i].gameObject.GetComponent<RectTransform>();
                //在此Transform中創建物件，物件在背包顯示，不是顯示在畫面上
                GameObject prefab = Instantiate(item);
                //設定父物件為Transform(背包格子)
                prefab.transform.SetParent(gridImage);
                //讓放進格子中的物件啥位置t重設
                prefab.transform.localPosition = new Vector3(0, 0, -30f);
                //把格子存到陣列中
                gridID.Add(item.GetComponent<Image>().sprite.name);
                // The lists grow by appending, so their order matches slot order only while slots
                // are filled front to back, which the first-empty-slot scan keeps true.
                gridIDID.Add(itemId);
                //把存在此格子的按鈕激活成可按狀態
                Button gridButton = grid[i].gameObject.GetComponent<Button>();
                gridButton.interactable = true;
                //加完停止动作
                break;
            }
        }
    }

    //檢查是否背包放滿
    public bool BagGiftJFull()
    {
        // The bag counts as full when its last slot has a child. The grid needs at least one slot,
        // since the index is Count - 1.
        if (grid[(grid.Count - 1)].transform.childCount > 0)
        {
            BagFullUI.SetActive(true);
            return true;
        }
        return false;
    }

    //整理背包做的事
    public void ArrangeBag()
    {
        print("進到禮物類整理");
        // Works in three passes: it collects the contents of occupied slots, destroys the old
        // children, then rebuilds the items packed into the leading slots.
        int gridCount = grid.Count;//背包格子數量
        // PickGiftList is rebuilt from the slots, so its index i lines up with ArrangeGrid index i
        // after this loop.
        packgrid.PickGiftList.Clear();
        //把對所有背包陣列判斷
        for (int i = 0; i < grid.Count; i++)
        {
            //如果這個格子還有子物件
            if (grid[i].transform.childCount > 0)
            {
                // gridIDID is read at the slot index, which matches the right item only while
                // occupied slots are the leading ones.
                ArrangeGridint.Add(gridIDID[i]);
                // An item with its own child is a wrapped gift. Its pack name joins the overlay's
                // sprite name with that overlay's first child's sprite name, so sprites "A" and
                // "B" give "AB".
                if (grid[i].transform.GetChild(0).transform.childCount > 0)
                {
                    var Image = grid[i].transform.GetChild(0).gameObject;
                    var names = Image.transform.GetChild(0).GetComponent<Image>().sprite.name + Image.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name;
                    packgrid.PickGiftList.Add(names);
                    // ArrangeGrid still takes the base item's sprite name, so the rebuild loads
                    // the plain item and then re-wraps it from PickGiftList.
                    ArrangeGrid.Add(Image.GetComponent<Image>().sprite.name);
                }
                else
                {
                    var Image = grid[i].transform.GetChild(0).gameObject;
                    packgrid.PickGiftList.Add(Image.GetComponent<Image>().sprite.name);
                    //把現在存在背包中的物件暫存到陣列中
                    ArrangeGrid.Add(Image.GetComponent<Image>().sprite.name.ToString());
                }
            }
            //讀完後把物品按鈕設定成關閉的狀態
            Button gridButton = grid[i].gameObject.GetComponent<Button>();
            // Every slot is disabled here, and the rebuild pass re-enables only the slots it
            // fills.
            gridButton.interactable = false;
        }

        gridID.Clear();
        gridIDID.Clear();
        //刪除背包上所有的物品
        for (int i = 0; i < gridCount; i++)
        {
            //如果這個格子還有子物件
            if (grid[i].transform.childCount > 0)
            {
                //把物件刪除
                Destroy(grid[i].transform.GetChild(0).gameObject);
            }
            else
            {
                continue;
            }
        }
        // Items are packed into slots 0 to n-1 in their old order, so items in slots 1 and 4 move
        // to slots 0 and 1.
        for (int i = 0; i < ArrangeGrid.Count; i++)
        {
            Transform gridImage = grid[i].gameObject.GetComponent<RectTransform>();
            GameObject prefab = Instantiate(Resources.Load("Prefab/BagGift/" + ArrangeGrid[i])) as GameObject;
            prefab.transform.SetParent(gridImage);
            prefab.transform.localPosition = new Vector3(0, 0, -30f);
            // This overrides the z offset set on the previous line, so the item ends up at the
            // slot's origin.
            prefab.transform.localPosition = Vector3.zero;
            gridID.Add(prefab.GetComponent<Image>().sprite.name);

            // This relies on PickGiftList[i] and ArrangeGrid[i] being filled in the same
            // occupied-slot branch. Only names containing "RibBox" get a wrapped overlay.
            if (packgrid.PickGiftList[i].Contains("RibBox"))
            {
                prefab.GetComponent<Image>().enabled = false;
                var Image = prefab.transform;
                GameObject prefabs = Instantiate(Resources.Load("Prefab/PackGift/" + packgrid.PickGiftList[i])) as GameObject;
                prefabs.transform.SetParent(Image);
                prefabs.transform.localPosition = new Vector3(0, 0, -30f);
                prefabs.transform.localScale = new Vector3(2f, 2f, 2f);//讓放進格子中的物件大小重設
                prefabs.transform.localPosition = Vector3.zero;
            }

            gridIDID.Add(ArrangeGridint[i]);
            Button gridButton = grid[i].gameObject.GetComponent<Button>();
            gridButton.interactable = true;

        }
        // Clearing the scratch lists lets the next arrange start empty instead of appending to old
        // entries.
        ArrangeGrid.Clear();
        ArrangeGridint.Clear();
    }
}
