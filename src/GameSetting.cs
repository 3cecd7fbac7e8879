/*
 * Menu actions that store a target scene name in ToSceneName.SceneName and, after a one-second
 * wait, load the Loading scene. DeleteData also sets Singleton.DeleteDate and removes Other.txt
 * before heading to LOGO.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;

public class GameSetting : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//重玩再次看劇情
	public void GoToAnimation(){
		ToSceneName.SceneName = "Story";
		// The coroutine is started by name, so the string must match WaitSecond exactly.
		StartCoroutine ("WaitSecond");
	}
	//新手教學
	public void GoToNoviceTeaching(){
		ToSceneName.SceneName = "NoviceTeaching";
		StartCoroutine ("WaitSecond");
	}

	private IEnumerator WaitSecond(){
		yield return new WaitForSeconds (1);
		SceneManager.LoadSceneAsync ("Loading");
	}

	//刪除資料
	public void DeleteData(){
		Singleton.DeleteDate = true;
		File.Delete(Application.persistentDataPath+"/Other.txt");
		ToSceneName.SceneName = "LOGO";
		StartCoroutine ("WaitSecond");
	}

}
