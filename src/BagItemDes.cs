/*
 * When a bag cell is pressed, the cell is remembered as the chosen gift only if it is one of
 * InventoryGiftGrid's gift cells. A copy of the cell's first child is then shown under BagDesImg,
 * and BagDesUI is opened.
 */
using UnityEngine;

/// <summary>
/// 按下背包格子：記住選的禮物格子(送禮用)，並在BagDesUI的圖片下顯示這格的物品
/// </summary>
public class BagItemDes : MonoBehaviour
{
    public GameObject BagDesUI;
    public Transform BagDesImg;

    public void ShowItem(GameObject Cell)
    {
        //只有禮物格子是選擇要送的禮物，其他格子只顯示
        if (GetComponent<InventoryGiftGrid>().grid.Contains(Cell))
        {
            // PickGiftNumber counts from 1, so the first gift cell (index 0) gives 1. Other cells
            // leave the earlier pick in Singleton as it was.
            Singleton.PickGiftNumber = GetComponent<InventoryGiftGrid>().grid.IndexOf(Cell) + 1;
            Singleton.BagItemObject = Cell;
        }
        // Only child 0 is removed, so one copy is shown at a time as long as each call adds
        // exactly one.
        if (BagDesImg.childCount != 0)
        {
            Destroy(BagDesImg.GetChild(0).gameObject);
        }
        GameObject item = Instantiate(Cell.transform.GetChild(0).gameObject);
        item.transform.SetParent(BagDesImg);
        item.transform.localPosition = new Vector3(0, 0, -30);
        BagDesUI.SetActive(true);
    }
}
