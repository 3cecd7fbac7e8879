/*
 * Drives the level screen reached from the map. MapToNPC records the chosen number in
 * Singleton.NPCNumberMath, loads that NPC's JSON from StreamingAssets and swaps MapUI for LevelUI.
 * It then fills the screen with the background, the NPC prefab, an optional background decoration,
 * the NPC's info texts and one random gift picture. BackToMap closes the story panel through an
 * animator flag and removes the decoration.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic ;
using UnityEngine.UI;

public class LevelNPC : MonoBehaviour {

	public GameObject MapUI,LevelUI,StoryUI, BG;
	public Transform NPCIns;
	public GameObject BGFitting;
	public Transform BGFittingIns;
	public GameObject Gift00;
	private GameObject ReplaceItem;
	/// <summary>
	/// Starts empty and is replaced on each Browe call.
	/// </summary>
	public JsonData NPCJson = new JsonData();
	private int NPCNumber ; //拿取第幾個角色
	public Text Name, Color, Interest, Hate,StoryNPCName, Story;

	private Object [] NPCGiftImgs;
	private Object[] NPCGiftTPImgs ; 

	private void Start (){
		NPCGiftImgs = Resources.LoadAll<Sprite>("NPCGift/O_Gift");
		NPCGiftTPImgs = Resources.LoadAll<Sprite> ("NPCGift/O_TP");
	}

	public void MapToNPC(int LevelNumber){
		Singleton.NPCNumberMath = LevelNumber;
		// The JSON must be loaded before NPCInforToUI reads its fields.
		Browe (LevelNumber);
		MapUI.SetActive (false);
		LevelUI.SetActive(true);
		NPCInforToUI (LevelNumber);
	}

	public void MapNumber(int number){
		Singleton.NowMapNumber = number;
	}

	private void Browe(int number){
		// Blocks until the read completes; number 3 reads NPC03.txt.
		WWW Rw = GET (Application.streamingAssetsPath +"/NPC0"+ number + ".txt");
		NPCJson = JsonMapper.ToObject (Rw.text);
	}
	//Web連結
	private WWW GET(string url) {
		//利用WWW建構式建立一個WWW的實例
		WWW www = new WWW(url);
		//開協程 執行寫在WaitForRequest()內的工作
		StartCoroutine(WaitForRequest(www));
		//繼續執行主執行緒內的工作
		//將實例傳回WWW物件
		while(!www.isDone){}
		return www;
	}
	//協程
	private IEnumerator WaitForRequest(WWW www) {
		yield return www;
	}
	private void InsBGFitting(){
		GameObject IstantiateOBJ = Instantiate (BGFitting);
		IstantiateOBJ.transform.SetParent (BGFittingIns);
		IstantiateOBJ.transform.localPosition = new Vector3(0 ,0,-30);
	}
	public void BackToMap(){
		// Only the animator flag is set here; this code deactivates no panel.
		StoryUI.GetComponent<Animator>().SetBool ("CloseUI", true);
		if(BGFittingIns.childCount != 0){
			Destroy (BGFittingIns.GetChild (0).gameObject);
		}
	}

	//NPCInformationUI
	private void NPCInforToUI(int LevelNumber){
		print ("替換資訊");
		print ("角色編號  :" +LevelNumber);
		if (NPCIns.childCount >0) {
			// Destroy takes effect at the end of the frame, so the old NPC briefly sits beside the
			// new one under NPCIns.
			Destroy (NPCIns.GetChild (0).gameObject);
		}
		BG.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Level_BG/L_BG_0" + LevelNumber);
		GameObject NPCOBJ = Instantiate ( Resources.Load<GameObject>("Prefab/NPC/NPC_0" + LevelNumber) );
		NPCOBJ.transform.SetParent (NPCIns);
		NPCOBJ.transform.localPosition = new Vector3 (0, 0, -30);
		NPCOBJ.transform.localScale = new Vector3 (1, 1, 1);
		// Resources.Load returns null when this level has no decoration prefab, and the check
		// below then skips spawning one; the field is overwritten on every call.
		BGFitting = (Resources.Load ("Prefab/BGFitting/L_FittBG_0"+LevelNumber) as GameObject);
		if (BGFitting != null) {
			InsBGFitting ();
		}
		Name.text = NPCJson ["NPCInformation"][0]["name"].ToString ();
		Color.text =NPCJson ["NPCInformation"][0]["LikeColor"].ToString (); 
		Interest.text = NPCJson ["NPCInformation"] [0] ["interest"].ToString (); 
		Hate.text = NPCJson ["NPCInformation"][0]["hate"].ToString ();
		RangeGift ();
		StoryNPCName.text = NPCJson ["NPCInformation"][0]["name"].ToString ();
		Story.text = NPCJson ["NPCInformation"][0]["Story"].ToString ();
	}
	//遊戲物件
	private GameObject GameFind(string UIName){
		ReplaceItem = GameObject.Find(UIName); 
		return ReplaceItem ;
	}
	//隨機選取禮物圖片
	private void RangeGift(){
		int GiftRanNumber = NPCJson ["NPCInformation" ] [0] ["GiftList"].Count;
		// The int overload picks an index from 0 up to GiftRanNumber minus 1.
		int RanNumber = UnityEngine.Random.Range (0, GiftRanNumber);
		string GiftSpriteName = NPCJson ["NPCInformation" ] [0] ["GiftList"] [RanNumber] ["GiftList"].ToString ();
		print ("禮物清單的禮物 : " +GiftSpriteName);
		// This uses the same rule as GamePlayManager: Gift names index O_Gift after seven
		// characters, and other names index O_TP after five.
		if (GiftSpriteName.Contains ("Gift")) {
			Gift00.GetComponent<Image> ().sprite = (Sprite)NPCGiftImgs [int.Parse(GiftSpriteName.Substring (7))];
		} else {
			Gift00.GetComponent<Image> ().sprite = (Sprite)NPCGiftTPImgs [int.Parse(GiftSpriteName.Substring (5))];
		}
	}
}
