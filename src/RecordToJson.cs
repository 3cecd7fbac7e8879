/*
 * Saves the player's state to JSON, then moves to another scene or quits. Each public entry point
 * first gets the grid, pack, money and settings components, then clears Singleton.IsFirstOpen and
 * sorts the three bags. It then starts a coroutine that waits one second before calling every JSON
 * writer. Record_Json then loads a scene chosen by its argument, and ExitRecord_Json quits the
 * application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class RecordToJson : MonoBehaviour
{
    public GameObject UI;
    private InventoryItemGrid inventoryItemGrid;
    private InventoryGiftGrid inventoryGiftGrid;
    private InventoryOtherGrid inventoryOtherGrid;
    private PackGrid packgrid;
    private Money money;
    private SettingJson settingjson;
    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
         
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Awake is empty, so the components are fetched at each save. Grids and pack come from UI,
    /// while Money and SettingJson must be on this object.
    /// </summary>
    private void CatchContent()
    {
        inventoryItemGrid = UI.GetComponent<InventoryItemGrid>();
        inventoryGiftGrid = UI.GetComponent<InventoryGiftGrid>();
        inventoryOtherGrid = UI.GetComponent<InventoryOtherGrid>();
        packgrid = UI.GetComponent<PackGrid>();
        money = GetComponent<Money>();
        settingjson = GetComponent<SettingJson>();    
    }

    public void Record_Json(int SceneNumber)
    {
        CatchContent();
        Singleton.IsFirstOpen = false;      
        inventoryGiftGrid.ArrangeBag();
        inventoryItemGrid.ArrangeItemBag();
        inventoryOtherGrid.ArrangeOtherBag();
        print("整理完了，開始記錄到json裡面");

        // The writes happen in the coroutine one second later, after the ArrangeBag calls above.
        StartCoroutine(WaitSecond(SceneNumber));
    }
    IEnumerator WaitSecond(int SceneNumber)
    {
        yield return new WaitForSeconds(1);
        inventoryGiftGrid.GridToJson();
        inventoryItemGrid.GridItemToJson();
        inventoryOtherGrid.OtherGridToJson();
        packgrid.PickToJson();
        money.WritteToJson();
        settingjson.WritteOtherToJson();
        switch (SceneNumber)
        {
            // 0 saves only and stays in the current scene. Values other than 0 to 2 also only
            // save.
            case 0:
                break;

            //回第幾關
            case 1:
                // The target is stored for the Loading scene, e.g. NowMapNumber 2 gives "Level2".
                ToSceneName.SceneName = "Level" + Singleton.NowMapNumber;
                SceneManager.LoadScene("Loading");
                break;

            //回第幾關第幾天工作
            case 2:
                ToSceneName.SceneName = "ToWork";
                SceneManager.LoadSceneAsync("Loading");
                break;
        }
    }


    //離開遊戲，紀錄數值
    public void ExitRecord_Json()
    {
        CatchContent();
        Singleton.IsFirstOpen = false;
        inventoryGiftGrid.ArrangeBag();
        inventoryItemGrid.ArrangeItemBag();
        inventoryOtherGrid.ArrangeOtherBag();
        StartCoroutine(RecordJsonExitGame());
    }

    IEnumerator RecordJsonExitGame()
    {
        yield return new WaitForSeconds(1);
        inventoryGiftGrid.GridToJson();
        inventoryItemGrid.GridItemToJson();
        inventoryOtherGrid.OtherGridToJson();
        packgrid.PickToJson();
        money.WritteToJson();
        settingjson.WritteOtherToJson();
        // The quit happens only after every write above. It has no effect when running in the
        // Unity editor.
        Application.Quit();
        print("關閉");
    }
}
