/*
 * Drives the map-unlock panels. Each of four lock panels scans the inventory for its own set of
 * ticket items, records which inventory slots hold them, lights the matching slot images and turns
 * that panel's unlock button white or grey. When every required count is met, the unlock method
 * sets the map's flag in Singleton.MapBool, plays an effect, adds a ticket for the current map to
 * the other-item grid, destroys the used items, rearranges both grids a second later and switches
 * maps through MapOpenBoss. The record lists persist between calls and are emptied only by
 * ClearList, which also blackens all slot images. MapOpenBoss hides every lock panel, updates the
 * NPC and shop, stores Singleton.NowMapNumber and shows one map object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapLock : MonoBehaviour {

	/// <summary>
	/// Prefab loaded from Prefab/BagItem for the current map's ticket and handed to AddBagOtherGift
	/// in InsUnLockAnim.
	/// </summary>
	GameObject MapTicketIcon;                       //地圖門票相片
	/// <summary>
	/// Set by TakeTicketsId just before each AddBagOtherGift call.
	/// </summary>
	int TicketsId;                                  //門票ID

	/// <summary>
	/// Every check method reassigns this with GetComponent on this GameObject. The unlock methods
	/// and ArrangeBagItem read it.
	/// </summary>
	public InventoryItemGrid inventoryitemgrid;
	int ItemCount;                                  //數量

	public GameObject Canvas;

	/// <summary>
	/// Set to inventoryitemgrid.ItemGrid during an unlock. The record lists index into it to find
	/// the slots whose first child is destroyed.
	/// </summary>
	List<GameObject> ItemGridGo;            //有門票紀錄的地方
	/// <summary>
	/// Required counts per ticket type. The check methods use them as caps, while UnLockBtn and the
	/// unlock methods require exact equality. They also bound the loops in Loop, so each slot-image
	/// array must be at least as long as the count it is looped with.
	/// </summary>
	int ItemCountOne = 1;
	int ItemCountTwo = 2;
	int ItemCountThree = 3;
	int ItemCountFour = 4;
	//Desert
	List<int> Desert00 = new List<int>();
	List<int> Desert01 = new List<int>();
	List<int> Desert02 = new List<int>();

	public GameObject Desert_LockUI;

	/// <summary>
	/// Lock icons hidden by CloseLock: entries 0–1 for MapBool[0], 2 for MapBool[1], 3–4 for
	/// MapBool[2] and 5 for MapBool[3].
	/// </summary>
	public UnityEngine.UI.Image[] Lock00;

	//Tropical
	List<int> Tropical00 = new List<int>();
	/// <summary>
	/// Tropical00 takes up to four entries, and these lists take up to two each.
	/// </summary>
	List<int> Tropical01 = new List<int>();
	List<int> Tropical02 = new List<int>();
	List<int> Tropical03 = new List<int>();
	List<int> Tropical04 = new List<int>();

	//GameCity
	List<int> GameCity00 = new List<int>();
	/// <summary>
	/// GameCity01 needs three entries; the other GameCity lists need two.
	/// </summary>
	List<int> GameCity01 = new List<int>();
	List<int> GameCity02 = new List<int>();
	List<int> GameCity03 = new List<int>();

	public GameObject GameCity_LockUI;

	//Plateau
	List<int> Plateau00 = new List<int>();
	/// <summary>
	/// Plateau lists take one entry each. Each list lights its own fixed element of PlateauImg00
	/// instead of having an array of its own.
	/// </summary>
	List<int> Plateau01 = new List<int>();
	List<int> Plateau02 = new List<int>();
	List<int> Plateau03 = new List<int>();

	public GameObject Tropical_LockUI;
	public GameObject Plateau_LockUI;
	/// <summary>
	/// MapOpenBoss indexes these from 0 to 4, so at least five entries are needed.
	/// </summary>
	public GameObject[] Map00;

	//門票解鎖按鈕圖片
	//Desert
	public Image DesertUnLockBu;
	/// <summary>
	/// Slot images lit as tickets are recorded, with list entry n lighting element n. Each array
	/// needs as many elements as its list's cap.
	/// </summary>
	public Image[] DesertImg00;
	public Image[] DesertImg01;
	public Image[] DesertImg02;

	//Tropical
	public Image TropicalUnLockBu;
	public Image[] TropicalImg00;
	public Image[] TropicalImg01;
	public Image[] TropicalImg02;
	public Image[] TropicalImg03;
	public Image[] TropicalImg04;

	//GameCity
	public Image GameCityUnLockBu;
	public Image[] GameCityImg00;
	public Image[] GameCityImg01;
	public Image[] GameCityImg02;
	public Image[] GameCityImg03;

	//Plateau
	public Image PlateauUnLockBu;
	/// <summary>
	/// One image per Plateau ticket type, elements 0–3. Loop also blackens all four.
	/// </summary>
	public Image[] PlateauImg00;

	//解鎖特效
	public Transform LockUIs;
	GameObject UnLockEff;
	//門票放入
	InventoryOtherGrid inventoryothergrid;

	private void Awake()
	{
		
	}
	// Use this for initialization
	void Start () {
		// CloseLock ends by calling MapOpenBoss, so starting up reopens the map stored in
		// Singleton.NowMapNumber and hides every lock panel.
		CloseLock();
	}

	//依照解鎖狀態，拿掉Lock圖片
	void CloseLock()
	{
		// Flag indices and map numbers differ: MapBool[0] is Desert (map 1), [1] Tropical (map 2),
		// [2] Plateau (map 3) and [3] GameCity (map 4).
		if (Singleton.MapBool[0])
		{
			Lock00[0].enabled = false;
			Lock00[1].enabled = false;
		}

		if (Singleton.MapBool[1])
		{
			Lock00[2].enabled = false;
		}

		if (Singleton.MapBool[2])
		{
			Lock00[3].enabled = false;
			Lock00[4].enabled = false;
		}

		if (Singleton.MapBool[3])
		{
			Lock00[5].enabled = false;
		}


		MapOpenBoss(Singleton.NowMapNumber);
	}	

	#region  檢查有的門票顏色
	//撒哈拉檢查
	public void DesertLockUI()
	{
		// While the map is locked, this shows the panel and scans the inventory. Once unlocked, it
		// goes straight to map 1. UnLockBtn runs in both cases to recolor the button from the
		// current record counts.
		if (Singleton.MapBool[0] == false)
		{
			Desert_LockUI.SetActive(true);

			inventoryitemgrid = GetComponent<InventoryItemGrid>();

			// Records are appended without clearing, so counts from an earlier scan carry over
			// until ClearList runs. The caps keep each list from exceeding its required count.
			ItemCount = inventoryitemgrid.Itemgridid.Count;

			//跑出最新ItemGrid細節
			for (int a = 0; a < ItemCount; a++)
			{
				//判斷撒哈拉門票
				if (inventoryitemgrid.Itemgridid[a] == "O_TP_0" && Desert00.Count < ItemCountOne)
				{
					// Count - 1 after the Add picks this entry's image, so the first O_TP_0 lights
					// DesertImg00[0]. The else-if chain lets a slot count toward only one ticket
					// type, and a second O_TP_0 slot is skipped because the cap of one is reached.
					Desert00.Add(a);
					DesertImg00[Desert00.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_1" && Desert01.Count < ItemCountOne)
				{
					Desert01.Add(a);
					DesertImg01[Desert01.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_2" && Desert02.Count < ItemCountOne)
				{
					Desert02.Add(a);
					DesertImg02[Desert02.Count - 1].color = new Color(255, 255, 255);
				}
			}

		}
		else
		{
			MapOpenBoss(1);
		}
		UnLockBtn(1);
	}

	//熱帶地區檢查
	public void TropicalLockUI()
	{
		if (Singleton.MapBool[1] == false)
		{
			Tropical_LockUI.SetActive(true);

			inventoryitemgrid = GetComponent<InventoryItemGrid>();

			ItemCount = inventoryitemgrid.Itemgridid.Count;

			//跑出最新ItemGrid細節
			for (int a = 0; a < ItemCount; a++)
			{
				//判斷Tropical門票
				if (inventoryitemgrid.Itemgridid[a] == "O_TP_3" && Tropical00.Count < ItemCountFour)
				{
					Tropical00.Add(a);

					// Example: O_TP_3 at slots 2, 5, 9, 11 and 14 records the first four, lighting
					// TropicalImg00[0] through [3]. Slot 14 is ignored.
					TropicalImg00[Tropical00.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_4" && Tropical01.Count < ItemCountTwo)
				{
					Tropical01.Add(a);

					TropicalImg01[Tropical01.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_5" && Tropical02.Count < ItemCountTwo)
				{
					Tropical02.Add(a);

					TropicalImg02[Tropical02.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_6" && Tropical03.Count < ItemCountTwo)
				{
					Tropical03.Add(a);

					TropicalImg03[Tropical03.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_7" && Tropical04.Count < ItemCountTwo)
				{
					Tropical04.Add(a);

					TropicalImg04[Tropical04.Count - 1].color = new Color(255, 255, 255);
				}
			}

		}
		else
		{
			MapOpenBoss(2);
		}
		UnLockBtn(2);
	}

	//神殿檢查
	public void GameCityLockUI()
	{
		// GameCity reads MapBool[3] but uses map and button number 4.
		if (Singleton.MapBool[3] == false)
		{
			GameCity_LockUI.SetActive(true);


			inventoryitemgrid = GetComponent<InventoryItemGrid>();

			ItemCount = inventoryitemgrid.Itemgridid.Count;

			//跑出最新ItemGrid細節
			for (int a = 0; a < ItemCount; a++)
			{
				//判斷GameCity門票
				if (inventoryitemgrid.Itemgridid[a] == "O_TP_8" && GameCity00.Count < ItemCountTwo)
				{
					GameCity00.Add(a);

					GameCityImg00[GameCity00.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_9" && GameCity01.Count < ItemCountThree)
				{
					GameCity01.Add(a);

					GameCityImg01[GameCity01.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_10" && GameCity02.Count < ItemCountTwo)
				{
					GameCity02.Add(a);

					GameCityImg02[GameCity02.Count - 1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_11" && GameCity03.Count < ItemCountTwo)
				{
					GameCity03.Add(a);

					GameCityImg03[GameCity03.Count - 1].color = new Color(255, 255, 255);
				}
			}

		}
		else
		{
			MapOpenBoss(4);
		}
		UnLockBtn(4);
	}

	//高原門票檢查
	public void PlateauLockUI()
	{
		// Plateau reads MapBool[2] and uses map and button number 3.
		if (Singleton.MapBool[2] == false)
		{
			Plateau_LockUI.SetActive(true);

			inventoryitemgrid = GetComponent<InventoryItemGrid>();

			ItemCount = inventoryitemgrid.Itemgridid.Count;

			//跑出最新ItemGrid細節
			for (int a = 0; a < ItemCount; a++)
			{
				//判斷高原門票
				if (inventoryitemgrid.Itemgridid[a] == "O_TP_12" && Plateau00.Count < ItemCountOne)
				{
					Plateau00.Add(a);

					// Uses a fixed index rather than Count - 1. The cap of one stops any later
					// O_TP_12 match from reaching this line.
					PlateauImg00[0].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_13" && Plateau01.Count < ItemCountOne)
				{
					Plateau01.Add(a);

					PlateauImg00[1].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_14" && Plateau02.Count < ItemCountOne)
				{
					Plateau02.Add(a);

					PlateauImg00[2].color = new Color(255, 255, 255);
				}
				else if (inventoryitemgrid.Itemgridid[a] == "O_TP_15" && Plateau03.Count < ItemCountOne)
				{
					Plateau03.Add(a);

					PlateauImg00[3].color = new Color(255, 255, 255);
				}
			}

		}
		else
		{
			MapOpenBoss(3);
		}
		UnLockBtn(3);
	}

	//檢查門票輸入數量判正解鎖按鈕色彩
	void UnLockBtn(int number)
	{
		//撒哈拉
		if (number == 1)
		{
			if (Desert00.Count == ItemCountOne && Desert01.Count == ItemCountOne && Desert02.Count == ItemCountOne)
			{
				DesertUnLockBu.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				DesertUnLockBu.color = new Color32(116, 116, 116, 255);
			}
		}
		//熱帶
		else if (number == 2)
		{
			if (Tropical00.Count == ItemCountFour && Tropical01.Count == ItemCountTwo && Tropical02.Count == ItemCountTwo && Tropical03.Count == ItemCountTwo && Tropical04.Count == ItemCountTwo)
			{
				TropicalUnLockBu.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				TropicalUnLockBu.color = new Color32(116, 116, 116, 255);
			}
		}
		//高原
		else if (number == 3)
		{
			if (Plateau00.Count == ItemCountOne && Plateau01.Count == ItemCountOne && Plateau02.Count == ItemCountOne && Plateau03.Count == ItemCountOne)
			{
				PlateauUnLockBu.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				PlateauUnLockBu.color = new Color32(116, 116, 116, 255);
			}
		}
		//神殿
		else if (number == 4)
		{
			if (GameCity00.Count == ItemCountTwo && GameCity01.Count == ItemCountThree && GameCity02.Count == ItemCountTwo && GameCity03.Count == ItemCountTwo)
			{
				GameCityUnLockBu.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				GameCityUnLockBu.color = new Color32(116, 116, 116, 255);
			}
		}
	}
	#endregion

	#region  解鎖按鈕設計
	//解鎖特效
	void InsUnLockAnim(int number)
	{
		// This must run before ArrangeBagItem starts, because that coroutine uses
		// inventoryothergrid.
		inventoryothergrid = GetComponent<InventoryOtherGrid>();

		// 0 spawns the general effect at full scale, and 1, used for Plateau, spawns another
		// prefab at 0.3 scale. Any other value spawns nothing but still adds the ticket.
		if (number == 0)
		{
			UnLockEff = Resources.Load<GameObject>("Prefab/Map/UnLockAnim");

			GameObject ins = Instantiate(UnLockEff);
			ins.transform.SetParent(LockUIs);

			// SetParent keeps the world position, so local position and scale are set afterwards
			// to place the effect inside LockUIs.
			ins.transform.localPosition = new Vector3(0, 0, -30);
			ins.transform.localScale = new Vector3(1, 1, 1);
		}
		else if(number == 1)
		{
			UnLockEff = Resources.Load<GameObject>("Prefab/Map/UnPlateauAnim");

			GameObject ins = Instantiate(UnLockEff);
			ins.transform.SetParent(LockUIs);

			ins.transform.localPosition = new Vector3(0, 0, -30);
			ins.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}




		int otherIDCount = inventoryothergrid.OthergridID.Count;

		// Callers run this before MapOpenBoss(MapNumberInt), so this is still the map number from
		// before the switch.
		string NowMapTicketName = "O_TP_Ticket_" + Singleton.NowMapNumber;

		//放入門票
		//如果空的
		if (otherIDCount == 0)
		{
			MapTicketIcon = Resources.Load("Prefab/BagItem/" + NowMapTicketName) as GameObject;

			TakeTicketsId(NowMapTicketName);
			inventoryothergrid.AddBagOtherGift(MapTicketIcon, TicketsId);

		}
		else
		{
			//如果有了
			bool hasTicket = false;
			for (int a = 0; a < inventoryothergrid.OthergridID.Count; a++)
			{
				if (inventoryothergrid.OthergridID[a] == NowMapTicketName)
				{
					print("這張已經有了");
					hasTicket = true;
					break;
				}
			}

			if (!hasTicket)
			{
				MapTicketIcon = Resources.Load("Prefab/BagItem/" + NowMapTicketName) as GameObject;

				TakeTicketsId(NowMapTicketName);
				inventoryothergrid.AddBagOtherGift(MapTicketIcon, TicketsId);
			}
		}
	}

	//地圖解鎖按鈕
	//撒哈拉解鎖
	public void DesertUnlickBtn(int MapNumberInt)
	{
		//檢查數量
		if (Desert00.Count == ItemCountOne && Desert01.Count == ItemCountOne && Desert02.Count == ItemCountOne)
		{
			print("已經解鎖了");
			// The flag is set before CloseLock so the Desert lock icons are hidden in the same
			// call.
			Singleton.MapBool[0] = true;

			InsUnLockAnim(0);
			CloseLock();

			//清空輸入物品
			ItemGridGo = inventoryitemgrid.ItemGrid;
			// Destroys the first child of each recorded slot and skips slots with no child.
			// Indexing the lists by c relies on the count check above.
			for (int c = 0; c < ItemCountOne; c++)
			{
				if (ItemGridGo[Desert00[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Desert00[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Desert02[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Desert02[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Desert01[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Desert01[c]].transform.GetChild(0).gameObject);
				}
			}

			// Destroy completes at the end of the frame. The coroutine waits one second before
			// compacting both grids.
			StartCoroutine(ArrangeBagItem());

			// Switching last overwrites Singleton.NowMapNumber after the previous map's ticket was
			// added.
			MapOpenBoss(MapNumberInt);
		}
		else
		{
			print("不行解鎖");
		}
	}

	//熱帶解鎖
	public void TropicaltUnlickBtn(int MapNumberInt)
	{
		//檢查數量
		if (Tropical00.Count == ItemCountFour && Tropical01.Count == ItemCountTwo && Tropical02.Count == ItemCountTwo && Tropical03.Count == ItemCountTwo && Tropical04.Count == ItemCountTwo)
		{
			print("已經解鎖了");
			Singleton.MapBool[1] = true;

			InsUnLockAnim(0);
			CloseLock();


			//清空輸入物品
			ItemGridGo = inventoryitemgrid.ItemGrid;

			// The four two-entry lists share this loop. Tropical00, with four entries, gets its
			// own loop below.
			for (int c = 0; c < ItemCountTwo; c++)
			{
				if (ItemGridGo[Tropical01[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Tropical01[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Tropical02[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Tropical02[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Tropical03[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Tropical03[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Tropical04[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Tropical04[c]].transform.GetChild(0).gameObject);
				}
			}
			for (int c = 0; c < ItemCountFour; c++)
			{
				if (ItemGridGo[Tropical00[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Tropical00[c]].transform.GetChild(0).gameObject);
				}
			}


			StartCoroutine(ArrangeBagItem());

			MapOpenBoss(MapNumberInt);
		}
		else
		{
			print("不行解鎖");
		}
	}

	//神殿解鎖
	public void GameCityUnlickBtn(int MapNumberInt)
	{
		//檢查數量
		if (GameCity00.Count == ItemCountTwo && GameCity01.Count == ItemCountThree && GameCity02.Count == ItemCountTwo && GameCity03.Count == ItemCountTwo)
		{
			print("已經解鎖了");
			Singleton.MapBool[3] = true;			

			InsUnLockAnim(0);
			CloseLock();

			//清空輸入物品
			ItemGridGo = inventoryitemgrid.ItemGrid;
			for (int c = 0; c < ItemCountTwo; c++)
			{
				if (ItemGridGo[GameCity00[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[GameCity00[c]].transform.GetChild(0).gameObject);
				}
				
				if (ItemGridGo[GameCity02[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[GameCity02[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[GameCity03[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[GameCity03[c]].transform.GetChild(0).gameObject);
				}
			}
			// GameCity01 holds three entries, so it gets its own loop.
			for (int c = 0; c < ItemCountThree; c++)
			{
				if (ItemGridGo[GameCity01[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[GameCity01[c]].transform.GetChild(0).gameObject);
				}
			}

			StartCoroutine(ArrangeBagItem());

			MapOpenBoss(MapNumberInt);
		}
		else
		{
			print("不行解鎖");
		}
	}

	//高原解鎖
	public void PlateauUnlickBtn(int MapNumberInt)
	{
		//檢查數量
		if (Plateau00.Count == ItemCountOne && Plateau01.Count == ItemCountOne && Plateau02.Count == ItemCountOne && Plateau03.Count == ItemCountOne)
		{
			print("已經解鎖了");
			Singleton.MapBool[2] = true;


			// Plateau uses the scaled-down effect prefab.
			InsUnLockAnim(1);
			CloseLock();

			//清空輸入物品
			ItemGridGo = inventoryitemgrid.ItemGrid;
			for (int c = 0; c < ItemCountOne; c++)
			{
				if (ItemGridGo[Plateau00[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Plateau00[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Plateau01[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Plateau01[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Plateau02[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Plateau02[c]].transform.GetChild(0).gameObject);
				}

				if (ItemGridGo[Plateau03[c]].transform.childCount > 0)
				{
					Destroy(ItemGridGo[Plateau03[c]].transform.GetChild(0).gameObject);
				}
			}

			StartCoroutine(ArrangeBagItem());

			MapOpenBoss(MapNumberInt);
		}
		else
		{
			print("不行解鎖");
		}
	}
	#endregion

	//起始，把紀錄的List歸0
	public void ClearList()
	{
		// Call this before a fresh scan, since the check methods only append.
		Desert00.Clear();
		Desert01.Clear();
		Desert02.Clear();

		Tropical00.Clear();
		Tropical01.Clear();
		Tropical02.Clear();
		Tropical03.Clear();
		Tropical04.Clear();

		GameCity00.Clear();
		GameCity01.Clear();
		GameCity02.Clear();
		GameCity03.Clear();

		Plateau00.Clear();
		Plateau01.Clear();
		Plateau02.Clear();
		Plateau03.Clear();

		Loop();
	}

	//圖片歸黑
	void Loop()
	{
		//塞門票的圖
		for (int d = 0; d < ItemCountOne; d++)
		{
			// Resets slot images to opaque black, the unlit state that the check methods replace
			// when a ticket is recorded.
			DesertImg00[d].color = new Color32(0, 0, 0, 255);
			DesertImg01[d].color = new Color32(0, 0, 0, 255);
			DesertImg02[d].color = new Color32(0, 0, 0, 255);
		}

		for (int d = 0; d < ItemCountTwo; d++)
		{
			//塞門票的圖
			TropicalImg01[d].color = new Color32(0, 0, 0, 255);
			TropicalImg02[d].color = new Color32(0, 0, 0, 255);
			TropicalImg03[d].color = new Color32(0, 0, 0, 255);
			TropicalImg04[d].color = new Color32(0, 0, 0, 255);

			GameCityImg00[d].color = new Color32(0, 0, 0, 255);
			GameCityImg02[d].color = new Color32(0, 0, 0, 255);
			GameCityImg03[d].color = new Color32(0, 0, 0, 255);
		}

		for (int d = 0; d < ItemCountThree; d++)
		{
			GameCityImg01[d].color = new Color32(0, 0, 0, 255);
		}

		for (int d = 0; d < ItemCountFour; d++)
		{
			TropicalImg00[d].color = new Color32(0, 0, 0, 255);
			// PlateauImg00 has four images, one per Plateau ticket, so it shares the four-step
			// loop with TropicalImg00.
			PlateauImg00[d].color = new Color32(0, 0, 0, 255);
		}
	}

	//延遲歸位
	IEnumerator ArrangeBagItem()
	{
		yield return new WaitForSeconds(1);

		// inventoryothergrid is assigned only in InsUnLockAnim, which every unlock path calls
		// before starting this coroutine.
		inventoryitemgrid.ArrangeItemBag();
		inventoryothergrid.ArrangeOtherBag();
	}

	//開啟地圖後切換王關NPC態度
	public void MapOpenBoss(int number)
	{
		// All four lock panels are hidden for any number, so opening a map also closes any open
		// panel.
		Desert_LockUI.SetActive(false);
		GameCity_LockUI.SetActive(false);
		Tropical_LockUI.SetActive(false);
		Plateau_LockUI.SetActive(false);

		Canvas.GetComponent<LevelNPC>().MapNumber(number);
		Canvas.GetComponent<ShopInventory>().ChangeShopBossImg();
		Singleton.NowMapNumber = number;

		//開啟目前地圖
		for (int a = 0; a < 5; a++)
		{
			// Deactivates the first five map objects and then activates Map00[number]. number must
			// be 0–4 for that index to fall within them.
			Map00[a].SetActive(false);
		}
		Map00[number].SetActive(true);
	}

	//帶門票的ID
	void TakeTicketsId(string TicketsName)
	{
		// "O_TP_Ticket_" is twelve characters long, so Substring(12) is the map number; for
		// example, O_TP_Ticket_3 gives 3 + 16 = 19. A non-numeric suffix makes int.Parse throw.
		TicketsId = int.Parse(TicketsName.Substring(12)) + 16;
	}

}
