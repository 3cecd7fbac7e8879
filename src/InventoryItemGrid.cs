/*
 * Manages the item bag in the same way as the gift bag. ItemGrid holds the slots, and Itemgridid
 * (sprite names) and ItemgrididID (ids) are parallel lists in slot order. AddBagItemGift fills the
 * first empty slot, and ArrangeItemBag repacks items to the leading slots. GridItemToJson writes
 * bagitem.txt, looking up every id through FetchNPCTPGiftByID. Start creates the inventory object
 * and resolves the database, so saving must wait until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;
using UnityEngine.UI;

public class InventoryItemGrid : MonoBehaviour
{
    //Json 背包陣列轉換
    private ItemInventory iteminventory;//用這個存入背包Json中
    public List<GameObject> ItemGrid = new List<GameObject>();//背包格子的陣列
    public List<string> Itemgridid = new List<string>();//背包格子的陣列
    /// <summary>
    /// Entry i is the id passed to AddBagItemGift for the item whose sprite name is Itemgridid[i].
    /// </summary>
    public List<int> ItemgrididID = new List<int>();//其他類資料陣列
	/// <summary>
	/// Scratch lists that ArrangeItemBag fills and clears within one call.
	/// </summary>
	public List<string> ArrangeItemGrid = new List<string>();//整理背包使用
	public List<int> ArrangeItemGridint = new List<int>();//整理背包使用
    public GameObject Canvas;//要抓那邊的資料庫所以把它掛進來
    private JsonWriter jsonwriter = new JsonWriter();//使用jsonwriter寫json出來(需宣告在程式才能活寫入)
    public GameObject BagFullUI;//當背包滿的時候執行的UI事件
    private NPCGiftJson itemToAdd;//宣告為官方物品欄資料庫定義是那些物品
    private NPCGiftDataBase npcgiftdatabase;//宣告為官方物品欄資料庫

    // Use this for initialization
    void Start()
    {
        iteminventory = new ItemInventory();//初始化ItemInventory
        iteminventory.name = "bag";//把人名初始化為"bag"
        npcgiftdatabase = Canvas.GetComponent<NPCGiftDataBase>();//其他是讀取官方的Item json
        jsonwriter.PrettyPrint = true;//用於JSON縮排格式中打開
        jsonwriter.IndentValue = 4;//設定 JSON INdent value 縮排寬度
    }

    //加入新物品到背包或是同樣套用到背包已有物品上提高數量的動作
    public void AddBagItemGift(GameObject item, int itemId)
    {
        // Same first-empty-slot scan as the gift bag. Occupied slots are skipped, and the full UI
        // is set directly when the last slot is occupied.
        for (int i = 0; i < ItemGrid.Count; i++)
        {
            //判斷背包裡是否有該物品,若有進 if 判斷,沒有會跳到 else if
            if (ItemGrid[i].transform.childCount > 0)
            {
                //如果已經是最後一個格子
                if (i >= ItemGrid.Count - 1)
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
            else if (ItemGrid[i].transform.childCount == 0)
            {
                // The check runs before placement, so it reports full only if the last slot was
                // already occupied.
                BagItemFull();
                //創造一個Transform(父物件)
                Transform gridImage = ItemGrid[i].gameObject.GetComponent<RectTransform>();
                //在此Transform中創建物件，物件在背包顯示，不是顯示在畫面上
                GameObject prefab = Instantiate(item);
                //設定父物件為Transform(背包格子))
                prefab.transform.SetParent(gridImage);
                //讓放進格子中的物件啥位置t重設
                prefab.transform.localPosition = new Vector3(0, 0, -30f);
                //把格子存到陣列中
                Itemgridid.Add(item.GetComponent<Image>().sprite.name);
                //把format格子的ID存到陣列中
                ItemgrididID.Add(itemId);
                //把存在此格子的按鈕激活成可按狀態
                Button gridButton = ItemGrid[i].gameObject.GetComponent<Button>();
                gridButton.interactable = true;
                //加完停止动作
                break;
            }
        }
    }

	//整理背包做的事
	public void ArrangeItemBag(){
		// The count of recorded items, not of slots, sets the range for all three loops. This
		// visits exactly the occupied slots only while items sit in the leading slots.
		int gridCount = Itemgridid.Count;//背包物品數量
		//把對所有背包陣列判斷
		for (int i = 0; i < gridCount; i++) {
			//如果這個格子還有子物件
			if (ItemGrid [i].transform.childCount > 0) {
				//把物品的ID給暫存到陣列中
				ArrangeItemGrid.Add(Itemgridid[i]);
				// Both lists are read at the same index, so their alignment comes through into the
				// rebuilt lists.
				ArrangeItemGridint.Add(ItemgrididID[i]);
			}
			Button gridButton = ItemGrid [i].gameObject.GetComponent<Button> ();
			// All visited slots are disabled here, and the rebuild re-enables only the ones it
			// fills.
			gridButton.interactable = false;
		}
		//把格子陣列清空
		Itemgridid.Clear ();
		ItemgrididID.Clear ();
		//刪除背包上所有的物品
		for (int i = 0; i < gridCount; i++) {
			//如果這個格子還有子物件
			if (ItemGrid [i].transform.childCount > 0) {
				//把物件刪除
				Destroy(ItemGrid[i].transform.GetChild(0).gameObject);
			}
			else {
				continue;
			}
		}
		//整理
		for (int i = 0; i < ArrangeItemGrid.Count; i++) {
			Transform gridImage = ItemGrid[i].gameObject.GetComponent<RectTransform>();
			// Each stored name is reloaded as a fresh prefab, so the rebuilt item is a new
			// instance rather than the moved old one.
			GameObject prefab = Instantiate(Resources.Load("Prefab/BagItem/" + ArrangeItemGrid[i])) as GameObject;
			prefab.transform.SetParent(gridImage);
			prefab.transform.localPosition = new Vector3 (0, 0, -30f);
			// This replaces the -30 z offset from the line above, leaving the item at the slot's
			// origin.
			prefab.transform.localPosition = Vector3.zero;
			Itemgridid.Add(prefab.GetComponent<Image>().sprite.name);
			ItemgrididID.Add(ArrangeItemGridint[i]);

			Button gridButton = ItemGrid [i].gameObject.GetComponent<Button> ();
			gridButton.interactable = true;
		}
		//給背包重新設定
		ArrangeItemGrid.Clear ();
		// Clearing the scratch lists keeps the next arrange from repeating these entries.
		ArrangeItemGridint.Clear ();
	}

    //檢查是否背包放滿
    public bool BagItemFull()
    {
        // The last slot having a child means full. The list needs at least one slot.
        if (ItemGrid[(ItemGrid.Count - 1)].transform.childCount > 0)
        {
            BagFullUI.SetActive(true);
            return true;
        }
        return false;
    }

    //存入背包Json中(道具類)
    public void GridItemToJson()
    {
        // Sized from the name list, with ids taken from ItemgrididID at the same index.
        iteminventory.BagInventory = new BagDataItem[Itemgridid.Count];//把json中改變陣列大小成為gridID的大小
        for (int i = 0; i < Itemgridid.Count; i++)//運行陣列中(依照gridID)
        {

                // Every entry comes from the NPC database whatever its name, unlike the gift bag's
                // name-based choice of database.
                itemToAdd = npcgiftdatabase.FetchNPCTPGiftByID(ItemgrididID[i]);
                iteminventory.BagInventory[i] = new BagDataItem();//初始化BagInventory
                iteminventory.BagInventory[i].number = i;
                iteminventory.BagInventory[i].id = itemToAdd.ID;
                iteminventory.BagInventory[i].name = itemToAdd.Name;
                iteminventory.BagInventory[i].description = itemToAdd.Description;
                iteminventory.BagInventory[i].price = itemToAdd.Price;
                iteminventory.BagInventory[i].slug = itemToAdd.Slug;
                iteminventory.BagInventory[i].Gift = itemToAdd.Gift;
                iteminventory.BagInventory[i].other = itemToAdd.Other;
                iteminventory.BagInventory[i].sellprice = itemToAdd.Sellprice.ToString();
                iteminventory.BagInventory[i].typePractical = itemToAdd.TypePractical;
                iteminventory.BagInventory[i].typeFood = itemToAdd.TypeFood;
                iteminventory.BagInventory[i].typeCommemorate = itemToAdd.TypeCommemorate;
                iteminventory.BagInventory[i].typeNoble = itemToAdd.TypeNoble;
                iteminventory.BagInventory[i].typeStrange = itemToAdd.TypeStrange;
                iteminventory.BagInventory[i].GiftBox = itemToAdd.GiftBox;
                iteminventory.BagInventory[i].Ribbon = itemToAdd.Ribbon;
        }
        print("道具類已寫入");
        // The reused writer is cleared first, and the file is overwritten whole.
        jsonwriter.Reset();
        JsonMapper.ToJson(iteminventory, jsonwriter);//把 JSON物件轉為文字
        File.WriteAllText(Application.persistentDataPath + "/bagitem.txt", jsonwriter.ToString());//將JSON文字寫入檔案
    }
}
