/*
 * Fills three shop slots with distinct random items drawn from the current map's list, shows their
 * sprites and prices, and stores the chosen item IDs and availability flags in ListShopItem and
 * ListShopItemIsExist, which ShopItemDes reads. Start rolls a free stock when
 * Singleton.IsFirstOpen is set, ShopItemRandomMoney charges 100 before rolling again, and
 * JsonToShopItem redraws the slots from lists already filled. Item data comes from
 * ShopItemDataBase, and each sprite is picked by item ID from the array loaded from
 * ShopItem/O_Item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
///  This class is used to provide daily purchase and calibration of store UI changes.
/// </summary>
public class ShopInventory : MonoBehaviour {


	public Image ShopNPC;		//現代商店的NPC圖片
	UnityEngine.Object[] ItemSprites;	//道具圖片
	UnityEngine.Object[] ShopBossSprites;//現代商店的老闆圖片
	ShopItemDataBase shopitemdatabase;	//道具資料庫
	int ShopItemRandomNumber;	//產生隨機數
	ArrayList ShopItemFinalNumber;	//最後的道具數字
	public GameObject Money;	//錢
	public GameObject MoneyNot;	//金額不足面板
	Money money;
	/// <summary>
	/// Index j of itemitem, price, ListShopItem and ListShopItemIsExist all describe the same slot.
	/// </summary>
	public GameObject[] itemitem=new GameObject[3];	//道具欄位
	public GameObject[] price=new GameObject[3];	//道具價錢
	int ShopItemTotal = 3;//x個道具
	/// <summary>
	/// Its length of 3 sets how many slots ShopItemRandom fills.
	/// </summary>
	int[] ShopItemCount = new int[3];//道具數字存檔
	public List<int> ListShopItem=new List<int>();//新的道具數字存檔有被買的會顯示-1
	public List<bool> ListShopItemIsExist=new List<bool>();//物品是否存在
	public List<int>ShopItemName0=new List<int>();//0到4號的Map商店物品列表
	public List<int>ShopItemName1=new List<int>();
	public List<int>ShopItemName2=new List<int>();
	public List<int>ShopItemName3=new List<int>();
	public List<int>ShopItemName4=new List<int>();
	private bool isRangeFinish;		//是否turn
	int NowMoney;		//現在金額
	int NowMapNumber;	//現在地圖數字
	int ShopItemList;	//商店依地圖分類的道具數列表

	void Awake()
	{
		shopitemdatabase=GetComponent<ShopItemDataBase>();
		money =GetComponent<Money>();
		// ItemSprites is indexed by item ID, so the loaded order must line up with the IDs in the
		// database.
		ItemSprites=Resources.LoadAll<Sprite>("ShopItem/O_Item");
		ShopBossSprites=Resources.LoadAll<Sprite>("NPC/ShopBoss");
	}

	// Use this for initialization
	void Start ()
	{
		//判斷是否第一次遊戲初始化
		if (Singleton.IsFirstOpen==true)
		{
			ShopItemRandom();	//道具隨機產生(但遊戲開始就不會扣錢)
			if (isRangeFinish==true)
			{
				itemitem[0].GetComponent<ShopItemDes>().ThisItemId=ListShopItem[0];	//因為遊戲剛開始不用扣錢，所以直接增加道具ID
				itemitem[1].GetComponent<ShopItemDes>().ThisItemId=ListShopItem[1];
				itemitem[2].GetComponent<ShopItemDes>().ThisItemId=ListShopItem[2];
				isRangeFinish = false;
			}
			else
			{
				print("不是第一次開啟遊戲，所以不自動產生商品");
			}
		}
		// ShopBossSprites is indexed by map number, so it needs at least NowMapNumber + 1 sprites.
		ShopNPC.sprite = (Sprite)ShopBossSprites[Singleton.NowMapNumber];	//現代商店的boss換掉圖片
	}

	/// <summary>
	/// 換老闆的圖片
	/// </summary>
	public void ChangeShopBossImg()
	{
		ShopNPC.sprite=(Sprite)ShopBossSprites[Singleton.NowMapNumber];
	}

	/// <summary>
	/// 道具隨機產生產生(有要扣錢)
	/// </summary>
	public void ShopItemRandomMoney()
	{
		money.NowMoney();
		NowMoney = money.NowMiney_int;
		//金額是否不足
		if (NowMoney>=100)
		{
			money.ChangeMoney = money.NowMiney_int - 100;		//道具隨機產生(扣錢後)
			money.ChangeMoneyToUI();
			ShopItemRandom();
		}
		else
		{
			MoneyNot.SetActive(true);
		}
	}


	/// <summary>
	/// 道具隨機建立依照Map的不同
	/// </summary>
	void ShopItemRandom()
	{
		ListShopItem.Clear();
		ListShopItemIsExist.Clear();		//確定道具為存在狀態
		NowMapNumber = Singleton.NowMapNumber;		//抓現在的地圖數字
		//地圖狀態轉換道具
		ShopItemRannge(NowMapNumber);
		ShopItemFinalNumber = new ArrayList(ShopItemTotal);
		int j = 0;
		// Draws indexes until three distinct ones are found; with a list of 5, draws 2, 2, 4, 0
		// give slots 2, 4 and 0. The map's list must hold at least three entries, or no third
		// distinct index exists and the loop does not end.
		while (j < ShopItemCount.Length)
		{
			// Random.Range with ints excludes the upper bound, so indexes run from 0 to
			// ShopItemList - 1.
			ShopItemRandomNumber = Random.Range(0, ShopItemList);
			if (ShopItemFinalNumber.Contains(ShopItemRandomNumber) == false)
			{
				ShopItemFinalNumber.Add(ShopItemRandomNumber);
				// MapShopItemList reads the ShopItemRandomNumber just drawn, not its argument, for
				// maps 0 to 4.
				ShopItemCount[j] = MapShopItemList(j);		//分配物品數列
				ListShopItem.Add(ShopItemCount[j]);		//把道具數字增加
				ListShopItemIsExist.Add(true);		//物品已存在
				ShopItemJson shopitem = shopitemdatabase.FetchShopItemByID(ShopItemCount[j]);		//找到該道具Item
				//道具欄位
				itemitem[j].SetActive(true);
				price[j].SetActive(true);
				itemitem[j].GetComponent<Image>().sprite=(Sprite)ItemSprites[shopitem.ID];
				price[j].GetComponent<Text>().text = shopitem.Price.ToString();
				j++;
			}
		}
		// Start checks this flag to copy the new IDs into the slots' ShopItemDes.
		isRangeFinish = true;
	}

	public void JsonToShopItem()
	{
		for (int j = 0; j < ShopItemTotal; j++)
		{
			// Assumes ListShopItem and ListShopItemIsExist already hold three entries each.
			ShopItemJson shopitem = shopitemdatabase.FetchShopItemByID(ListShopItem[j]);
			itemitem[j].GetComponent<Image>().sprite = (Sprite)ItemSprites[shopitem.ID];
			price[j].GetComponent<Text>().text = shopitem.Price.ToString();
			itemitem[j].GetComponent<ShopItemDes>().ThisItemId=shopitem.ID;
			itemitem[j].SetActive(true);
			price[j].SetActive(true);
			// A sold slot keeps its item image but hides its price; ShopItemDes.Start then turns
			// the item itself off.
			if (ListShopItemIsExist[j] == false)
			{
				price[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// 地圖狀態隨機道具範圍轉換，因為道具是依照地圖發生不同變化
	/// </summary>
	/// <param name="MapNumber"></param>
	void ShopItemRannge(int MapNumber)
	{
		// Map numbers outside 0 to 4 leave ShopItemList unchanged.
		switch (MapNumber)
		{
			case 0:
				ShopItemList = ShopItemName0.Count;
				break;
			case 1:
				ShopItemList = ShopItemName1.Count;
				break;
			case 2:
				ShopItemList = ShopItemName2.Count;
				break;
			case 3:
				ShopItemList = ShopItemName3.Count;
				break;
			case 4:
				ShopItemList = ShopItemName4.Count;
				break;
		}
	}

	int MapShopItemList(int i)
	{
		int ShopItemMapRandomNumber;	
		if (NowMapNumber == 0)
		{
			ShopItemMapRandomNumber = ShopItemName0[ShopItemRandomNumber];
			return ShopItemMapRandomNumber;
		}
		else if (NowMapNumber == 1)
		{
			ShopItemMapRandomNumber = ShopItemName1[ShopItemRandomNumber];
			return ShopItemMapRandomNumber;
		}
		else if (NowMapNumber == 2)
		{
			ShopItemMapRandomNumber = ShopItemName2[ShopItemRandomNumber];
			return ShopItemMapRandomNumber;
		}
		else if (NowMapNumber == 3)
		{
			ShopItemMapRandomNumber = ShopItemName3[ShopItemRandomNumber];
			return ShopItemMapRandomNumber;
		}
		else if (NowMapNumber == 4)
		{
			ShopItemMapRandomNumber = ShopItemName4[ShopItemRandomNumber];
			return ShopItemMapRandomNumber;
		}

		// Reached only for map numbers outside 0 to 4, and returns the slot index.
		return i;
	}
}
