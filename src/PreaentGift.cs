/*
 * Handles handing a picked gift from the bag to the current NPC and scoring it. SendGiftBtn checks
 * the bags and the chosen slot, then calls SendGiftUI. SendGiftUI builds the scene from the NPC's
 * JSON (background, NPC prefab, talk box, gift prefab) and calls CalculateScore. The score is
 * shown, stored in Singleton.AddGameScore and passed to NPCTalkCon to pick the NPC's reply.
 * CalculateScore sets IsThisNPCGift, so NPCTalkCon must run after it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreaentGift : MonoBehaviour
{
    /// <summary>
    /// The three grids come from this object in Awake; the three databases and LevelNPC come from
    /// Canvas, so Canvas must be assigned before Awake runs.
    /// </summary>
    private InventoryItemGrid inventoryItemGrid;
    private InventoryGiftGrid inventoryGiftGrid;
    private PackGrid packgrid;
    private bool BagGift;
    private string PickPresGift;
    /// <summary>
    /// Matches the five type fields compared in CalculateScore, so NPCjsondata["LikeGift"] needs at
    /// least five entries.
    /// </summary>
    private int TypeTotal = 5;
    public GameObject GiftisnotPick;
    public GameObject PickGiftScoreUI;
    public GameObject SendGiftBG;
    public Transform PickGiftNPCIns;
    public Transform Gift;
    public Text Score;
    public Text NPCtalk;

    public GameObject TalkBox;
    public GameObject TalkBox13_14;

    public GameObject Canvas;
    private NPCGiftDataBase npcgiftdatabase;
    private ShopItemDataBase shopitemdatabase;
    private LevelNPC levelnpc;
    private LitJson.JsonData NPCjsondata;

    /// <summary>
    /// Set by CalculateScore and read by NPCTalkCon; it is true when the gift is one this NPC has
    /// given.
    /// </summary>
    private bool IsThisNPCGift;

    public GameObject BagFullUI;
    private void Awake()
    {
        inventoryItemGrid = GetComponent<InventoryItemGrid>();
        inventoryGiftGrid = GetComponent<InventoryGiftGrid>();
        packgrid = GetComponent<PackGrid>();
        npcgiftdatabase = Canvas.GetComponent<NPCGiftDataBase>();
        shopitemdatabase = Canvas.GetComponent<ShopItemDataBase>();
        levelnpc = Canvas.GetComponent<LevelNPC>();
    }


    //按送出禮物
    public void SendGiftBtn()
    {
        // A gift grid or item grid whose ID list is as long as its slot list counts as full, so
        // nothing is sent.
        if (inventoryGiftGrid.gridID.Count == inventoryGiftGrid.grid.Count || inventoryItemGrid.Itemgridid.Count == inventoryItemGrid.ItemGrid.Count)
        {
            BagFullUI.SetActive(true);
            return;
        }

        // Singleton.PickGiftNumber is 1-based. The slot holds a gift when its first child has any
        // children.
        BagGift = inventoryGiftGrid.grid[Singleton.PickGiftNumber-1].gameObject.transform.GetChild(0).childCount > 0;

        if (BagGift)
        {
            // Keeps the gift prefab name for SendGiftUI, which spawns it, and for the colour check
            // in CalculateScore.
            PickPresGift = packgrid.PickGiftList[Singleton.PickGiftNumber - 1];
            if (Singleton.BagItemObject != null)
            {
                print("刪除贈送出去的禮物:   " +Singleton.BagItemObject.transform.GetChild(0).gameObject);
                Destroy(Singleton.BagItemObject.transform.GetChild(0).gameObject);
            }
            PickGiftScoreUI.SetActive(true);
            SendGiftUI();
        }
        else
        {
            GiftisnotPick.SetActive(true);
        }
    }

    private void SendGiftUI()
    {
        NPCjsondata = levelnpc.NPCJson;
        SendGiftBG.GetComponent<Image>().sprite = Resources.Load<Sprite>("Level_BG/" + NPCjsondata["NPCBG"]);

        //生成NPC
        if (PickGiftNPCIns.childCount>0) Destroy(PickGiftNPCIns.GetChild(0).gameObject);
        // The NPC number is added after "NPC_0", so NPCNumberMath 3 loads "NPC_03" and 13 loads
        // "NPC_013".
        var NPCPrefab = Instantiate(Resources.Load<GameObject>("Prefab/NPC/NPC_0"+ Singleton.NPCNumberMath));
         NPCPrefab.transform.SetParent(PickGiftNPCIns);
         NPCPrefab.transform.localPosition = new Vector3(0f, 0f, -30f);
        NPCPrefab.transform.localScale = new Vector3(1f, 1f, 1f);

        //TalkBox
        if (Singleton.NPCNumberMath == 13 || Singleton.NPCNumberMath == 14)
        {
            TalkBox.SetActive(false);
            TalkBox13_14.SetActive(true);           
        }
        else 
        {
            TalkBox.SetActive(true);
            TalkBox13_14.SetActive(false);
        }
        //生成禮物
        var Pres = Instantiate(Resources.Load("Prefab/PackGift/" + PickPresGift) as GameObject);
        // Tilts the gift 30 degrees around the z axis.
        Pres.transform.Rotate(0, 0, 30);
        Pres.transform.SetParent(Gift);
        Pres.transform.localPosition = new Vector3(0f, 0f, -30f);

        int AddScore = CalculateScore();
        Singleton.AddGameScore = AddScore;
        if (AddScore > 0)
        {
            // Negative values already carry a minus sign from ToString, so only positive scores
            // get the " + " prefix.
            Score.text = " + " + AddScore.ToString();
        }
        else if (AddScore< 0) 
        {
            Score.text = AddScore.ToString();
        }
        else 
        {
            Score.text = "居然是0分！？";
        }
        print("加 " + AddScore + "分");
        NPCTalkCon(AddScore);

    }
    /// <summary>
    /// Rules run in a fixed order, and later ones can override earlier ones. Each type match adds 2
    /// (at most 10). Each liked entry matching the slug adds the same random bonus. A hated match
    /// resets the total to -50. Each colour match adds 5. A match in SendGift_Good resets it to 0.
    /// Example: two type matches (4), a liked match with bonus 17 and one colour match give 4 + 17
    /// + 5 = 26.
    /// </summary>
    private int CalculateScore()
    {
        IsThisNPCGift = false;
        string PickGift = inventoryGiftGrid.gridID[Singleton.PickGiftNumber - 1];
        print("送出   "+PickGift);
        int PickGiftIDnumber = inventoryGiftGrid.gridIDID[Singleton.PickGiftNumber - 1];
        int Score = 0;
        int likeTotal = NPCjsondata["Gift_like"].Count;
        int hateTotal = NPCjsondata["Gift_hate"].Count;
        int ColorTotal= NPCjsondata["Gift_Color"].Count;
        int SendTotal = NPCjsondata["SendGift_Good"].Count;
        bool[] TypeContain= new bool[TypeTotal];

        string FGift;

        // Gift IDs containing "Item" are looked up in the shop database. All other IDs are looked
        // up in the NPC gift database.
        if (PickGift.Contains("Item"))
        {
            ShopItemJson GiftData = shopitemdatabase.FetchShopItemByID(PickGiftIDnumber);
            print("這禮物從商城來的:  " + GiftData.Slug);
            FGift = GiftData.Slug;
            // Each type value is turned into a string and must equal the NPC's TypeGift text at
            // the same index.
            TypeContain[0] = (GiftData.TypePractical).ToString().CompareTo(NPCjsondata["LikeGift"][0]["TypeGift"].ToString()) == 0;
            TypeContain[1] = (GiftData.TypeFood).ToString().CompareTo(NPCjsondata["LikeGift"][1]["TypeGift"].ToString()) == 0;
            TypeContain[2] = (GiftData.TypeCommemorate).ToString().CompareTo(NPCjsondata["LikeGift"][2]["TypeGift"].ToString()) == 0;
            TypeContain[3] = (GiftData.TypeNoble).ToString().CompareTo(NPCjsondata["LikeGift"][3]["TypeGift"].ToString()) == 0;
            TypeContain[4] = (GiftData.TypeStrange).ToString().CompareTo(NPCjsondata["LikeGift"][4]["TypeGift"].ToString()) == 0;
        }
        else
        {
            NPCGiftJson GiftData = npcgiftdatabase.FetchNPCGiftByID(PickGiftIDnumber);
            print("這禮物從NPC來的" + GiftData.Slug);
            FGift = GiftData.Slug;
            TypeContain[0] = (GiftData.TypePractical).ToString().CompareTo(NPCjsondata["LikeGift"][0]["TypeGift"].ToString()) == 0;
            TypeContain[1] = (GiftData.TypeFood).ToString().CompareTo(NPCjsondata["LikeGift"][1]["TypeGift"].ToString()) == 0;
            TypeContain[2] = (GiftData.TypeCommemorate).ToString().CompareTo(NPCjsondata["LikeGift"][2]["TypeGift"].ToString()) == 0;
            TypeContain[3] = (GiftData.TypeNoble).ToString().CompareTo(NPCjsondata["LikeGift"][3]["TypeGift"].ToString()) == 0;
            TypeContain[4] = (GiftData.TypeStrange).ToString().CompareTo(NPCjsondata["LikeGift"][4]["TypeGift"].ToString()) == 0;
        }
        for (int i = 0; i < TypeTotal; i++)
        {
            if (TypeContain[i])
            {
                Score += 2;
            }
        }
        print("加完五大類:  " + Score);
        // The int overload excludes the upper bound, so the bonus is 15 to 19. It is drawn once
        // for all liked matches.
        int RanNum = Random.Range(15, 20);
        //喜歡
        for (int i = 0; i < likeTotal; i++)
        {
            bool SpecificGift = NPCjsondata["Gift_like"][i]["LikeGiftSprite"].Equals(FGift);
            if (SpecificGift)
            {
                Score += RanNum;
            }
        }
        print("加完指定喜歡:  " + Score);
        //討厭
        for (int i = 0; i < hateTotal; i++)
        {
            bool SpecificGift = NPCjsondata["Gift_hate"][i]["hateGiftSprite"].Equals(FGift);
            if (SpecificGift)
            {
                // Drops everything added so far, so any hated match gives exactly -50 before
                // colours.
                Score = 0;
                Score -= 50;
            }
        }
        print("扣完討厭:  " + Score);
        //色彩
        for (int i = 0; i < ColorTotal; i++)
        {
            string CmpColor= NPCjsondata["Gift_Color"][i]["ColorSprite"].ToString();
            // The colour is matched as a substring of the prefab name, not the slug. Because this
            // runs after the hate rule, a hated gift with one colour match ends at -45.
            bool ColorMatch = PickPresGift.Contains(CmpColor);
            if (ColorMatch)
            {
                 Score += 5;
            }

        }
        print("加完顏色:  " + Score);

        //檢查是不是這NPC近期送過的
        for (int i = 0; i < SendTotal; i++)
        {
            bool SendNPC = NPCjsondata["SendGift_Good"][i]["Send_Gift_Sprite"].Equals(FGift);
            if (SendNPC)
            {
                // Runs last, so a gift this NPC gave scores 0 whatever the other rules added.
                Score = 0;
                IsThisNPCGift = true;
            }
        }
        print("判斷是不是此NPC送過的: " + Score);

        return Score;
    }

    /// <summary>
    /// Each branch shows the first line of the matching JSON list. Example: 26 picks
    /// Said_ReceiveGift_25, and 15 to 24 pick Said_ReceiveGift_15_24.
    /// </summary>
    private void NPCTalkCon(int AddScore)
    {
          if (AddScore >= 25)  //非常喜歡
          {
            NPCtalk.text = NPCjsondata["Said_ReceiveGift_25"][0]["Said_Success"].ToString();
          }
          else if (AddScore < 25 && AddScore >= 15) //有點喜歡
          {         
          NPCtalk.text = NPCjsondata["Said_ReceiveGift_15_24"][0]["Said_Success"].ToString();
          }
          else if (AddScore < 15 && AddScore > 0) //一般般
          {
             NPCtalk.text = NPCjsondata["Said_ReceiveGift_0_14"][0]["Said_Success"].ToString();
          }
          else if (AddScore <= 0 && !IsThisNPCGift) //討厭
          {
             // A gift the NPC gave also scores 0, so it is excluded here and falls through to
             // Said_GiftIsMine.
             NPCtalk.text = NPCjsondata["Said_ReceiveGift_-1"][0]["Said_Success"].ToString();
         }
        else if (IsThisNPCGift )
        {
            NPCtalk.text = NPCjsondata["Said_GiftIsMine"][0]["Said_Success"].ToString();
        }
    }


}
