/*
 * Loads the scene named in ToSceneName.SceneName asynchronously when the object starts, and first
 * waits three seconds if Singleton.DeleteDate is set. SceneName must be assigned before this
 * component starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

//前往下個場景，做前往動畫
public class Loading : MonoBehaviour {
    void Start()
    {
        if (!Singleton.DeleteDate)
        { StartCoroutine(DisplayLoading()); }
        else
        {
            StartCoroutine(DeleteDataDisplayLoading());
            // The flag is cleared at once, so the next load does not wait.
            Singleton.DeleteDate = false;
        }
    }

    void Update()
    {
    }

    IEnumerator DisplayLoading()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(ToSceneName.SceneName);
        while (async.isDone)
        {
            yield return async;
        }
    }

    IEnumerator DeleteDataDisplayLoading()
    {
        //等待3秒,才能顯示刪除存檔成功
        yield return new WaitForSeconds(3);
        AsyncOperation async = SceneManager.LoadSceneAsync(ToSceneName.SceneName);
        while (async.isDone)
        {
            yield return async;
        }
    }
}

/// <summary>
/// A static field holds the target scene name between scenes.
/// </summary>
public class ToSceneName
{
    //去除Singleton的功能(因某些因素Singleton失敗
    public static string SceneName;
}
