using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;

/// <summary>
/// This class is used to read Shopitemdata.
/// </summary>
public class ShopItemDataBase : MonoBehaviour
{

	List<ShopItemJson> shopitemdata=new List<ShopItemJson>();
	public JsonData ShopItemJson;
	// Use this for initialization
	void Awake ()
	{
	    #if UNITY_EDITOR_WIN
	        print("UNITTY_EDITIOR_WIN");
	    #endif
        #if UNITY_EDITOR
	        print("UNITY_EDITOR");
        #endif
        #if UNITY_ANDROID
            print("UNITY_ANDROID");
        #endif
        Browe();
        JsonAddToString();
	}
	
	void Start() {
    }

	void Browe()
	{
		//獲取Stream Assets的路徑，資料庫為Json檔，不是文字檔嚕
		WWW www = GET(Application.streamingAssetsPath + "/ShopItem.txt");
		//讀出來結束也讀取完畢，整個Json檔讀取完畢
		ShopItemJson= JsonMapper.ToObject(www.text);
	}

	//取得檔案
	WWW GET(string url)
	{
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
		while (!www.isDone)
		{ }
		return www;
	}
	//等取得檔案
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
	}


	/// <summary>
	/// 把Json讀出來的資料丟進string列表裡面
	/// </summary>
	private void JsonAddToString()
	{
		for(int i=0;i<ShopItemJson.Count;i++)
		{
			shopitemdata.Add(new ShopItemJson((int)ShopItemJson[i]["id"],ShopItemJson[i]["name"].ToString(),
			    ShopItemJson[i]["description"].ToString(),(int)ShopItemJson[i]["price"],ShopItemJson[i]["slug"].ToString(),
				(bool)ShopItemJson[i]["Gift"],(bool)ShopItemJson[i]["other"],
				(int)ShopItemJson[i]["sellprice"],(bool)ShopItemJson[i]["typePractical"],(bool)ShopItemJson[i]["typeFood"],(bool)ShopItemJson[i]["typeCommemorate"],(bool)ShopItemJson[i]["typeNoble"],(bool)ShopItemJson[i]["typeStrange"],(bool)ShopItemJson[i]["GiftBox"],(bool)ShopItemJson[i]["Ribbon"])); 
        }

	}
	/// <summary>
	/// 找id
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public ShopItemJson FetchShopItemByID (int id)
	{
		for (int i = 0; i < shopitemdata.Count; i++)
		{
			if (shopitemdata[i].ID==id)
			{
				return shopitemdata [i];
			}
		}
		return null;
	}

	//用背包找道具的圖檔
	public ShopItemJson FetchShopItemBySprite(string ItemSprite)
	{
		for (int i = 0; i < shopitemdata.Count; i++)
        {
			if (string.CompareOrdinal(shopitemdata[i].Slug,ItemSprite)==0)
            {
                return shopitemdata[i];
            }
        }
        return null;	
	}
}



public class ShopItemJson {
	//道具屬性
	public int ID { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public int Price { get; set; }
	public string Slug { get; set; }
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

	//使用類時創建對象
	public ShopItemJson(int id, string name, string description, int price, string slug,
		bool Gift,bool other,int sellprice,bool typepractical ,bool typefood,bool typecommemorate,bool typenoble,bool typestrange,bool giftbox,bool ribbon)
	//強制填入資料的預設值
	{
		this.ID = id ;
		this.Name = name;
		this.Description = description;
		this.Price = price;
		this.Slug = slug;
		this.sprite = Resources.Load<Sprite>("ShopItem/" + slug);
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

	public ShopItemJson()
	{
		this.ID = -1;
	}
}
