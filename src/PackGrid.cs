/*
 * Manages gift packing for the bag. It rebuilds the bag's gift buttons from
 * InventoryGiftGrid.gridID, keeps each slot's plain sprite name or packed box name in
 * PickGiftList, charges PackMoney to pack the slot chosen in NowGiftNumber, and saves PickGiftList
 * as JSON to pickgrid.txt in the persistent data path. Entry i of PickGiftList is read against
 * child i of PickUIBagGift, so the list and the bag order must stay in step; ShopItemDes appends
 * to this list on every purchase.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PackGrid : MonoBehaviour
{
	InventoryGiftGrid inventoryGiftGrid;
	public Transform PickUIBagGift;
	public GameObject PickGift;
	public GameObject GiftImg;
	public GameObject ShopUI;
	/// <summary>
	/// -1 means no slot is selected; PickGiftBtn rejects that case and resets to -1 after a
	/// successful pack.
	/// </summary>
	public int NowGiftNumber;
	GameObject PickBox;
	public List<string> PickGiftList = new List<string>();
	/// <summary>
	/// Cost of one packing, checked against and subtracted from the current money.
	/// </summary>
	int PackMoney = 300;
	public GameObject AlreadyPickUI;
	public GameObject Canvas;
	Money money;
	public Material m;
	JsonWriter jsonwriter = new JsonWriter();
	ItemInventory iteminventory;
	// Use this for initialization
	void Start ()
	{
		iteminventory = new ItemInventory();
		jsonwriter.PrettyPrint = true;
		jsonwriter.IndentValue = 4;
		inventoryGiftGrid = GetComponent<InventoryGiftGrid> ();
		money =Canvas.GetComponent<Money>();
		NowGiftNumber = -1;
	}

	//建立包裝禮物箱
	public void InstantiateBagGift ()
	{
		int BagCount = inventoryGiftGrid.gridID.Count;
		int Count = PickUIBagGift.childCount;

		//刪除背包內原有的禮物顯示
		for (int i = Count - 1; i > -1; i--) {
			if (PickUIBagGift.GetChild (i).gameObject != null) {
				Destroy (PickUIBagGift.GetChild (i).gameObject);
			}
		}

		//依照實際背包禮物個數生成顯示UI
		for (int i = 0; i < BagCount; i++) {
			GameObject BagGift = Resources.Load<GameObject>
				("Prefab/BagGift/" + inventoryGiftGrid.gridID [i]);
			GameObject BagGiftItem = Instantiate (BagGift);
			BagGiftItem.transform.SetParent (PickUIBagGift);
			BagGiftItem.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			BagGiftItem.AddComponent<Button> ();
			BagGiftItem.AddComponent<PackBag> ();
			BagGiftItem.GetComponent<PackBag> ().number = i;
			//把圖片加入包裝清單
			if (PickGiftList.Count<=i)
			{
				PickGiftList.Add(BagGiftItem.GetComponent<Image>().sprite.name);
			}
			// 如果有緞帶禮物盒須把包裝後的禮物圖顯示上去
			if (PickGiftList [i].Contains ("RibBox"))
			{
				BagGiftItem.GetComponent<Image> ().enabled = false;
				Transform Content = BagGiftItem.transform;
				GameObject PickBox = Instantiate (Resources.Load ("Prefab/PackGift/" + PickGiftList [i])) as GameObject;
				PickBox.transform.SetParent (Content);
				PickBox.transform.localPosition=new Vector3(0,0,-30);
				PickBox.transform.localPosition = Vector3.zero;
				BagGiftItem.GetComponent<PackBag>().PickBox = PickBox;

			}
		}

	}

	//包裝進禮物盒的的按鈕
	public void PickGiftBtn ()
	{
		// The box and ribbon sprite names come from PickGift's first two children; joined, for
		// example "A" + "B" gives "AB", they name the packed prefab and the value stored for the
		// slot.
		string GiftBoxName =PickGift.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite.name;
		string RibonName = PickGift.transform.GetChild (1).gameObject.GetComponent<Image> ().sprite.name;
		// Refreshes NowMiney_int before the money comparisons below.
		money.NowMoney();
		if (NowGiftNumber == -1)
		{
			AlreadyPickUI.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Text>().text = "尚未選擇禮物";
			AlreadyPickUI.SetActive(true);
		}
		else if(PickGiftList[NowGiftNumber]!= GiftBoxName + RibonName &&money.NowMiney_int>=PackMoney)
		{
			money.ChangeMoney=money.NowMiney_int-PackMoney;
			money.ChangeMoneyToUI();
			GameObject PickBagGift = PickUIBagGift.GetChild (NowGiftNumber).gameObject;
			PickBagGift.GetComponent<Image> ().enabled = false;
			PickBox = Resources.Load ("Prefab/PackGift/" + GiftBoxName + RibonName) as GameObject;
			PickBagGift.GetComponent<PackBag>().PickBox = PickBox;
			GameObject gift = Instantiate (PickBox);
			gift.transform.SetParent (PickBagGift.transform);
			gift.transform.localPosition = new Vector3 (0, 0, -30);
			PickGiftList[NowGiftNumber] = GiftBoxName + RibonName;
			NowGiftNumber = -1;
			// PackageBool.PackageAnimBool sets this Animator flag back to false.
			ShopUI.GetComponent<Animator>().SetBool("Package", true);
		}
		else if (PickGiftList[NowGiftNumber]== GiftBoxName + RibonName)
		{
			GiftImg.GetComponent<Image>().material=null;
			AlreadyPickUI.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Text>().text = "該禮物已包裝完成";
			AlreadyPickUI.SetActive(true);
		}
		else if (money.NowMiney_int <PackMoney)
		{
			AlreadyPickUI.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Text>().text = "金額不足";
			AlreadyPickUI.SetActive(true);
		}
	}

	/// <summary>
	/// 包裝類的轉json
	/// </summary>
	public void PickToJson()
	{
		//放禮物的背包清單
		iteminventory.PickGrid = new PickGrid[PickGiftList.Count];
        //一一放入背包裡
		for (int i = 0; i < PickGiftList.Count; i++)
		{
			iteminventory.PickGrid[i] = new PickGrid();
			iteminventory.PickGrid[i].PickGridString = PickGiftList[i].ToString();
		}
		print("包裝類已寫入");
		// Clears the writer so each save starts fresh output instead of adding to the previous
		// JSON.
		jsonwriter.Reset();
		JsonMapper.ToJson(iteminventory, jsonwriter);
		// The file is overwritten on every call.
		File.WriteAllText(Application.persistentDataPath + "/pickgrid.txt", jsonwriter.ToString());
	}
}
