/*
 * Refreshes the map screen on Start. Level buttons and NPC masks follow Singleton.NPCBool, and
 * photo thumbnails follow Singleton.PhotoState. A pending NPC in Singleton.NPCTemporarily is
 * unlocked once, with a photo animation. Writer-diary buttons are enabled from the photo states,
 * and the itemN methods record a chosen index in Singleton.test.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOpen : MonoBehaviour {

    //開啟大地圖
    public GameObject[] BigMap; //0撒哈拉,1攻略城,2熱帶地區,3峽谷地帶,4神殿
    public Button[] LevelBtn;  
    //開啟NPC遮罩
    public GameObject[] NPCMask;
    //照片展示版
    public Transform BigPhotoIns;
    public GameObject[] SmallPhoto;
    public Button[] PhotoBth;
    //開啟作家日記
    public Button[] Writter;    
    //插入照片位置
    public Transform PhotoIns;

    void Awake () {
    }
	
	// Use this for initialization
	void Start () {
        OpenLevelBtn();
    }

    #region
    //選解鎖地圖
    //Level開啟
    public void item0()
    {
        // Each itemN method stores its N, from 0 to 4, in Singleton.test.
        Singleton.test = 0;
    }

    public void item1()
    {
        Singleton.test = 1;
    }

    public void item2()
    {
        Singleton.test = 2;
    }

    public void item3()
    {
        Singleton.test = 3;
    }

    public void item4()
    {
        Singleton.test = 4;
    }

    #endregion
    /// <summary>
    /// Needs at least 16 LevelBtn and NPCMask entries and at least 25 SmallPhoto and PhotoBth
    /// entries, matching the loop bounds.
    /// </summary>
    void OpenLevelBtn()
    {
        #region  控制關卡NPC遮罩
        //跑撒哈拉關卡
        for (int a = 0; a < 16; a++)
        {
            //檢查bool是否開啟過
            if (Singleton.NPCBool[a])
            {
                //開啟關卡
                LevelBtn[a].interactable = true;
                NPCMask[a].SetActive(false);
            }
            else
            {
                //關閉關卡
                LevelBtn[a].interactable = false;
                NPCMask[a].SetActive(true);
            }
        }
        #endregion 

        #region  控制照片板點擊狀態
        for (int a = 0; a < 25; a++)
        {
            //檢查bool是否開啟過
            if (Singleton.PhotoState[a])
            {
                //開啟照片
                SmallPhoto[a].SetActive(true);
                PhotoBth[a].interactable = true;
            }
            else
            {
                //關閉照片
                SmallPhoto[a].SetActive(false);
                PhotoBth[a].interactable = false;
            }
        }
        #endregion

        #region  開該關卡時，未來可以開啟大地圖後判斷
        //按下關卡後開啟NPC
        int NPCNumber = Singleton.NPCTemporarily;
        // -1 means no pending NPC. Resetting it after saving NPCBool makes this block run once;
        // for example, NPCTemporarily 5 enables LevelBtn[5], hides NPCMask[5] and stores
        // NPCBool[5] = true.
        if(NPCNumber != -1)
        {
            //播放開啟關卡動畫
            InsPhotoAnim();

            LevelBtn[NPCNumber].interactable = true;
            NPCMask[NPCNumber].SetActive(false);
            Singleton.NPCBool[NPCNumber] = true;
            Singleton.NPCTemporarily = -1;
        }
        #endregion

        #region  控制作家日記按鈕開啟
        OpenWritterDay();
        #endregion
    }

    //照片開啟判斷
    void OpenWritterDay()
    {
        // These buttons are only ever enabled here, never disabled. Photos 4, 9, 14, 19 and 24,
        // the last of each group of five, open diary entries 0 to 4.
        if (Singleton.PhotoState[4])
        {
            Writter[0].interactable = true;
        }

        if (Singleton.PhotoState[9])
        {
            Writter[1].interactable = true;
        }

        if (Singleton.PhotoState[14])
        {
            Writter[2].interactable = true;
        }

        if (Singleton.PhotoState[19])
        {
            Writter[3].interactable = true;
        }

        if (Singleton.PhotoState[24])
        {
            Writter[4].interactable = true;
        }
    }

    //開啟大地圖照片
    public void OpenBigPhoto(string PhotoName)
    {
        //如果有舊照片就摧毀
        if(BigPhotoIns.childCount != 0)
        {
            // Only the first child is removed, so each call clears at most one older photo.
            Destroy(BigPhotoIns.GetChild(0).gameObject);
        }


        // Loads Prefab/Photo/ plus PhotoName. After parenting, it is placed at local z -30 with
        // unit scale.
        GameObject PhotoObj = Resources.Load("Prefab/Photo/" + PhotoName) as GameObject;
        GameObject ins = Instantiate(PhotoObj);
        ins.transform.SetParent(BigPhotoIns);

        ins.transform.localPosition = new Vector3(0, 0, -30);
        ins.transform.localScale = new Vector3(1, 1, 1);

    }
    
    //插入大地圖取得照片的動畫
    public void InsPhotoAnim()
    {
        //啟關TRUE把照片打開
        int PhotoNumber = Singleton.NPCNumberMath-1;
        // NPCNumberMath is one-based, so 7 selects photo index 6 and prefab Photo07. Nothing
        // happens unless OnLinePlayEnd is true and the photo is not yet owned, so the animation
        // plays at most once per photo.
        if (Singleton.OnLinePlayEnd == true && Singleton.PhotoState[PhotoNumber]== false)
        {
            GameObject PhotoAnim = Resources.Load<GameObject>("Prefab/PhotoAnim/Photo0" + Singleton.NPCNumberMath);

            GameObject ins = Instantiate (PhotoAnim);
            ins.transform.SetParent (PhotoIns);
            ins.transform.localScale = new Vector3(1, 1, 1);
            ins.transform.localPosition = new Vector3(0, 0, -30);
            SmallPhoto[PhotoNumber].SetActive(true);
            PhotoBth[PhotoNumber].interactable = true;
            Singleton.PhotoState[PhotoNumber] = true;

            // The diary buttons are re-checked because this photo may complete a group of five.
            OpenWritterDay();
        }
    }
}
