/*
 * Button handlers that move the player between the story, start, tutorial and main scenes. Most
 * handlers write the target scene name to ToSceneName.SceneName and then load the Loading scene
 * asynchronously. LogoGoToGameStart instead loads GameStart directly in single mode, which
 * replaces every open scene. GameStartGoToGameMain picks the tutorial or the main scene from
 * Singleton.IsFirstOpen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseScenes : MonoBehaviour {
    


	// Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// 登入切換到動畫場景
	/// </summary>
	public void GoToAnimation()
	{
        ToSceneName.SceneName = "Story";
        SceneManager.LoadSceneAsync("Loading");
    }

    /// <summary>
    /// 遊戲開始按鈕(點下去之後是教學第一關 / 主動畫  , 後面不管)
    /// </summary>
    public void GameStartGoToGameMain()
    {
        if(Singleton.IsFirstOpen)
        {
            ToSceneName.SceneName = "NoviceTeaching";
            SceneManager.LoadSceneAsync("Loading");
        }
        else
        {
            ToSceneName.SceneName = "GameMain";
            SceneManager.LoadSceneAsync("Loading");
        }
    }

    public void GoToGameMain()
    {
        ToSceneName.SceneName = "GameMain";
        SceneManager.LoadSceneAsync("Loading");
    }
    /// <summary>
    /// 遊戲內商店按鈕
    /// </summary>
    public void GOTOShop()
    {
        // Calls ToWorkWritteToJson on a Money component, so that component must be on this same
        // object. Then sets NowUI to 5, so ChooseLevel.Start opens the shop panel.
        GetComponent<Money>().ToWorkWritteToJson();
        Singleton.NowUI = 5;
        ToSceneName.SceneName = "GameMain";
        SceneManager.LoadSceneAsync("Loading");
    }

    /// <summary> 
    /// 遊戲開始按鈕(按下後到遊戲開始場景)
    /// </summary>
    public void GoToGameStart()
    {
        ToSceneName.SceneName = "GameStart";
        SceneManager.LoadSceneAsync("Loading");
    }

    public void LogoGoToGameStart()//現在的LOGO畫面按鈕是掛在LOGO這個場景底下
    {
        SceneManager.LoadSceneAsync("GameStart", LoadSceneMode.Single);
    }

    /// <summary>
    /// 從遊戲開始場景到教學開始場景
    /// </summary>
    public void GoToGameNoviceTeaching()
    {
        ToSceneName.SceneName = "NoviceTeaching";
        SceneManager.LoadSceneAsync("Loading");
    }

    /// <summary>
    /// 回到01教學場景
    /// </summary>
    public void GoToSpecifyNoviceTeaching()
    {
        // Sets Singleton.AnimtorNumber before switching. GoToGameNoviceTeaching leaves it
        // unchanged.
        Singleton.AnimtorNumber = 47;
        ToSceneName.SceneName = "NoviceTeaching";
        SceneManager.LoadSceneAsync("Loading");
    }

}
