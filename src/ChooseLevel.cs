/*
 * Chooses which main-screen panel opens at start and sends the player to other scenes. Each
 * navigation method stores its destination in the static ToSceneName.SceneName and then switches
 * to the Loading scene. Start reads Singleton.NowUI, which ChooseScenes.GOTOShop sets to 5, to
 * open the shop panel first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;   // 場景管理器

public class ChooseLevel : MonoBehaviour {
    public GameObject GameMainUI;
    public GameObject ShopUI;
    RecordToJson recordtojson;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        // This method only reads NowUI, so it keeps the value 5 until other code changes it.
        if (Singleton.NowUI == 5)
        {
            print("從打工到主畫面，自動切到商店UI");
            GameMainUI.GetComponent<Animator>().SetBool("Shop",true);
            ShopUI.SetActive(true);
        }
        else
        {
            GameMainUI.SetActive(true);
        }
        recordtojson = GetComponent<RecordToJson>();
	}

    /// <summary>
    /// 再按 HardWork ~~~ doorN 就會叫出打工小遊戲一二三四
    /// </summary>
    public void Level()
    {
        // For example, NowMapNumber 3 gives "Level3". This method loads Loading synchronously,
        // while the other methods here load it asynchronously.
        ToSceneName.SceneName = "Level" + Singleton.NowMapNumber;

        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// 回主畫面
    /// </summary>
    public void GameNPC()
    {
        ToSceneName.SceneName = "GameMain";
        SceneManager.LoadSceneAsync("Loading");
    }

    /// <summary>
    /// 前往打工場景
    /// </summary>
    public void Towork()
    {
        ToSceneName.SceneName = "ToWork";
        SceneManager.LoadSceneAsync("Loading");
    }

    private IEnumerator WaitToLoading()
    {
        // Waits one second before making the same switch to Loading.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync("Loading");
    }
}
