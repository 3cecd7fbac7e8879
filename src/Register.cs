/*
 * Runs a chat-style conversation with an NPC, read from a JSON file for that NPC, in which some
 * lines ask the player to type the name of a gift from the bag and hand it over. ReadJson loads
 * the file, restores the saved story and sentence from Singleton and replays earlier lines through
 * InsDia. Talk then moves forward one line at a time through talkins, which chains NPC replies
 * with waitnext and ends a story with WaitExitLine. CheckInputText answers gift requests,
 * CleanTalk clears the chat on leaving, and change keeps the view scrolled to the newest message.
 * All of these share TalkNumber, TalkCount, DiaProgress and RegisterJson.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Register : MonoBehaviour {
    public GameObject Dialog;
    public GameObject RegisterEndChoose;
    private int NowNPCNumber;
    private JsonData RegisterJson;
    /// <summary>
    /// Speaker of each line in the current story, taken from its "Character" value and compared
    /// against "NPC" and "You". It is indexed like the story array and rebuilt by TalkHeadList.
    /// </summary>
    public List<string> TalkHead = new List<string>();
    private InventoryGiftGrid inventoryGiftGrid;
    public Transform NPCHeadIns;
    public Transform MyHeadIns;
    public Transform TalkConBox;
    public GameObject NPCTalkBox;
    public GameObject TalkBox;
    public GameObject NPCTalkBox_NOLoading;
    public GameObject NPCHead;
    public GameObject MeHead;
    public GameObject GiftBox;
    public GameObject Dialogue;
    /// <summary>
    /// Number of lines in the current story. Talk stops adding lines once TalkNumber reaches this
    /// value.
    /// </summary>
    private int TalkCount;
    /// <summary>
    /// Index of the current line. Each change is saved to Singleton.RegisterSentence, so a reopened
    /// chat resumes from that line.
    /// </summary>
    private int TalkNumber;
    private ScrollRect DialogueRect;
    /// <summary>
    /// This NPC's story index from Singleton.RegisterStory. A value of 5 shows the end-choice panel
    /// instead of a chat.
    /// </summary>
    private int progress;
    /// <summary>
    /// JSON key of the current story, "Story" plus the progress number, for example "Story2".
    /// </summary>
    private string DiaProgress;
    public InputField inputField;
    /// <summary>
    /// Per-NPC flag that is set while a gift request is open. It stops Talk from advancing until
    /// CheckInputText accepts the gift, and it has five entries indexed by NPC number.
    /// </summary>
    private bool[] IsNPCNeedGift = new bool[5];
    public GameObject SendBtn;
    public GameObject TalkBtn;
    public GameObject SendGiftErrorBox;
    public GameObject DontHaveGiftBox;
    private GameObject npchead;
    private GameObject meHead;
    private GameObject nowtalkbox;
    private string NowTalk;
    public GameObject HaveReadText;
    private static Dictionary<string, int> qa;
    private static Dictionary<string, int> qb;
    /// <summary>
    /// Set by CleanTalk so that talkins adds no more messages from calls that are still pending.
    /// </summary>
    private bool IsLeaveDialog;
    /// <summary>
    /// Set once the last line of a story has been shown, after which change no longer re-pins the
    /// layout for short chats.
    /// </summary>
    private bool DiaIsEnd;
    private GameObject TalkInsTalk;
    private object[] NPCGiftSprites;
    private object[] ShopItemSprites;
    /// <summary>
    /// Name the player must type, taken from the upcoming line's "SendGift" value.
    /// </summary>
    private string NPCNeedGiftName;
    /// <summary>
    /// Sprite name of the requested gift, from "SendGiftSprite". It picks the gift icon and is the
    /// key used to find the item in the bag.
    /// </summary>
    private string NPCNeedGiftSprite;
    public Animator GameMainUI;
    public GameObject Audio;

	// Use this for initialization
	void Start () {
        inventoryGiftGrid =  GetComponent<InventoryGiftGrid>();
        DialogueRect = Dialogue.GetComponent<ScrollRect>();
        NPCGiftSprites = Resources.LoadAll("NPCGift/O_Gift", typeof(Sprite));
        ShopItemSprites = Resources.LoadAll("ShopItem/O_Item", typeof(Sprite));
        SendBtn.SetActive(false);
        TalkBtn.SetActive(true);
        inputField.gameObject.SetActive(false);
	}
    /// <summary>
    /// 讀取json檔案  Register要讀第幾位NPC的(1-1.5, 2-3, 3-5, 4-7, 5-9, 6-11)
    /// </summary>
    /// <param name="NPCNumber"></param>
    public void ReadJson(int NPCNumber)
    {
        Singleton.NowRegisterNPC = NPCNumber;
        NowNPCNumber = NPCNumber; // 輸入的數值
        IsLeaveDialog = false;
        NPCHead = Resources.Load<GameObject>("Prefab/Register/" + NowNPCNumber);
        // Polls for the Escape key every 0.01 s until TimeToListenBackBtn cancels the polling.
        InvokeRepeating("TimeToListenBackBtn", 0.01f, 0.01f);
        print("UNITY_ANDROID");


        // Browe must run first, because every later step reads RegisterJson.
        Browe(NPCNumber); //讀取JSON
        progress = Singleton.RegisterStory[NowNPCNumber]; // 這個NPC的故事進度
        if (progress == 5) // 假如這個NPC的故事到第五段的話 就打開那個NPC的結尾談
        {
            Dialog.SetActive(false);
            RegisterEndChoose.SetActive(true);
            return;
        }
        else
        {
            GameMainUI.Play("CloseUI");
            DiaProgress = "Story" + Singleton.RegisterStory[NowNPCNumber];
            TalkNumber = Singleton.RegisterSentence[NowNPCNumber];
            // The story array's length becomes TalkCount. For example, a story with 10 entries
            // gives 10, so TalkNumber runs from 0 to 9.
            TalkCount = RegisterJson[DiaProgress].Count;
            print("對話總數:  " + TalkCount);
            TalkHeadList(TalkCount);
            // A saved sentence above 0 means part of this story was already shown, so InsDia
            // rebuilds those lines before the chat continues.
            if (TalkNumber != 0)
            {
                InsDia(TalkNumber);
            }
            

            print("現在這npc的故事進度 :  " + DiaProgress + "  第幾句對話 :  " + TalkNumber + "總共幾句對話:  " + TalkCount);
            change();
        }
    }
    /// <summary>
    /// 讀取JSON，要輸的是JSON的編號
    /// </summary>
    /// <param name="number"></param>
    private void Browe(int number)
    {
        // Files are named "Register0" plus the number, so NPC 3 reads Register03.txt from
        // StreamingAssets. GET returns only after the request has finished, so data.text is
        // complete here.
        WWW data = GET(Application.streamingAssetsPath + "/Register0"+ number + ".txt");
        RegisterJson = JsonMapper.ToObject(data.text);
    }
    /// <summary>
    /// 讀取輸入網址檔案
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    private WWW GET(string url)
    {

        WWW wwwData = new WWW(url);
        StartCoroutine(WaitForRequest(wwwData));
        //等待讀寫和異步網路數據加載完成;isDone當為true時是加載完成
        while (!wwwData.isDone) { }
        return wwwData;
    }
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }
    /// <summary>
    /// 按下之後繼續劇情
    /// </summary>
    public void Talk()
    {
        // Once TalkNumber equals TalkCount the story is over, and only the scroll position is
        // refreshed.
        if(TalkNumber != TalkCount)
        {
            talkins();
            // Looks one line ahead. If that line has a "SendGift" key, the NPC is waiting for a
            // gift, and the input field and send button replace the talk button.
            if( TalkNumber+1 != TalkCount)
            {
                if(RegisterJson[DiaProgress][TalkNumber+ 1]["SendGift"] != null) // 假如下一句的存在  而且不是沒有(代表這是最後一句的話)
                {
                    IsNPCNeedGift[NowNPCNumber] = true;
                    print("對話告一段落" + TalkNumber);
                   
                    NPCNeedGiftName = RegisterJson[DiaProgress][TalkNumber+1]["SendGift"].ToString();
                    NPCNeedGiftSprite = RegisterJson[DiaProgress][TalkNumber+1]["SendGiftSprite"].ToString();
                    inputField.gameObject.SetActive(true);
                    SendBtn.SetActive(true);
                    TalkBtn.SetActive(false);
                    
                    change();
                    
                }
            }
            //假如還在對話階段沒有截止的話, 
            if (IsNPCNeedGift[NowNPCNumber] == false) 
            {
                TalkNumber++;
                print("TalkNumber" + TalkNumber);
                Singleton.RegisterSentence[NowNPCNumber] = TalkNumber;
                change();
            }
        }
        change();

    }

    /// <summary>
    /// 當離開情境的時候
    /// </summary>
    public void CleanTalk()
    {
        IsLeaveDialog = true;
        inputField.text = string.Empty;
        inputField.gameObject.SetActive(false);
        SendBtn.SetActive(false);
        TalkBtn.SetActive(true);
        print("現在的故事進度  Story" + Singleton.RegisterStory[NowNPCNumber]);
        print("存入到獨體的對話第幾句:   " + Singleton.RegisterSentence[NowNPCNumber]);
        // The counts are read before anything is destroyed. Destroy removes objects only at the
        // end of the frame, so childCount and the GetChild indices do not change during these
        // loops.
        int NPCHeadCount = NPCHeadIns.childCount;
        int MyHeadCount = MyHeadIns.childCount;
        int AllTalkCount = TalkConBox.childCount;
        for ( int i = 0; i < NPCHeadCount; i ++)
        {
            if(NPCHeadIns.childCount > 0)
            {
                Destroy(NPCHeadIns.GetChild(i).gameObject);
            }
        }
        // Destroy the head 

        for (int i = 0; i < MyHeadCount; i++)
        {
            if (MyHeadIns.childCount > 0)
            {
                Destroy(MyHeadIns.GetChild(i).gameObject);
            }
        }
        // destroy the content
        for(int i = 0; i < AllTalkCount; i++)
        {
            if(TalkConBox.childCount > 0)
            {
                Destroy(TalkConBox.GetChild(i).gameObject);
            }
        }

        // Clearing DiaIsEnd lets change pin the layout again in the next chat.
        if (DiaIsEnd == true)
        {
            DiaIsEnd = false;
        }
    }
    private void change()
    {
        // Scrolls to the newest message and forces a canvas rebuild, so the layout includes
        // messages added during this frame.
        Dialogue.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        Canvas.ForceUpdateCanvases();

        if (TalkNumber < 7 && DiaIsEnd == false)
        {
            DialogueRect.enabled = false;
            DialogueRect.content.anchorMin = new Vector2(0.5f, 1);
            DialogueRect.content.anchorMax = new Vector2(0.5f, 1);
            DialogueRect.content.pivot = new Vector2(0.5f, 0.5f);
        }
        else if (TalkNumber >= 7)
        {
            DialogueRect.enabled = true;
        }
    }
    public void CheckInputText(Text text) // 準備檢查遊戲NPC要找的禮物
    {
        string spritename = text.GetComponent<Text>().text;
        print("輸入的是:   " + spritename);
        print("需要的是:   " + NPCNeedGiftName);
        // The typed text is trimmed and compared with the gift's name, but the bag is then
        // searched by the gift's sprite name, not by that name.
        if (spritename.Trim() == NPCNeedGiftName) //先檢查玩家輸入的文字是否正確
        {
            if (CheckBagHasGift()) // 再檢查該禮物是否存在於背包裡面
            {
                // For an accepted gift, its icon goes into the chat together with one NPC head and
                // one player head, and the NPC head is hidden by setting its alpha to 0.
                GameObject GiftWord = Instantiate(GiftBox);
                if (NPCNeedGiftSprite.Contains("Item"))
                {
                    // Sprite names containing "Item" drop five characters and index the ShopItem
                    // sprites; all other names drop seven characters and index the NPCGift
                    // sprites. For example, a tail of "4" selects element 4.
                    int a = int.Parse(NPCNeedGiftSprite.Substring(5));
                    GiftWord.transform.GetChild(0).GetComponent<Image>().sprite = (Sprite)ShopItemSprites[a];
                }
                else
                {
                    int a = int.Parse(NPCNeedGiftSprite.Substring(7));
                    GiftWord.transform.GetChild(0).GetComponent<Image>().sprite = (Sprite)NPCGiftSprites[a];
                }
                GiftWord.transform.SetParent(TalkConBox);
                npchead = Instantiate(NPCHead, new Vector3(0, 50, -30), Quaternion.identity);
                npchead.transform.SetParent(NPCHeadIns);
                meHead = Instantiate(MeHead);
                meHead.transform.SetParent(MyHeadIns);
                Image NPCAlpha = npchead.GetComponent<Image>();
                Color NPCAlphaColor = NPCAlpha.color;
                NPCAlphaColor.a = 0;
                NPCAlpha.color = NPCAlphaColor;
                change();
                inputField.text = string.Empty;
                inputField.gameObject.SetActive(false);
                SendBtn.SetActive(false);
                TalkBtn.SetActive(true);
                IsNPCNeedGift[NowNPCNumber] = false;
                TalkNumber++;
                Singleton.RegisterSentence[NowNPCNumber] = TalkNumber;

                Talk();
            }
            else
            {
                // The name is right but the gift is not in the bag. Both heads are hidden, a
                // not-owned message is posted and the request stays open.
                npchead = Instantiate(NPCHead, new Vector3(0, 0, -30), Quaternion.identity);
                npchead.transform.SetParent(NPCHeadIns);
                meHead = Instantiate(MeHead);
                meHead.transform.SetParent(MyHeadIns);
                Image NPCAlpha = npchead.GetComponent<Image>();
                Image YouAlpha = meHead.GetComponent<Image>();
                Color NPCAlphaColor = NPCAlpha.color;
                NPCAlphaColor.a = 0;
                NPCAlpha.color = NPCAlphaColor;
                Color YouAlphaColor = YouAlpha.color;
                YouAlphaColor.a = 0;
                YouAlpha.color = YouAlphaColor;

                GameObject DontHaveGift = Instantiate(DontHaveGiftBox);
                DontHaveGift.transform.SetParent(TalkConBox);
                change();
            }
            
           
        }
        else
        {
            // The name is wrong, so the request stays open and a reply is posted. The checks run
            // in order and the first match wins, so text that matches several Contains keywords
            // gets the earliest reply. The Equals checks fire only when the whole trimmed input
            // matches exactly.
            npchead = Instantiate(NPCHead, new Vector3(0, 50, -30), Quaternion.identity);
            npchead.transform.SetParent(NPCHeadIns);
            meHead = Instantiate(MeHead);
            meHead.transform.SetParent(MyHeadIns);
            Image NPCAlpha = npchead.GetComponent<Image>();
            Image YouAlpha = meHead.GetComponent<Image>();
            Color YouAlphaColor = YouAlpha.color;
            YouAlphaColor.a = 0;
            YouAlpha.color = YouAlphaColor;
            Color NPCAlphaColor = NPCAlpha.color;
            NPCAlphaColor.a = 0;
            NPCAlpha.color = NPCAlphaColor;
            if (spritename.Trim().Contains("屎"))
            {
                InsErrorText("錯，噁心，自動忽略");
            }
            else if (spritename.Trim().Contains("便"))
            {
                InsErrorText("錯，很髒，滾");
            }
            else if (spritename.Trim().Contains("不知道"))
            {
                InsErrorText("求我阿\n(輸入拜託給我提示)");
            }
            else if (spritename.Trim().Equals("幹"))
            {
                InsErrorText("有事嗎？");
            }
            else if (spritename.Trim().Equals("靠"))
            {
                InsErrorText("到底想表達甚麼？");
            }
            else if (spritename.Trim().Equals("操"))
            {
                InsErrorText("歐，這字不不不好！");
            }
            else if (spritename.Trim().Equals("拜託給我提示"))
            {
                InsErrorText("對話內容都會有提示，\n訊息也會有相關資訊，\n去看看吧！");
            }
            else if (spritename.Trim().Equals("87"))
            {
                InsErrorText("654321");
            }
            else if (spritename.Trim().Contains("錢"))
            {
                InsErrorText("我也很需要......");
            }
            else
            {
                // Any other text gets the general failure message.
                InsErrorText("禮物錯誤，發送失敗");
            }
            
            change();
        }
        change();
    }
    private void InsErrorText(string content)
    {
        // Adds an error bubble to the chat content, with the given text in its first child.
        GameObject SendGiftError = Instantiate(SendGiftErrorBox, new Vector3(0, 50, -30), Quaternion.identity);
        SendGiftError.transform.SetParent(TalkConBox);
        SendGiftError.transform.GetChild(0).GetComponent<Text>().text = content;
    }
    /// <summary>
    /// 這個函式在產生對話框
    /// </summary>
    private void talkins()
    {
        if (IsLeaveDialog == false) // 假如離開的話 繼續執行不會產生其他語句
        {
            // Each new line adds one NPC head and one player head, and the switch below hides the
            // head that does not belong to the speaker.
            npchead = Instantiate(NPCHead, new Vector3(0, 50, -30), Quaternion.identity);
            npchead.transform.SetParent(NPCHeadIns);
            meHead = Instantiate(MeHead);
            meHead.transform.SetParent(MyHeadIns);
            Image NPCAlpha = npchead.GetComponent<Image>();
            Image YouAlpha = meHead.GetComponent<Image>();


            NowTalk = TalkHead[TalkNumber];
            // A speaker other than "NPC" or "You" reuses whichever nowtalkbox was set last.
            switch (NowTalk)
            {
                case "NPC":
                    Color YouAlphaColor = YouAlpha.color;
                    YouAlphaColor.a = 0;
                    YouAlpha.color = YouAlphaColor;
                    nowtalkbox = NPCTalkBox; // 這裡在判斷NPC 
                    break;

                case "You":
                    Color NPCAlphaColor = NPCAlpha.color;
                    NPCAlphaColor.a = 0;
                    NPCAlpha.color = NPCAlphaColor;
                    nowtalkbox = TalkBox; // 這裡在判斷玩家
                    break;
            }
            // 這裡先查看他要播放的Json 有沒有"沒有"讀過
            if (RegisterJson[DiaProgress][TalkNumber]["Words"].ToString().Trim().Equals("null"))
            {
                TalkInsTalk = Instantiate(HaveReadText, new Vector3(0, 0, -30), Quaternion.identity);
                TalkInsTalk.transform.SetParent(TalkConBox);
                TalkInsTalk.transform.GetChild(0).GetComponent<Text>().text = RegisterJson["NPCName"].ToString() + " 已讀";
                TalkBtn.SetActive(true);
            }
            else
            {
                TalkInsTalk = Instantiate(nowtalkbox, new Vector3(0, 0, -30), Quaternion.identity); // 這裡在叫出此次產生的語句
                TalkInsTalk.transform.SetParent(TalkConBox);
                TalkInsTalk.transform.GetChild(0).GetComponent<Text>().text = RegisterJson[DiaProgress][TalkNumber]["Words"].ToString();
                TalkBtn.SetActive(true);
            }
            /// 假如此次不是最後一次的話
            if ((TalkNumber + 1) != TalkCount)
            {
                if (TalkHead[TalkNumber + 1].Trim().Equals("NPC"))
                {
                    TalkBtn.SetActive(false);
                    StartCoroutine(waitnext());
                }
            }
            ///這裡這此該句為結尾時走這裡
            else
            {
                print("此段對話結束");
                DiaIsEnd = true;
                // On the last line both buttons are hidden, and WaitExitLine then closes the
                // story.
                SendBtn.SetActive(false);
                TalkBtn.SetActive(false);
                StartCoroutine(WaitExitLine());
            }
        }
    }

    /// <summary>
    /// 因為假如最後一句的話會因為時間來不及無法傳聲離線的聲音我才寫的
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitExitLine()
    {
        // After 2 s this posts an offline note, resets the saved sentence to 0 and moves this
        // NPC's story forward by one. For example, Story2 becomes Story3 the next time ReadJson
        // runs.
        yield return new WaitForSeconds(2f);
        GameObject NoLine = Instantiate(HaveReadText, new Vector3(0, 0, -30), Quaternion.identity);
        NoLine.transform.SetParent(TalkConBox);
        NoLine.transform.GetChild(0).GetComponent<Text>().text = RegisterJson["NPCName"].ToString() + " 已離線";
        change();
        TalkNumber = 0; 
        Singleton.RegisterSentence[NowNPCNumber] = TalkNumber;
        progress++;
        Singleton.RegisterStory[NowNPCNumber] = progress;
        change();
    }
    //這裡在回話/ 要發送給玩家的話要等1.5秒以判斷這裡是在互相聊天 , 最後在執行Talk;
    private IEnumerator waitnext()
    {
        yield return new WaitForSeconds(1.5f);
        Talk();
    }
    /// <summary>
    /// 這裡在產生對話，因為要回撤到上一次對話的地方產生已讀語句
    /// </summary>
    /// <param name="DiaNumber">要輸入的是句數</param>
    private void InsDia(int DiaNumber)
    {
        print("正在產生之前已產生過的對話 ");
        int i;
        for(i = 0; i < DiaNumber; i ++)
        {
            npchead = Instantiate(NPCHead, new Vector3(0, 50, -30), Quaternion.identity);
            npchead.transform.SetParent(NPCHeadIns);
            meHead = Instantiate(MeHead);
            meHead.transform.SetParent(MyHeadIns);
            Image NPCAlpha = npchead.GetComponent<Image>();
            Image YouAlpha = meHead.GetComponent<Image>();


            NowTalk = TalkHead[i];
            switch (NowTalk)
            {
                case "NPC":
                    Color YouAlphaColor = YouAlpha.color;
                    YouAlphaColor.a = 0;
                    YouAlpha.color = YouAlphaColor;
                    nowtalkbox = NPCTalkBox_NOLoading; // 這裡在判斷NPC 
                    break;

                case "You":
                    Color NPCAlphaColor = NPCAlpha.color;
                    NPCAlphaColor.a = 0;
                    NPCAlpha.color = NPCAlphaColor;
                    nowtalkbox = TalkBox; // 這裡在判斷玩家
                    break;
            }

            // A replayed line with a SendGift key gets the gift icon before its text, the same
            // order that CheckInputText followed by Talk produces live.
            if(RegisterJson[DiaProgress][i]["SendGift"] != null)
            {
                print("產生有禮物的圖示");
                NPCNeedGiftSprite = RegisterJson[DiaProgress][i]["SendGiftSprite"].ToString();
                GameObject GiftWord = Instantiate(GiftBox);
                if (NPCNeedGiftSprite.Contains("Item"))
                {
                    int a = int.Parse(NPCNeedGiftSprite.Substring(5));
                    GiftWord.transform.GetChild(0).GetComponent<Image>().sprite = (Sprite)ShopItemSprites[a];
                }
                else
                {
                    int a = int.Parse(NPCNeedGiftSprite.Substring(7));
                    GiftWord.transform.GetChild(0).GetComponent<Image>().sprite = (Sprite)NPCGiftSprites[a];
                }
                GiftWord.transform.SetParent(TalkConBox);
                npchead = Instantiate(NPCHead, new Vector3(0, 50, -30), Quaternion.identity);
                npchead.transform.SetParent(NPCHeadIns);
                meHead = Instantiate(MeHead);
                meHead.transform.SetParent(MyHeadIns);
                Image NPCAlpha2 = npchead.GetComponent<Image>();
                Color NPCAlphaColor2 = NPCAlpha2.color;
                NPCAlphaColor2.a = 0;
                NPCAlpha2.color = NPCAlphaColor2;
            }
            // 這裡先查看他要播放的Json 有沒有"沒有"讀過
            if (RegisterJson[DiaProgress][i]["Words"].ToString().Trim().Equals("null"))
            {
                TalkInsTalk = Instantiate(HaveReadText, new Vector3(0, 0, -30), Quaternion.identity);
                TalkInsTalk.transform.SetParent(TalkConBox);
                TalkInsTalk.transform.GetChild(0).GetComponent<Text>().text = RegisterJson["NPCName"].ToString() + " 已讀";
                TalkBtn.SetActive(true);
            }
            else
            {
                TalkInsTalk = Instantiate(nowtalkbox, new Vector3(0, 0, -30), Quaternion.identity); // 這裡在叫出此次產生的語句
                TalkInsTalk.transform.SetParent(TalkConBox);
                TalkInsTalk.transform.GetChild(0).GetComponent<Text>().text = RegisterJson[DiaProgress][i]["Words"].ToString();
                TalkBtn.SetActive(true);
            }
        }
        //這裡查看最後一次的語句是不是 NPC 假如是的話會繼續幫玩家產生對話
        if(i < TalkHead.Count && TalkHead[i] == "NPC")
        {
            print("這邊");
            Talk();
        }
    }
    /// <summary>
    /// 檢查背包裡面是否有該名稱的禮物而且刪除該禮物回傳布林值
    /// </summary>
    /// <returns></returns>
    private bool CheckBagHasGift()
    {
        int gridcount = inventoryGiftGrid.gridID.Count;
        print(NPCNeedGiftName);
        for ( int i = 0; i < gridcount; i ++ )
        {
            // The first slot whose trimmed ID equals the sprite name wins. Its item object is
            // destroyed, and WaitSec rearranges the bag one second later, after the end-of-frame
            // destroy has happened.
            if (inventoryGiftGrid.gridID[i].Trim().Equals(NPCNeedGiftSprite))
            {
                //禮物已經輸出完成之後 , 把那個物件給刪除掉
                if (inventoryGiftGrid.grid[i].transform.GetChild(0) != null)
                {
                    Destroy(inventoryGiftGrid.grid[i].transform.GetChild(0).gameObject);
                    StartCoroutine(WaitSec());
                }
                return true;
            }
        }
        // If no slot matches, this returns false and leaves the bag unchanged.
        return false;
    }
    IEnumerator WaitSec()
    {
        yield return new WaitForSeconds(1f);
        inventoryGiftGrid.ArrangeBag();
    }
    /// <summary>
    /// 此方法是讀json檔案裡面的"Character" : ""
    /// </summary>
    /// <param name="TotalTalk">JSON裡面句數的總和</param>
    private void TalkHeadList(int TotalTalk)
    {
        // Clearing first stops a new story from keeping the previous story's speakers. This must
        // run after DiaProgress is set.
        TalkHead.Clear();
        for (int i = 0; i < TotalTalk; i++)
        {
            TalkHead.Add(RegisterJson[DiaProgress][i]["Character"].ToString());
        }
    }

    /// <summary>
    /// 偵聽是否按鈕
    /// </summary>
    private void TimeToListenBackBtn()
    {
        // Escape closes the dialog, clears the chat, reopens the main UI with a sound and stops
        // this polling. ReadJson starts the polling again the next time it runs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Dialog.SetActive(false);
            CleanTalk();
            GameMainUI.Play("OpenMainUI");
            Audio.GetComponent<GameMainAudioSource>().PlayDeter();
            CancelInvoke("TimeToListenBackBtn");
        }
        
    }
}
