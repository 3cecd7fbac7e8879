/*
 * Loads two JSON arrays of gift items from StreamingAssets (ItemGrid_NPC.txt and TPGrid_NPC.txt)
 * in Awake and turns each record into an NPCGiftJson. The records go into two separate lists,
 * which the Fetch methods search by ID, slug or Unity object name. Lookups by slug only search the
 * first list. Every lookup walks its list in order, returns the first match and returns null when
 * nothing matches. The lists are filled in Awake, so other scripts can query them from their own
 * Start onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class NPCGiftDataBase : MonoBehaviour
{
    //存取道具的物件陣列
    private JsonData ItemGrid,ItemGrid02;

    //清單
    private List<NPCGiftJson> NPCGiftdata = new List<NPCGiftJson>();
    private List<NPCGiftJson> NPCTPGiftdata = new List<NPCGiftJson>();
    private void Awake()
    {
        print("UNITY_ANDROID");
        // Both files are loaded and parsed before either list is built, because each build method
        // reads the JsonData that Browe stored.
        Browe(1);
        Browe(2);
        NPCGiftJsonAddToString();
        NPCTPGiftJsonAddToString();
    }

    void Start()
    {
        
    }

    //安卓System.IO沒有權限讀取需要使用
    private void Browe(int number)
    {
       switch (number)
       {
       
       case 1:
           WWW www = GET(Application.streamingAssetsPath + "/ItemGrid_NPC.txt");
           ItemGrid = JsonMapper.ToObject(www.text);
       break;

       case 2:
           WWW tpgrid = GET(Application.streamingAssetsPath + "/TPGrid_NPC.txt");
           ItemGrid02 = JsonMapper.ToObject(tpgrid.text);
       break;


       }
    }

    private WWW GET(string url)
    {
        var www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        while (!www.isDone)
        {

        }
        return www;
    }
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }
    //把道具都加到清單裡面
    private void NPCGiftJsonAddToString()
    {
        // Each record must have all fifteen keys, with the JSON type its cast expects (int, bool
        // or string); otherwise the lookup or the cast throws and the list stays partly filled.
        for (int i = 0; i < ItemGrid.Count; i++)
        {
            NPCGiftdata.Add
                (
                new NPCGiftJson
                (
                  (int)ItemGrid[i]["id"],
                  ItemGrid[i]["name"].ToString(),
                  ItemGrid[i]["description"].ToString(),
                  (int)ItemGrid[i]["price"],
                  ItemGrid[i]["slug"].ToString(),
                  (bool)ItemGrid[i]["Gift"],
                  (bool)ItemGrid[i]["other"],

                  (int)ItemGrid[i]["sellprice"],
                  (bool)ItemGrid[i]["typePractical"],
                  (bool)ItemGrid[i]["typeFood"],
                  (bool)ItemGrid[i]["typeCommemorate"],
                  (bool)ItemGrid[i]["typeNoble"],
                  (bool)ItemGrid[i]["typeStrange"],

                  (bool)ItemGrid[i]["GiftBox"],
                  (bool)ItemGrid[i]["Ribbon"]
                )

            );

        }

    }

    /// <summary>
    /// It reads the same fifteen keys as the method above, but from ItemGrid02 into NPCTPGiftdata.
    /// </summary>
    private void NPCTPGiftJsonAddToString()
    {
        for (int i = 0; i < ItemGrid02.Count; i++)
        {
            NPCTPGiftdata.Add
                (
                new NPCGiftJson
                (
                  (int)ItemGrid02[i]["id"],
                  ItemGrid02[i]["name"].ToString(),
                  ItemGrid02[i]["description"].ToString(),
                  (int)ItemGrid02[i]["price"],
                  ItemGrid02[i]["slug"].ToString(),
                  (bool)ItemGrid02[i]["Gift"],
                  (bool)ItemGrid02[i]["other"],

                  (int)ItemGrid02[i]["sellprice"],
                  (bool)ItemGrid02[i]["typePractical"],
                  (bool)ItemGrid02[i]["typeFood"],
                  (bool)ItemGrid02[i]["typeCommemorate"],
                  (bool)ItemGrid02[i]["typeNoble"],
                  (bool)ItemGrid02[i]["typeStrange"],

                  (bool)ItemGrid02[i]["GiftBox"],
                  (bool)ItemGrid02[i]["Ribbon"]
                )

            );

        }

    }

    //用道具ID來抓道具
    public NPCGiftJson FetchNPCGiftByID(int id)
    {
        // IDs are not checked for uniqueness, so a duplicate ID returns the earlier record.
        for (int i = 0;i<NPCGiftdata.Count;i++)
        {
            if (NPCGiftdata[i].ID == id)
            {
                return NPCGiftdata[i];
            }
        }
        return null;
    }

    public NPCGiftJson FetchNPCTPGiftByID(int id)
    {
        for (int i = 0; i < NPCTPGiftdata.Count; i++)
        {
            if (NPCTPGiftdata[i].ID == id)
            {
                return NPCTPGiftdata[i];
            }
        }
        return null;
    }

    //用道具圖片名稱來抓道具資料
    public NPCGiftJson FetchNPCGiftBySprite(string ItemSprite)
    {
        for (int i = 0; i < NPCGiftdata.Count; i++)
        {
            // Both sides are trimmed, so a slug with stray spaces in the file still matches.
            if (NPCGiftdata[i].Slug.Trim() == ItemSprite.Trim())
            {
                return NPCGiftdata[i];
            }
        }
        return null;
    }

    public NPCGiftJson FetchNPCGiftBySpriteThree(string ItemSprite)
    {
        for (int i = 0; i < NPCGiftdata.Count; i++)
        {
            // This matches the text Unity gives an instantiated RectTransform: slug "Cup" matches
            // "Cup(Clone) (UnityEngine.RectTransform)". Only the argument is trimmed.
            if (NPCGiftdata[i].Slug +"(Clone) (UnityEngine.RectTransform)" == ItemSprite.Trim())
            {
                return NPCGiftdata[i];
            }
        }
        return null;
    }

    public NPCGiftJson FetchNPCGiftBySpriteFour(string ItemSprite)
    {
        for (int i = 0; i < NPCGiftdata.Count; i++)
        {
            // An exact match with no trimming: slug "Cup" matches only "Cup
            // (UnityEngine.GameObject)".
            if (NPCGiftdata[i].Slug + " (UnityEngine.GameObject)" == ItemSprite)
            {
                return NPCGiftdata[i];
            }
        }
        return null;
    }
}

//NPC送禮所需物品
public class NPCGiftJson
{
    public int ID { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int Price { get; set; }

    public string Slug { get; set; }

    //圖片路徑執行時才抓以反序列化不會保存
    public Sprite sprite { get; set; }

    public bool Gift { get; set; }

    public bool Other { get; set; }

    public int Sellprice { get; set; }

    public bool TypePractical { get; set; }

    public bool TypeFood { get; set; }

    public bool TypeCommemorate { get; set; }

    public bool TypeNoble { get; set; }

    public bool TypeStrange { get; set; }

    public bool GiftBox { get; set; }

    public bool Ribbon { get; set; }


    //建構式
    public NPCGiftJson(int id, string name, string description,int price, string slug,
        bool Gift, bool other, int sellprice, bool typepractical,bool typefood,bool typecommemorate, bool typenoble,bool typestrange,
        bool giftbox,bool ribbon)
    {
        this.ID = id;

        this.Name = name;

        this.Description = description;

        this.Price = price;

        this.Slug = slug;
        // The sprite is loaded from Resources/NPCGift using the slug as its name, and is null if
        // no such sprite exists.
        sprite = Resources.Load<Sprite>("NPCGift/" + slug);

        this.Gift = Gift;

        this.Other = other;

        this.Sellprice = sellprice;

        this.TypePractical = typepractical;

        this.TypeFood = typefood;

        this.TypeCommemorate = typecommemorate;

        this.TypeNoble = typenoble;

        this.TypeStrange = typestrange;

        this.GiftBox = giftbox;

        this.Ribbon = ribbon;
    }

    public NPCGiftJson()
    {
        // ID -1 marks a record that was built without data.
        this.ID = -1;
    }
}
