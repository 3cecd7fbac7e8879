/*
 * Drives one shop slot. OpenBuyUI shows the item's name and description and starts the Fluttering
 * animation; Buyitem checks bag space and money, charges the price, adds the item to the bag and
 * to PackGrid.PickGiftList; CloseItemImg then marks the slot sold in
 * ShopInventory.ListShopItemIsExist. NowShopItemNumber is the slot's index into ShopInventory's
 * lists, and ThisItemId holds the item shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is used to provide purchase functions, UI display, and stock product logic.
/// </summary>
public class ShopItemDes : MonoBehaviour {
	public int NowShopItemNumber;//現在的禮物編號
	ShopItemDataBase shopitemdatabase;
	InventoryGiftGrid BuyShopItemG;
	PackGrid PackGrid;
	ShopItemJson itemToAdd;
	ShopInventory shopinventory;
	string ThisItemSprite;	//這是什麼圖片
	public int ThisItemId;	//這是什麼道具
	public Text Itemname;	//道具名稱
	public Text itemdes;	//道具描述
	public GameObject NowItem;	//目前道具
	public bool ShopUIOpen=false;
	public GameObject InventoryItemGridO;	//道具面板
	public GameObject MoneyNot;		//錢不足面板
	int NowBagNumber;	//現在背包數字
	public GameObject Canvas;
	private Animator animator;

	void Awake()
	{
		animator=GetComponent<Animator>();
		BuyShopItemG = InventoryItemGridO.GetComponent<InventoryGiftGrid>();
		PackGrid = InventoryItemGridO.GetComponent<PackGrid>();
		shopitemdatabase = Canvas.GetComponent<ShopItemDataBase>();
		shopinventory = Canvas.GetComponent<ShopInventory>();
	}

	// Use this for initialization
	void Start ()
	{
		
		// A slot already marked sold turns itself off so it stays hidden.
		if (shopinventory.ListShopItemIsExist[NowShopItemNumber]==false)
		{
			gameObject.SetActive(false);
		}
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}


	/// <summary>
	/// 拿商店道具職
	/// </summary>
	public void TakeShopItemID()
	{
		itemToAdd = shopitemdatabase.FetchShopItemByID(shopinventory.ListShopItem[NowShopItemNumber]);
		ThisItemId = itemToAdd.ID;
		animator.SetBool("Fluttering",false);
		ShopUIOpen = false;
		Itemname.text=null;
		itemdes.text=null;
	}

	public void OpenBuyUI(int ShopNumber)
	{
		ShopUIOpen = true;
		NowBagNumber = ShopNumber;
		itemToAdd = shopitemdatabase.FetchShopItemByID(ThisItemId);
		Itemname.text = itemToAdd.Name.ToString();
		itemdes.gameObject.GetComponent<Text>().text = itemToAdd.Description.ToString();
		animator.SetBool("Fluttering", true);
	}

	public void Buyitem()
	{
		// A purchase goes ahead only after OpenBuyUI, which also loads itemToAdd.
		if (ShopUIOpen == true)
		{
			if(BuyShopItemG.BagGiftJFull())
			{
				GameObject.Find("BagFullUI").SetActive(true);
			}
			else
			{
				Canvas.GetComponent<Money>().NowMoney();
				//取得現在金額
				int NowMoney = Canvas.GetComponent<Money>().NowMiney_int;
				//扣除道具價錢
				NowMoney -= itemToAdd.Price;
				//判斷錢是否不足
				if (NowMoney < 0)
				{
					// With 250 held and a price of 300, NowMoney is -50, so only this panel opens
					// and nothing is charged.
					MoneyNot.SetActive(true);
				}
				else
				{
					ShopUIOpen = false;
					print("購買的道具：" + itemToAdd.Name);
					NowItem = Resources.
							Load<GameObject>("Prefab/BagGift/" + itemToAdd.Slug);
					//讓商店背包道具數列更動+為Shop專用
					Canvas.GetComponent<Money>().ChangeMoney = NowMoney;
					Canvas.GetComponent<Money>().ChangeMoneyToUI();
					//實際背包添加道具
					BuyShopItemG.AddBagItem(NowItem, ThisItemId);
					//攪濁包裝系統
					PackGrid.PickGiftList.Add(NowItem.GetComponent<Image>().sprite.name);
					CloseItemImg();
				}
			}
		}
	}
	//關閉道具貨品
	void CloseItemImg()
	{
		animator.SetBool("Fluttering", false);
		shopinventory.ListShopItemIsExist[NowShopItemNumber] = false;
		// The price label is found by name using the number passed to OpenBuyUI.
		GameObject Shopbody = GameObject.Find("Price_" + NowBagNumber);
		Shopbody.SetActive(false);
		gameObject.SetActive(false);
		Itemname.text=null;
		itemdes.text = null;
	}

	public void CloseOtherShopItem()
	{
		ShopUIOpen = false;
		animator.SetBool("Fluttering", false);

	}
}
