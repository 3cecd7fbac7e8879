/*
 * Drives one task slot on the task board, with a 600-second cooldown between tasks. Start compares
 * the saved cooldown end with the current time to decide whether the slot is open or still
 * counting down. TakeTask passes the slot's topic and reward to ToWorkTopic, opens the packing
 * screen, starts the cooldown and picks a new random topic. While counting, a one-second tick
 * updates the text and reopens the slot at zero.
 */
using System; //日期操作的
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class WorkTime : MonoBehaviour {

	// Use this for initializatio
	public Text TimeText;
	public GameObject Reward,TaskUI,PackUI,Button,Boss,Canvas; 

	private int TimeNumber = 600;
	private ToWorkTopic toworktopic;
	private DateTime beforeTime;
	/// <summary>
	/// afterTimeDateTime is written by ToWorkTopic.JsonToWorkTime and read in Start, so that copy
	/// must happen before this Start runs.
	/// </summary>
	public DateTime afterTime,afterTimeDateTime; //關閉遊戲前後的時間區間
	private TimeSpan timespan;
	private string MinText,SecText;
	/// <summary>
	/// Index into ToWorkTopic.TopicData; -1 makes JsonTopicNumber pick a random one.
	/// </summary>
	public int TopicNumber;
	public int Topic, Rewardint;
	private JsonData TopicData;
	/// <summary>
	/// True while the slot is open; TakeTask and ReciprocalTime do nothing while it is false.
	/// </summary>
	private bool IsCanRes = true; //管理說什麼時候再次可以按任務 並非把按鈕拿掉只是可按
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so topics 0 to 16 are drawn and TopicData
	/// needs at least 17 entries.
	/// </summary>
	private int TotalTopic = 17;
	void Awake()
	{
		toworktopic = Canvas.GetComponent<ToWorkTopic>();

	}
	void Start () {
        JsonEnterReciprocal();
	}
	public void TakeTask() //取得任務
	{
		if (IsCanRes)
		{
			toworktopic.TaskNumber = Topic; //把值傳給ToWorkTopic用來生成用的
			toworktopic.TopicMoney = Rewardint; //任務獎勵傳遞
			TaskUI.SetActive(false); //隱藏按扭能力
			PackUI.SetActive(true); //啟動包裝程序 可準備按任務按扭前
			toworktopic.InsTopic(); //顯示任務
			toworktopic.TimeStartRun(); //計時啟動
			// The cooldown starts at once, and the next topic is drawn after the current one has
			// been handed over.
			EnterReciprocal();
            RangeTopic();
		}
	}	
	public void ReciprocalTime()
	{
        if (IsCanRes)
        {
            EnterReciprocal();
            RangeTopic();
        }
		
	}
	void EnterReciprocal() //開始倒數
    {
        // Each new cooldown lasts 600 seconds, and afterTimeDateTime keeps its end so
        // ToWorkTopic.TakeTopicTime can save it.
        TimeNumber = 600;
        beforeTime = System.DateTime.Now; //現在時間
        afterTime = beforeTime.AddSeconds(TimeNumber); //現在時間加上10分鐘
        afterTimeDateTime = afterTime; 
        Reciprocaling(); 
	}
	void JsonTopicNumber() //假設timedatetime小於beforetime就要儲存現在任務的資料 Reward Topic號碼
	{
        if (TopicNumber == -1)
        {
            RangeTopic();
        }
        else
        {
            TopicData = toworktopic.TopicData;
            Rewardint = (int)TopicData[TopicNumber]["Reword"];
            Topic = (int)TopicData[TopicNumber]["id"];
            Reward.GetComponent<Text>().text = Rewardint.ToString();
            
        }
		
	}
    void JsonEnterReciprocal() //先提取json 假設時間超過1分鐘就馬上重新開啟reward的選項 亦假如非主角 主在用來提取倒數時間
    {
        beforeTime = System.DateTime.Now;
        if (afterTimeDateTime<beforeTime)
        {
            print("倒數已經在json裡面好了");
            IsCanRes = true;
            JsonTopicNumber();
            GetComponent<Button>().interactable = true;
            Reward.SetActive(true);
            TimeText.enabled = false;
            Button.GetComponent<Button>().interactable = true;
        }
        else
        {
            print("倒數還沒好");
            IsCanRes = false;
            timespan = afterTimeDateTime.Subtract(beforeTime);
            // Fractions are dropped; e.g. 125.7 seconds left becomes 125 and first shows "2:4"
            // after the first tick.
            TimeNumber = (int)timespan.TotalSeconds; //強制把現在時間(double) 轉成整數 
            JsonTopicNumber();
            Reciprocaling(); //開始進入時間遞增 讓使用者還是有機會得獎勵 保持正常忍受度

        }
    }

	void Reciprocaling() //開始倒數時間
	{
		GetComponent<Button>().interactable = false; //時間未到 第一次的倒數 因此按不到
		Reward.SetActive(false); //任務遮罩
		TimeText.enabled = true; //倒數文字正常開啟
		// Ticks once a second, starting one second after this call.
		InvokeRepeating("TimeDisplay",1,1);
        
        Button.GetComponent<Button>().interactable = false;
    }
	void TimeDisplay()
	{
		TimeNumber--; //倒數遞減 如果這裡不遞減則會一直堆疊到
		// Seconds are not zero-padded, so 65 shows as "1:5".
		TimeText.text = (TimeNumber /60).ToString() + ":" + (TimeNumber % 60).ToString(); //倒數分秒呈現
		if (TimeNumber <= 0) //假如現在時間完成
		{
			CancelInvoke("TimeDisplay"); //取消重複執行
            IsCanRes = true; //可剿的點名
            GetComponent<Button>().interactable = true;//任務遮罩
            Reward.SetActive(true); //任務遮罩
            TimeText.enabled = false; //倒數數字隱藏
            Button.GetComponent<Button>().interactable = true;
        }
		else
		{
            IsCanRes = false;
        }
	}


	void RangeTopic() //隨機出題目
	{
		TopicNumber = UnityEngine.Random.Range(0, TotalTopic);
		TopicData = toworktopic.TopicData;
		Rewardint = (int)TopicData[TopicNumber]["Reword"];
		Topic = (int)TopicData[TopicNumber]["id"];
		Reward.GetComponent<Text>().text = Rewardint.ToString();
	}
}
