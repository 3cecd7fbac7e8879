using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 讀取存檔(RecordToJson的相反)，進入主畫面時把金額、三個背包、包裝和商店道具放回來
/// </summary>
public class JsonToRecord : MonoBehaviour
{
    public GameObject UI;

    void Start()
    {
        // Each save file must exist under persistentDataPath. File.ReadAllText throws otherwise,
        // and the rest of Start does not run.
        JsonData moneyjson = Browe("Money.txt");
        GetComponent<Money>().NowMoney_Text.text = moneyjson["NowMoney"].ToString();

        //打工的任務時間和題目
        for (int i = 0; i < 3; i++)
        {
            // ToString gives the raw stored string, which is parsed with the current culture. The
            // save must hold at least three entries, or the index fails.
            Singleton.ToWorkTime[i] = System.Convert.ToDateTime(moneyjson["ToWorkTime"][i]["ToWork_TimeDateTime"].ToString());
            Singleton.ToWorkTopicNumber[i] = (int)moneyjson["ToWorkTime"][i]["ToWork_TopiceInt"];
        }

        //禮物類背包
        JsonData bag = Browe("bag.txt")["BagInventory"];
        // A missing list gives null and the loop is skipped, but the file itself must still exist.
        for (int i = 0; bag != null && i < bag.Count; i++)
        {
            UI.GetComponent<InventoryGiftGrid>().AddBagItem(Resources.Load<GameObject>("Prefab/BagGift/" + bag[i]["slug"]), (int)bag[i]["id"]);
        }

        //道具類背包
        JsonData bagitem = Browe("bagitem.txt")["BagInventory"];
        for (int i = 0; bagitem != null && i < bagitem.Count; i++)
        {
            UI.GetComponent<InventoryItemGrid>().AddBagItemGift(Resources.Load<GameObject>("Prefab/BagItem/" + bagitem[i]["slug"]), (int)bagitem[i]["id"]);
        }

        //其他類背包
        JsonData bagother = Browe("bagother.txt")["OtherBagInventory"];
        for (int i = 0; bagother != null && i < bagother.Count; i++)
        {
            UI.GetComponent<InventoryOtherGrid>().AddBagOtherGift(Resources.Load<GameObject>("Prefab/BagItem/" + bagother[i]["slug"]), (int)bagother[i]["id"]);
        }

        //包裝後的禮物
        JsonData pickgrid = Browe("pickgrid.txt")["PickGrid"];
        for (int i = 0; pickgrid != null && i < pickgrid.Count; i++)
        {
            UI.GetComponent<PackGrid>().PickGiftList.Add(pickgrid[i]["PickGridString"].ToString());
        }

        //遊戲尋找物NPC給的禮物(禮物類)或門票碎片(道具類)，只給一次
        if (Singleton.NPCGift != null)
        {
            if (Singleton.NPCGift.Contains("Gift"))
            {
                // The count taken before adding shows whether AddBagItem found a slot for the
                // gift.
                int count = UI.GetComponent<InventoryGiftGrid>().gridID.Count;
                UI.GetComponent<InventoryGiftGrid>().AddBagItem(Resources.Load<GameObject>("Prefab/BagGift/" + Singleton.NPCGift), GetComponent<NPCGiftDataBase>().FetchNPCGiftBySprite(Singleton.NPCGift).ID);
                if (UI.GetComponent<InventoryGiftGrid>().gridID.Count > count)//有格子放進去才加入包裝清單
                    UI.GetComponent<PackGrid>().PickGiftList.Add(Singleton.NPCGift);
            }
            else
            {
                // The name past its first five characters must be an integer id, or int.Parse
                // throws.
                UI.GetComponent<InventoryItemGrid>().AddBagItemGift(Resources.Load<GameObject>("Prefab/BagItem/" + Singleton.NPCGift), int.Parse(Singleton.NPCGift.Substring(5)));
            }
            Singleton.NPCGift = null;
        }
        UI.GetComponent<InventoryGiftGrid>().PickToBagGift();

        //遊戲尋找物NPC給的錢
        Text money = GetComponent<Money>().NowMoney_Text;
        // The shown money must be an integer. The NPC money is added on top of the saved amount
        // and then reset to 0, so it is counted once.
        money.text = (int.Parse(money.text) + Singleton.NPCGiveMoney).ToString();
        Singleton.NPCGiveMoney = 0;

        //商店的道具
        JsonData shopitem = Browe("Other.txt")["NowShopItemID"];
        if (shopitem != null)
        {
            ShopInventory shopinventory = GetComponent<ShopInventory>();
            // Both lists are rebuilt together, so a shop item ID and its IsExist flag share an
            // index.
            shopinventory.ListShopItem.Clear();
            shopinventory.ListShopItemIsExist.Clear();
            for (int i = 0; i < shopitem.Count; i++)
            {
                shopinventory.ListShopItem.Add((int)shopitem[i]["ShopItemID"]);
                shopinventory.ListShopItemIsExist.Add((bool)shopitem[i]["IsExist"]);
            }
            shopinventory.JsonToShopItem();
        }
    }

    //讀取存檔的json
    JsonData Browe(string FileName)
    {
        return JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "/" + FileName));
    }
}
