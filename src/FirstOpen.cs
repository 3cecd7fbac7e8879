using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Decides on startup whether to build a fresh save and then copies the saved progress into
/// Singleton.
/// </summary>
public class FirstOpen : MonoBehaviour
{
    TextAsset bagsjsonres;
    TextAsset bagitemjsonres;
    TextAsset bagotherjsonres;
    TextAsset bagpackitem;
    TextAsset moneyjson;
    TextAsset otherjson;
    ItemInventory iteminventory;
    private JsonData OtherJson;
    private JsonWriter jsonwriter = new JsonWriter();

    // Use this for initialization
    void Start()
    {
        BagJsonIsHave();
    }

    /// <summary>
    /// 檢查背包的JSON是否存在(部存在的話代表是第一次開啟遊戲
    /// <para>刪除JSON可以讓遊戲重新讀取
    /// </summary>
    void BagJsonIsHave()
    {
        //如果json不存在就會建立initial的Json檔案
        string FilePathOtherDate = Application.persistentDataPath + @"/Other.txt";
        //刪除資料只刪掉Other.txt，所以沒有Other.txt就從頭開始
        if (File.Exists(FilePathOtherDate) == false)
        {
            Singleton.IsFirstOpen = true;
            // The new files must be written before Browe, which reads Other.txt back.
            BagJsonBasicJson();
            // Browe overwrites Singleton.IsFirstOpen with the value stored in the file.
            Browe();//進度回到第一天
        }
        else
        {
            Singleton.IsFirstOpen = false;
            Browe();
        }
    }

    /// <summary>
    ///建立初始JSON檔案
    /// </summary>
    void BagJsonBasicJson()
    {
        jsonwriter.PrettyPrint = true;
        jsonwriter.IndentValue = 4;
        iteminventory = new ItemInventory();
        iteminventory.name = "bag";
        iteminventory.NowMoney = 3000;

        iteminventory.BagInventory = new BagDataItem[0];
        iteminventory.PickGrid = new PickGrid[0];
        iteminventory.GameDay = 1;//'遊戲日數始終
        //'是否已經讀過信件
        iteminventory.IsLeterRead = true;
        //是否為第一次開啟遊戲
        iteminventory.IsFirstOpen = true;

        //第一次的地圖
        iteminventory.NowMap = 0;
        iteminventory.ToWorkNumber = 3;

        // The sizes 5, 16, 4 and 25 must match the loop bounds in Browe, which indexes these
        // arrays directly.
        iteminventory.RegisterRecord = new RegisterProgress[5];
        for (int i = 0; i < 5; i++)
        {
            iteminventory.RegisterRecord[i] = new RegisterProgress();
            iteminventory.RegisterRecord[i].StoryProgress = 0;
            iteminventory.RegisterRecord[i].DiaNumber = 0;
        }

        iteminventory.OpenNPCNumber = new OpenNPC[16];
        for (int i = 0; i < 16; i++)
        {
            iteminventory.OpenNPCNumber[i] = new OpenNPC();
            iteminventory.OpenNPCNumber[i].NPCBool = false;
        }

        iteminventory.OpenMapNumber = new OpenMap[4];
        for (int i = 0; i < 4; i++)
        {
            iteminventory.OpenMapNumber[i] = new OpenMap();
            iteminventory.OpenMapNumber[i].MapBool = false;
        }

        iteminventory.ToWorkTime = new ToWorkTime[3];
        for (int i = 0; i < 3; i++)
        {
            iteminventory.ToWorkTime[i] = new ToWorkTime();
            // -1 means no work topic is assigned. Singleton's arrays need room for at least 3
            // entries.
            iteminventory.ToWorkTime[i].ToWork_TopiceInt = -1;
            iteminventory.ToWorkTime[i].ToWork_TimeDateTime = System.DateTime.Now;
            Singleton.ToWorkTopicNumber[i] = -1;
            Singleton.ToWorkTime[i] = System.DateTime.Now;
        }

        iteminventory.PhotoState = new PhotoClass[25];
        for (int i = 0; i < 25; i++)
        {
            iteminventory.PhotoState[i] = new PhotoClass();
            iteminventory.PhotoState[i].PhotoBool = false;
        }

        // The same full inventory JSON goes into all six files, so each one starts with every
        // field.
        JsonMapper.ToJson(iteminventory, jsonwriter);
        File.WriteAllText(Application.persistentDataPath + "/bag.txt", jsonwriter.ToString());
        File.WriteAllText(Application.persistentDataPath + "/bagitem.txt", jsonwriter.ToString());
        File.WriteAllText(Application.persistentDataPath + "/bagother.txt", jsonwriter.ToString());
        File.WriteAllText(Application.persistentDataPath + "/pickgrid.txt", jsonwriter.ToString());
        File.WriteAllText(Application.persistentDataPath + "/Money.txt", jsonwriter.ToString());
        File.WriteAllText(Application.persistentDataPath + "/Other.txt", jsonwriter.ToString());
    }

    /// <summary>
    /// 讀取資訊
    /// </summary>
    void Browe()
    {
        WWW otherwww = GET("file://" + Application.persistentDataPath + "/Other.txt");
        // The LitJson casts below throw if a key is missing or holds a different type.
        OtherJson = JsonMapper.ToObject(otherwww.text);

        //把存檔的進度放回Singleton
        Singleton.IsFirstOpen = (bool)OtherJson["IsFirstOpen"];
        Singleton.Day = (int)OtherJson["GameDay"];
        Singleton.LeterRead = (bool)OtherJson["IsLeterRead"];
        Singleton.NowMapNumber = (int)OtherJson["NowMap"];
        for (int i = 0; i < 5; i++)
        {
            Singleton.RegisterStory[i] = (int)OtherJson["RegisterRecord"][i]["StoryProgress"];
            Singleton.RegisterSentence[i] = (int)OtherJson["RegisterRecord"][i]["DiaNumber"];
        }
        for (int i = 0; i < 16; i++)
        {
            Singleton.NPCBool[i] = (bool)OtherJson["OpenNPCNumber"][i]["NPCBool"];
        }
        for (int i = 0; i < 4; i++)
        {
            Singleton.MapBool[i] = (bool)OtherJson["OpenMapNumber"][i]["MapBool"];
        }
        for (int i = 0; i < 25; i++)
        {
            Singleton.PhotoState[i] = (bool)OtherJson["PhotoState"][i]["PhotoBool"];
        }
    }

    /// <summary>
    /// 讀取json轉objct
    /// </summary>
    WWW GET(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        // Blocks the main thread until the local file read finishes, so the text is ready on
        // return.
        while (!www.isDone) { }
        return www;
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }

    //檢查json是否有讀取成功(可能是位置錯誤或檔名錯誤
    void CheckJsonIsValid()
    {
        if ((bool)OtherJson["IsFirstOpen"])
        {
            print("沒有記錄成功會跑到這邊，會造成商店的物品讀取錯誤");
        }
    }

    /// <summary>
    /// 取得當前的場景名稱ToSceneName.SceneName( 因為Singleton失敗
    /// </summary>
    public void GoToNextScene()
    {
        // The Loading scene reads ToSceneName.SceneName to pick the real target.
        if (Singleton.IsFirstOpen)
        {
            ToSceneName.SceneName = "Story";
            SceneManager.LoadSceneAsync("Loading");
        }
        else
        {
            ToSceneName.SceneName = "GameMain";
            SceneManager.LoadSceneAsync("Loading");
        }
    }
}
