/*
 * Builds one ItemInventory snapshot of shop stock and game progress and writes it as indented JSON
 * to Other.txt under persistentDataPath, replacing the file each time. The shop data comes from
 * the ShopInventory component on the same GameObject. The rest comes from Singleton: the day,
 * register story progress, NPC and map unlock flags, the current map, photo states and the
 * letter-read flag.
 */
using LitJson;
using System.IO;
using UnityEngine;

public class SettingJson : MonoBehaviour
{

    //這個腳本要修改的變數要放進去
    private ItemInventory iteminventory;
    private ShopInventory shopinventory;

    //用來操作Json的物件
    private JsonWriter jsonwriter = new JsonWriter();

    private void Awake()
    {
        iteminventory = new ItemInventory();
        // This takes the ShopInventory on this GameObject, and WritteOtherToJson throws if there
        // is none.
        shopinventory = GetComponent<ShopInventory>();

    }
    void Start()
    {

        //Json設定
        jsonwriter.PrettyPrint = true;
        jsonwriter.IndentValue = 4;
    }


    public void WritteOtherToJson()
    {

        //把這個腳本的資料Json化
        iteminventory.NowShopItemID = new ItemInventoryShopItemID[3];
        for (int i = 0; i < 3; i++)
        {
            iteminventory.NowShopItemID[i] = new ItemInventoryShopItemID();
            // ListShopItem and ListShopItemIsExist each need at least three entries.
            iteminventory.NowShopItemID[i].ShopItemID = shopinventory.ListShopItem[i];
            iteminventory.NowShopItemID[i].IsExist = shopinventory.ListShopItemIsExist[i];
        }

        iteminventory.GameDay = Singleton.Day;

        iteminventory.RegisterRecord = new RegisterProgress[5];
        for (int i = 0; i < 5; i++)
        {
            iteminventory.RegisterRecord[i] = new RegisterProgress();
            iteminventory.RegisterRecord[i].StoryProgress = Singleton.RegisterStory[i];
            iteminventory.RegisterRecord[i].DiaNumber = Singleton.RegisterSentence[i];
        }

        // The array has 20 slots but only 0 to 15 are filled, so slots 16 to 19 stay null and are
        // written as null in the JSON.
        iteminventory.OpenNPCNumber = new OpenNPC[20];
        for (int i = 0; i < 16; i++)
        {
            iteminventory.OpenNPCNumber[i] = new OpenNPC();
            iteminventory.OpenNPCNumber[i].NPCBool = Singleton.NPCBool[i];
        }

        //開啟地圖數(bool)
        iteminventory.OpenMapNumber = new OpenMap[4];
        for (int i = 0; i < 4; i++)
        {
            iteminventory.OpenMapNumber[i] = new OpenMap();
            iteminventory.OpenMapNumber[i].MapBool = Singleton.MapBool[i];
        }

        //大地圖的地圖數字
        iteminventory.NowMap = Singleton.NowMapNumber;

        //所有照片出現狀態
        iteminventory.PhotoState = new PhotoClass[25];
        for (int i = 0; i < 25; i++)
        {
            iteminventory.PhotoState[i] = new PhotoClass();
            iteminventory.PhotoState[i].PhotoBool = Singleton.PhotoState[i];
        }


        //禁用按鍵
        iteminventory.IsLeterRead = Singleton.LeterRead;
        //新增Json格式
        jsonwriter.Reset();
        // The shared writer is emptied by the Reset just above before each save, so the file holds
        // only this snapshot.
        JsonMapper.ToJson(iteminventory, jsonwriter);

        //寫入到JSON檔
        File.WriteAllText(Application.persistentDataPath + "/Other.txt", jsonwriter.ToString());
        print("商品ID、遊戲天數、名冊進度已寫入");

    }
}
