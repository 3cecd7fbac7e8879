/*
 * Manages the "other" bag like the other two bags, with one difference: names come from the added
 * GameObject's name rather than its sprite. OtherGrid holds the slots, and OthergridID and
 * OthergrididID are parallel lists in slot order. AddBagOtherGift fills the first empty slot, and
 * ArrangeOtherBag repacks items to the leading slots. OtherGridToJson writes a six-field
 * OtherBagInventory to bagother.txt. Start creates the inventory object and resolves the database,
 * so it must run before saving.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;
using UnityEngine.UI;

public class InventoryOtherGrid : MonoBehaviour
{
    public GameObject Canvas;//要抓那邊的資料庫所以把它掛進來
    private ItemInventory iteminventory;//用這個存入背包Json中
    private NPCGiftJson itemToAdd;//宣告為官方物品欄資料庫定義是那些物品
    private NPCGiftDataBase npcgiftdatabase;//宣告為官方物品欄資料庫
    public List<GameObject> OtherGrid = new List<GameObject>();//背包格子的陣列
    public List<string> OthergridID = new List<string>();//背包格子的陣列
    public List<int> OthergrididID = new List<int>();//其他類資料陣列
    private JsonWriter jsonwriter = new JsonWriter();//使用jsonwriter寫json出來(需宣告在程式才能活寫入)
    /// <summary>
    /// Private scratch lists that ArrangeOtherBag fills and clears in one call.
    /// </summary>
    private List<string> ArrangeOtherGrid = new List<string>();//整理背包使用
    private List<int> ArrangeOtherGridint = new List<int>();//整理背包使用
    public GameObject BagFullUI;//當背包滿的時候執行的UI事件

    // Use this for initialization
    void Start()
    {
        iteminventory = new ItemInventory();//初始化ItemInventory
        iteminventory.name = "bag";//把人名初始化為"bag"
        jsonwriter.PrettyPrint = true;//用於JSON縮排格式中打開
        jsonwriter.IndentValue = 4;//設定 JSON INdent value 縮排寬度
        npcgiftdatabase = Canvas.GetComponent<NPCGiftDataBase>();//其他是讀取官方的Item json
    }

    // Update is called once per frame
    void Update()
    {
    }

    //存入背包Json中(物品類)
    public void OtherGridToJson()
    {
        // This sets OtherBagInventory only, and fills it from OthergridID's count and
        // OthergrididID's ids at the same index.
        iteminventory.OtherBagInventory = new OtherBagItem[OthergridID.Count];//把json中改變陣列大小成為gridID的大小
        for (int i = 0; i < OthergridID.Count; i++)//運行陣列中(依照gridID)
        {
            // Ids are looked up through FetchNPCTPGiftByID, the same lookup the item bag uses.
            itemToAdd = npcgiftdatabase.FetchNPCTPGiftByID(OthergrididID[i]);
            iteminventory.OtherBagInventory[i] = new OtherBagItem();
            iteminventory.OtherBagInventory[i].number = i;
            iteminventory.OtherBagInventory[i].id = itemToAdd.ID;
            iteminventory.OtherBagInventory[i].name = itemToAdd.Name;
            iteminventory.OtherBagInventory[i].description = itemToAdd.Description;
            iteminventory.OtherBagInventory[i].slug = itemToAdd.Slug;
            iteminventory.OtherBagInventory[i].sellprice = itemToAdd.Sellprice.ToString();
        }
        jsonwriter.Reset();
        JsonMapper.ToJson(iteminventory, jsonwriter);//把 JSON物件轉為文字
        File.WriteAllText(Application.persistentDataPath + "/bagother.txt", jsonwriter.ToString());//將JSON文字寫入檔案
        print("其他類已寫入");
    }

    //整理背包做的事
    public void ArrangeOtherBag()
    {
        print("進到其他類整理");
        // Unlike the item bag, the loops here cover every slot, while the lists are read by slot
        // index.
        int gridCount = OtherGrid.Count;//背包格子數量
        //把對所有背包陣列判斷
        for (int i = 0; i < gridCount; i++)
        {
            //如果這個格子還有子物件
            if (OtherGrid[i].transform.childCount > 0)
            {
                // Indexing the lists by slot index matches the right item only while occupied
                // slots are the leading ones.
                ArrangeOtherGrid.Add(OthergridID[i]);
                ArrangeOtherGridint.Add(OthergrididID[i]);
            }
            //讀完後把物品按鈕設定成關閉的狀態
            Button gridButton = OtherGrid[i].gameObject.GetComponent<Button>();
            // All slots are disabled here, and the rebuild re-enables only the ones it fills.
            gridButton.interactable = false;
        }
        OthergridID.Clear();
        OthergrididID.Clear();
        //刪除背包上所有的物品
        for (int i = 0; i < gridCount; i++)
        {
            //如果這個格子還有子物件
            if (OtherGrid[i].transform.childCount > 0)
            {
                //把物件刪除
                Destroy(OtherGrid[i].transform.GetChild(0).gameObject);
            }
            else
            {
                continue;
            }
        }
        for (int i = 0; i < ArrangeOtherGrid.Count; i++)
        {
            Transform gridImage = OtherGrid[i].gameObject.GetComponent<RectTransform>();
            // Items are reloaded from the same Prefab/BagItem folder as the item bag, using the
            // stored object name.
            GameObject prefab = Instantiate(Resources.Load("Prefab/BagItem/" + ArrangeOtherGrid[i])) as GameObject;
            prefab.transform.SetParent(gridImage);
            prefab.transform.localPosition = new Vector3(0, 0, -30f);
            prefab.transform.localPosition = Vector3.zero;
            // The stored name is kept as is, rather than read back from the new prefab's sprite as
            // the other bags do.
            OthergridID.Add(ArrangeOtherGrid[i]);
            OthergrididID.Add(ArrangeOtherGridint[i]);
            Button gridButton = OtherGrid[i].gameObject.GetComponent<Button>();
            gridButton.interactable = true;
        }
        ArrangeOtherGrid.Clear();
        ArrangeOtherGridint.Clear();
    }

    //加入新物品到背包或是同樣套用到背包已有物品上提高數量的動作
    public void AddBagOtherGift(GameObject other, int otherId)
    {
        // Finds the first slot with no child, skips occupied slots, and shows the full UI when the
        // last slot is occupied.
        for (int i = 0; i < OtherGrid.Count; i++)
        {
            //判斷背包裡是否有該物品,若有進 if 判斷,沒有會跳到 else if
            if (OtherGrid[i].transform.childCount > 0)
            {
                //如果已經是最後一個格子
                if (i >= OtherGrid.Count - 1)
                {
                    //把滿背包resourse重新設定
                    BagFullUI.SetActive(true);
                }
                else
                {
                    //繼續循環檢查
                    continue;
                }
            }
            //如果(背包格子 == 0)為空的話
            else if (OtherGrid[i].transform.childCount == 0)
            {
                // The check runs before placement, so it reports full only if the last slot
                // already held something.
                BagOtherFull();
                //創造一個Transform(父物件)
                Transform gridImage = OtherGrid[i].transform;
                //在此Transform中創建物件，物件在背包顯示，不是顯示在畫面上
                GameObject prefab = Instantiate(other);
                //設定父物件為Transform(背包格子))
                prefab.transform.SetParent(gridImage);
                //讓放進格子中的物件啥位置t重設
                prefab.transform.localPosition = new Vector3(0, 0, -30f);
                //把格子存到陣列中
                OthergridID.Add(other.name);
                //把format格子的ID存到陣列中
                OthergrididID.Add(otherId);
                //把存在此格子的按鈕激活成可按狀態
                Button gridButton = OtherGrid[i].gameObject.GetComponent<Button>();
                gridButton.interactable = true;
                //加完停止动作
                break;
            }
        }
    }

    //檢查是否背包放滿
    public bool BagOtherFull()
    {
        // The last slot having a child means full. The list needs at least one slot.
        if (OtherGrid[(OtherGrid.Count - 1)].transform.childCount > 0)
        {
            BagFullUI.SetActive(true);
            return true;
        }
        return false;
    }
}
