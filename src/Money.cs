/*
 * Saves the player's money, parsed from a UI Text, as indented JSON in Money.txt under
 * persistentDataPath, together with three work topic numbers and times copied from Singleton.
 * Awake creates the shared ItemInventory record and Start sets up the shared JsonWriter. Both save
 * methods reuse these two objects, read the money from the Text again and overwrite the same file.
 * The second save method first runs TakeTopicTime on this GameObject's ToWorkTopic component.
 */
using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text NowMoney_Text;

    public int NowMiney_int;

    public int ChangeMoney;

    //這個腳本要修改的變數要放進去
    private ItemInventory iteminventory;

    //用來操作Json的物件
    private JsonWriter jsonwriter = new JsonWriter();
    private void Awake()
    {
        iteminventory = new ItemInventory();
    }

    /// <summary>
    /// The writer's indent settings are only applied here, so a save made before Start writes
    /// unindented JSON.
    /// </summary>
    void Start()
    {
        NowMoney();

        //名子抓物件名稱
        iteminventory.name = "Money";

        //Json設定
        jsonwriter.PrettyPrint = true;
        jsonwriter.IndentValue = 4;
    }

    void Update()
    {
        
    }

    public void NowMoney()
    {
        // int.Parse throws if the Text holds anything but a plain integer, such as "abc" or
        // "1,000"; "250" gives 250.
        NowMiney_int = int.Parse(NowMoney_Text.text);
    }

    public void ChangeMoneyToUI()
    {
        // This shows ChangeMoney, not NowMiney_int, so ChangeMoney must be set before the call.
        NowMoney_Text.text = ChangeMoney.ToString();
    }


    public void WritteToJson()
    {
        NowMoney();

        //把這個腳本的資料Json化
        iteminventory.NowMoney = NowMiney_int;

        // The array is rebuilt on every save, so Singleton.ToWorkTopicNumber and
        // Singleton.ToWorkTime each need at least three entries or the indexing throws.
        iteminventory.ToWorkTime = new ToWorkTime[3];
        for (int i = 0; i < 3; i++)
        {
            iteminventory.ToWorkTime[i] = new ToWorkTime();
            iteminventory.ToWorkTime[i].ToWork_TopiceInt = Singleton.ToWorkTopicNumber[i]; 
            iteminventory.ToWorkTime[i].ToWork_TimeDateTime = Singleton.ToWorkTime[i]; 
        }
        


        //新增Json格式
        jsonwriter.Reset();
        // The writer is reused across saves, and the Reset just above empties its buffer; without
        // it a second save would append a second JSON object after the first.
        JsonMapper.ToJson(iteminventory, jsonwriter);

        //寫入到JSON檔
        File.WriteAllText(Application.persistentDataPath + "/Money.txt", jsonwriter.ToString());
        print("金錢、打工次數、時間已寫入");

    }

    public void ToWorkWritteToJson()
    {
        NowMoney();
        // This runs before the Singleton arrays are copied below, so any change TakeTopicTime
        // makes to them is saved. The call throws if this GameObject has no ToWorkTopic component.
        gameObject.GetComponent<ToWorkTopic>().TakeTopicTime();

        //把這個腳本的資料Json化
        iteminventory.NowMoney = NowMiney_int;

        iteminventory.ToWorkTime = new ToWorkTime[3];
        for (int i = 0; i < 3; i++)
        {
            iteminventory.ToWorkTime[i] = new ToWorkTime();
            iteminventory.ToWorkTime[i].ToWork_TopiceInt = Singleton.ToWorkTopicNumber[i];
            iteminventory.ToWorkTime[i].ToWork_TimeDateTime = Singleton.ToWorkTime[i];
        }



        //新增Json格式
        jsonwriter.Reset();
        JsonMapper.ToJson(iteminventory, jsonwriter);

        //寫入到JSON檔
        File.WriteAllText(Application.persistentDataPath + "/Money.txt", jsonwriter.ToString());
        print("(打工專用)金錢、打工次數、時間已寫入");
    }
}
