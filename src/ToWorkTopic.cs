/*
 * Runs the timed wrapping task and holds its data. Awake loads the task list and the save file,
 * and Start shows the saved money and copies three saved work slots into Singleton and
 * TaskWorkTime. TimeStartRun starts a one-second tick, GameMinute, that counts down from 60 with
 * sound and triggers the fail screen at zero. The other public methods spawn or clear the task
 * prefab, reset or pause the timer, and add money. All timer methods share the time and isOnlyTen
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
public class ToWorkTopic : MonoBehaviour
{
    public Transform TopicInsLocal;
    public Text GameTime;
    /// <summary>
    /// Starting countdown in seconds; Awake copies it into time, and both give-up methods restore
    /// time from it.
    /// </summary>
    private int timeMin = 60; //使用者可以玩的時間
    private int time;
    private GameObject Topic;
    private GameObject TopicGameobject;
    public int TaskNumber;
    public int TopicMoney;

    /// <summary>
    /// Task list read from StreamingAssets in Awake; WorkTime indexes it by number and reads
    /// "Reword" and "id" from each entry.
    /// </summary>
    public JsonData TopicData;
    private JsonData MoneyJson;
    public GameObject MoneyText, Moneys;
    public GameObject PackUI; //被包裝的任務主體在這個場景
    public GameObject TaskUI;
    public GameObject FailUI;
    //敲完就會開始啟動的鈴聲 有個功能是是否播放過 免得一直回圈撥放
    private AudioSource CanvasAudioSource; //他本身的音效位置
    private bool isOnlyTen; //倒數音樂撥放 確保他磅10秒
    public AudioClip TenAudio; //再接近十秒時 轉換到較細微聲的倒數流程
    public AudioClip TimeDi; //在還沒到十秒 的倒數流程
    public AudioClip SuccessAudio;
    public AudioClip FailAudio;
    public AudioClip SubmitBtn;

    /// <summary>
    /// Needs at least three entries, since JsonToWorkTime and TakeTopicTime index 0 to 2.
    /// </summary>
    public WorkTime[] TaskWorkTime;


    void Awake()
    {
        time = timeMin;
        print("UNITY_ANDROID");
        Browe(1);
        Browe(2);

    }

    void Start()
    {
        // MoneyJson was filled in Awake, so the save file must hold a NowMoney value before this
        // Start runs.
        MoneyText.GetComponent<Text>().text = MoneyJson["NowMoney"].ToString();
        JsonToWorkTime();
        CanvasAudioSource = GetComponent<AudioSource>();
    }
    public void TimeStartRun() //計時器啟動按鈕
    {
        // Each call adds another repeating tick, so starting twice without a cancel makes the
        // clock run down twice per second.
        InvokeRepeating("GameMinute", 1, 1);

    }
    void GameMinute() //開始計時的功能
    {

        time--;
        // Seconds are not zero-padded here; e.g. 125 shows as "2:5", and the branch below pads
        // only values under 10.
        GameTime.text = (time / 60) + ":" + (time % 60);
        if (!isOnlyTen)
        {
            CanvasAudioSource.PlayOneShot(TimeDi);
        }
        else
        {
            CanvasAudioSource.PlayOneShot(TenAudio);
        }

        // When time is 10 the branch below sets isOnlyTen, so from 9 down each tick plays TenAudio
        // instead of TimeDi.
        if (time <= 0) //倒數結束
        {
            CancelInvoke("GameMinute"); //取消重複執行
            FailUI.SetActive(true);
            PackUI.SetActive(false);
            isOnlyTen = false;
            CanvasAudioSource.Stop();
            CanvasAudioSource.PlayOneShot(FailAudio);
            print("時間到");

        }
        else if (time < 10) //時間不到十秒
        {
            GameTime.color = Color.red;
            GameTime.text = (time / 60) + ":0" + (time % 60);

        }
        else if (time < 11) //若倒數時間到十秒時 要接續下部播放時間不到十秒的程序
        {
            isOnlyTen = true;
        }
    }
    //放棄任務
    public void GiveUP() //放棄任務按鈕
    {
        CancelInvoke("GameMinute");
        isOnlyTen = false;

        time = timeMin;
        // Produces "1:00" for 60 seconds, because 60 % 60 is 0 and "0" is appended.
        GameTime.text = time / 60 + ":" + time % 60 + "0";
        GameTime.color = Color.white;
    }
    public void GiveUpBtn()
    {
        CancelInvoke("GameMinute");
        FailUI.SetActive(true);
        isOnlyTen = false;
        CanvasAudioSource.Stop();
        CanvasAudioSource.PlayOneShot(FailAudio);
        time = timeMin;
        GameTime.text = time / 60 + ":" + time % 60 + "0";
        GameTime.color = Color.white;
        CancelInvoke("GameMinute");
    }


    public void InsTopic() //生成任務
    {
        // The old task is looked up as the first child; if the holder is empty, Topic keeps the
        // object found on an earlier call, and the null check also catches one already destroyed.
        if (TopicInsLocal.transform.childCount != 0) //確定是空的嗎
        {
            Topic = TopicInsLocal.transform.GetChild(0).gameObject;
        }
        if (Topic != null)
        {
            Destroy(Topic);
        }

        // The prefab path ends in TaskNumber; e.g. 5 loads "Prefab/ToWork/Topic5". The new task is
        // placed 30 units toward the camera.
        TopicGameobject = Resources.Load("Prefab/ToWork/Topic" + TaskNumber) as GameObject;
        GameObject Task = Instantiate(TopicGameobject);
        Task.transform.SetParent(TopicInsLocal);
        Task.transform.localPosition = new Vector3(0, 0, -30);
    }
    /// <summary>
    /// Resets the timer through GiveUP, removes the task, and returns from the packing screen to
    /// the task list.
    /// </summary>
    public void LeaveSettlement() //離開結算UI回到任務 取消任務畫面 還有計時器停滯
    {
        GiveUP();
        if (TopicInsLocal.transform.childCount != 0) //確定是空的嗎
        {
            Topic = TopicInsLocal.transform.GetChild(0).gameObject;
        }
        if (Topic != null)
        {
            Destroy(Topic);
        }
        PackUI.SetActive(false);
        TaskUI.SetActive(true);
        Moneys.SetActive(true);

    }

    public void AddMoney(int MoneyInt) //用來新增使用者目前的資產
    {
        // Parses the shown amount, so this throws if the text is not a plain integer.
        int CurrentMoney = int.Parse(MoneyText.GetComponent<Text>().text);
        MoneyText.GetComponent<Text>().text = (CurrentMoney + MoneyInt).ToString();

    }

    public void PauseGame() //暫停計時器功能
    {
        CancelInvoke("GameMinute");
    }
    public void ContinueGame() //繼續計時器功能
    {
        // Meant to follow PauseGame; each call adds another tick just as TimeStartRun does.
        InvokeRepeating("GameMinute", 1, 1);
    }

    private void Browe(int number) //讀取任務資料與儲存資料
    {

        switch (number)
        {
            case 1: //任務
                // GET blocks until the file is read, so TopicData and MoneyJson are both ready
                // before any Start runs.
                WWW wwwMusicAssets = GET(Application.streamingAssetsPath + "/ToWork.txt");
                TopicData = JsonMapper.ToObject(wwwMusicAssets.text);
                break;
            case 2: //儲存資料
                WWW wwwMusic = GET("file://" + Application.persistentDataPath + "/Money.txt");
                MoneyJson = JsonMapper.ToObject(wwwMusic.text);

                break;
        }
    }
    private WWW GET(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        // Spins on the main thread until the request finishes; the coroutine only yields on the
        // request.
        while (!www.isDone)
        {
        }
        return www;
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }
    private void JsonToWorkTime()
    {
        for (int i = 0; i < 3; i++) //提取Json存放工作資料
        {
            // Reads the first three slots of ToWorkTime; each date string is parsed with the
            // current culture and stored both in Singleton and in the matching WorkTime.
            Singleton.ToWorkTime[i] = System.Convert.ToDateTime(MoneyJson["ToWorkTime"][i]["ToWork_TimeDateTime"].ToString());
            Singleton.ToWorkTopicNumber[i] = (int)MoneyJson["ToWorkTime"][i]["ToWork_TopiceInt"];
            TaskWorkTime[i].afterTimeDateTime = Singleton.ToWorkTime[i];
            TaskWorkTime[i].TopicNumber = Singleton.ToWorkTopicNumber[i];
        }
    }
    public void TakeTopicTime()
    {
        // Reverse of JsonToWorkTime: copies each WorkTime's cooldown end and topic back into
        // Singleton.
        for (int i = 0; i < 3; i++) //把現在task每個禮拜做的task儲存
        {
            Singleton.ToWorkTime[i] = TaskWorkTime[i].afterTimeDateTime;
            Singleton.ToWorkTopicNumber[i] = TaskWorkTime[i].TopicNumber;
        }
    }


}
