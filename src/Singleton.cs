/*
 * Holds game-wide state in static fields (money, day, map number, NPC, work and photo data, and
 * flags) that other scripts read and write directly. On its first Start it spawns SingletonObject
 * and marks it DontDestroyOnLoad. The static isHaveSingle flag means only one copy is spawned per
 * run, even when scenes holding this component load again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遊戲裡面最重要的全域變數游戲尋找物和Music&Money。
/// </summary>
public class Singleton : MonoBehaviour {

    public GameObject SingletonObject;//遊戲物體
    public GameObject MoneyYY;
    public static bool isHaveSingle = false;
    static Singleton instance = null;
    public static bool OnLinePlayEnd=true;//是否繼續動態計時
    public static int test;
    public static bool DeleteDate = false;//是否從頭開始，刪除全部儲存
	public static int NowRegisterNPC;//目前報案的NPC
	public static int NPCGiveMoney=0;//遊戲尋找物給的錢
	public static int NPCNumberMath=1;//NPC次數累計
	public static string NPCGift;//NPC報案的禮物
	public static int Money=3000;//金額
	public static int AddGameScore;//遊戲尋找物加分
	public static int PickGiftNumber=0;//目前選擇包裝的包裝數字
	public static GameObject BagItemObject = null;//遊戲禮物
	public static int NowUI=3;//目前UI


	public static int Day=1;//目前天數
	private GameObject Objectsingleton;
	public static int BagItemNumber;//背包的數量
    public static bool IsFirstOpen;//是否第一天開啟
    public static bool PlayRegisterAnim=false;//是否為討論時間
	public static bool FirstLeter=true;//是否第一次收信
    public static bool LeterRead = true;//已看過信器資料
    /// <summary>
    /// 工作關卡相關變數
    /// </summary>
    public static int[] ToWorkTopicNumber = new int[3];//當天工作題目
    /// <summary>
    /// Entries start as default DateTime values until something assigns them.
    /// </summary>
    public static DateTime[] ToWorkTime = new DateTime[3];//工作
    /// <summary>
    /// 照相機使用CameraInventory
    /// </summary>
    public static bool[] PhotoState = new bool[25];//相機數量  
	public static int AnimtorNumber = 0;//報案的編號圖片動畫
	public static bool DayAdd = false;//結算天數用
	public static int[] RegisterStory = new int[5];//第一天討論時間
	public static int[] RegisterSentence=new int[5];//閃現對話
	/// <summary>
	/// Holding the A key clears entry 2 in Update.
	/// </summary>
	public static bool[] MapBool = new bool[4];//4個map目前的狀態
    public static bool[] NPCBool = new bool[16];//報案檢查 0%未報案 1%報案
	public static int NPCTemporarily = -1;//暫存遊戲尋找物的NPC編號
    /// <summary>
    /// ShopInventory uses this to pick the boss sprite and the map's item list, so it is expected
    /// to stay within 0 to 4.
    /// </summary>
    public static int NowMapNumber = 0;//目前在第幾張map上
    //初始化
    void Start ()
    {
        // Static fields persist across scene loads, so later Starts skip the spawn.
        if (isHaveSingle==false)
        {
            Objectsingleton= Instantiate(SingletonObject, transform.position, transform.rotation);
            isHaveSingle = true;
            //物件不會被刪除
            DontDestroyOnLoad(Objectsingleton);
        }

        print("天數 : "+Day);
    }

    void Update ()
    {
        if (Input.GetKey(KeyCode.A))
        {
            MapBool[2] = false;
        }
    }
}
