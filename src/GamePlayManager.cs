/*
 * Runs one guessing round for the NPC in Singleton.NPCNumberMath. Awake reads that NPC's JSON from
 * StreamingAssets and loads the gift sprite sheets. Start then picks the correct gift from
 * SendGift_Good, shows its picture, spawns the NPC prefab, sets the starting score, and builds and
 * labels the answer choices. Ans and CubeDes call GameSuccessUI or GameFail, which use the score
 * label as the shared score, show the result screens and respawn the NPC under the success or fail
 * holder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson ;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour {
	public JsonData NPCJson ;
	public int GuessDisAns;


	public string AnsText;
	public ArrayList GuessImgList;
	public Image GuessImg;
	private int GuessImgAns;
	public Image NPCSprite;
	public Image NPCBG;
	public Transform NPCIns;
	public Transform SuccessNPC;
	public Transform FailNPC;
	public Text FailNPCText;
	public GameObject AllAudio;
	public Text[] AnsObj;
	public Text TextScore ;
	private int GameScoree;
	public int StartGameScore;
	public GameObject FailUI;
	public GameObject SuccessUI;
	public GameObject Gift;
	public GameObject MainCamera;
	IEnumerator coroutine;
	GameSuccess gamesuccess;

	private Object[] NPCGiftImages ; 
	private Object[] NPCItemGiftImages ; 
	public string GuessImage ;
	public int GiftImgNumber ;
	private int NowNPCNumber ;

	void Awake (){
		print("Android");
		Browe ();
		// Awake runs before any Start, so NPCJson and these sprite arrays are ready when Start
		// methods, here and in GameSuccess, read them.
		NPCGiftImages = Resources.LoadAll<Sprite>("NPCGift/O_Gift");
		NPCItemGiftImages = Resources.LoadAll<Sprite>("NPCGift/O_TP");
	}
	// Use this for initialization
	void Start () {
		// Only the first non-empty holder, checked in the order NPCIns, SuccessNPC, FailNPC, loses
		// its first child.
		CheckNPCPrefab ();//先檢查
		NowNPCNumber =Singleton.NPCNumberMath;
		GuessImgAns = Random.Range (0, NPCJson ["SendGift_Good"].Count);
		GuessImage = NPCJson ["SendGift_Good"] [GuessImgAns] ["Send_Gift_Sprite"].ToString ();
		// A name containing Gift indexes O_Gift by the digits after seven characters; any other
		// name indexes O_TP by the digits after five characters.
		if (GuessImage.Contains ("Gift")) {
			GiftImgNumber = int.Parse (GuessImage.Substring (7));
			GuessImg.GetComponent<Image> ().sprite = (Sprite)NPCGiftImages [GiftImgNumber];
		}else{
			GiftImgNumber = int.Parse (GuessImage.Substring (5));
			GuessImg.GetComponent<Image> ().sprite = (Sprite)NPCItemGiftImages [GiftImgNumber];
		}
		AnsText = NPCJson ["SendGift_Good"] [GuessImgAns] ["Send_Gift"].ToString ();
		print ("答案:  " +AnsText);
		GameObject NPCOBJ = Instantiate ( Resources.Load<GameObject>("Prefab/NPC/NPC_0" +NowNPCNumber) );
		// NPC 13 and 14 get their own offsets, and every NPC is parented under NPCIns at scale 4;
		// the same placement is repeated in GameFail and WaitSuccessUI.
		if (NowNPCNumber == 13) {
			NPCOBJ.transform.SetParent (NPCIns);
			NPCOBJ.transform.localPosition = new Vector3 (0, -380, -30);
			NPCOBJ.transform.localScale = new Vector3(4,4,4);
		} else if (NowNPCNumber == 14) {
			NPCOBJ.transform.SetParent (NPCIns);
			NPCOBJ.transform.localPosition = new Vector3 (-268, -734, -30);
			NPCOBJ.transform.localScale = new Vector3 (4,4,4);
		} else {
			NPCOBJ.transform.SetParent (NPCIns);
			NPCOBJ.transform.localPosition = new Vector3 (0, 0, -30);
			NPCOBJ.transform.localScale = new Vector3 (4,4,4);
		}
		NPCBG.GetComponent<Image>().sprite = Resources.Load<Sprite>("Level_BG/" + NPCJson ["NPCBG"].ToString());
		// The label is the only store of the score; Ans, CubeDes and GameFail all parse it back
		// from this text.
		TextScore.GetComponent<Text> ().text = (StartGameScore+Singleton.AddGameScore).ToString ();
		gamesuccess = GetComponent<GameSuccess>();
		// The order matters: CheckList needs the list built by RandomGift, and Ans reads the
		// finished list.
		RandomGift ();
		CheckList ();
		Ans ();
	}

	private void Browe(){
		// The number is appended after NPC0, so NPC 7 reads NPC07.txt and NPC 12 reads NPC012.txt.
		WWW Rw = GET (Application.streamingAssetsPath + "/NPC0" + Singleton.NPCNumberMath + ".txt");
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
		// By this point the loop has waited for isDone, so the caller can read text at once.
		return www;
	}
	//協程
	private IEnumerator WaitForRequest(WWW www) {
		yield return www;
	}
	//隨機決定有幾個答案
	public void RandomGift(){
		GuessImgList = new ArrayList(NPCJson ["Guess"].Count);
		for (int i = 0; i < GuessDisAns; i++) {
			var RanChild = UnityEngine.Random.Range (0, NPCJson["Guess"].Count);
			// A duplicate is rejected and i is stepped back to retry the slot, so GuessDisAns must
			// not exceed the Guess count or the loop cannot finish.
			if (!GuessImgList.Contains (RanChild)) {
				GuessImgList.Add (RanChild);
			} else {
				i--;
			}
		}
	}
	//候選答案和答案
	public void CheckList(){
		// If the answer index was not drawn, one random slot is overwritten with it; because it
		// was absent, this cannot create a duplicate.
		if (!GuessImgList.Contains (GuessImgAns)) {
			//檢查是否有答案
			var RanChild = UnityEngine.Random.Range (0, GuessImgList.Count);
			GuessImgList [RanChild] = GuessImgAns;
		}
	}
	//產生答案
	public void Ans(){
		for (int i = 0; i < GuessDisAns; i++) {
			// Choice i shows the Guess_item of the i-th drawn index, so AnsObj needs at least
			// GuessDisAns entries.
			AnsObj[i].text = NPCJson ["Guess"] [(int)GuessImgList[i]] ["Guess_item"].ToString ();
		}
	}
	//遊戲獲勝、哪種禮物、及分數評分
	public void GameSuccessUI(){
		Gift.GetComponent<Animator> ().SetBool ("IsMove",true);
		Gift.GetComponent<Animator>().Play("UnWeave");
		StartCoroutine (WaitSuccessUI (3));
		// The rating uses the score as shown when the correct answer was clicked.
		gamesuccess.GameScore (int.Parse (TextScore.GetComponent<Text> ().text));
		// Day and the two flags change immediately, not after the three-second wait.
		Singleton.Day += 1 ;
		Singleton.PlayRegisterAnim = true;
		Singleton.LeterRead = true;	
		//1大關+日期改變，答對，所開放的第2個NPC
		//非大關結束，將開放的第1個NPC，變更成此值
		if(Singleton.NPCNumberMath == 5 || Singleton.NPCNumberMath == 10 ||
		   Singleton.NPCNumberMath == 15 || Singleton.NPCNumberMath == 25 || Singleton.NPCNumberMath == 20){
			print ("每大關的最後，所以不觸發開放下個關卡");
			Singleton.NPCTemporarily = 0;
		}else if(Singleton.NPCNumberMath >0 && Singleton.NPCNumberMath < 5  ){
			Singleton.NPCTemporarily = Singleton.NPCNumberMath - 1;
		}else if(Singleton.NPCNumberMath >5 && Singleton.NPCNumberMath <10){
			Singleton.NPCTemporarily = Singleton.NPCNumberMath - 2;
		}else if(Singleton.NPCNumberMath >10 && Singleton.NPCNumberMath <15){
			Singleton.NPCTemporarily = Singleton.NPCNumberMath - 3;
		}else if(Singleton.NPCNumberMath >20 && Singleton.NPCNumberMath <25){
			Singleton.NPCTemporarily = Singleton.NPCNumberMath - 9;
		}
	}
	//遊戲失敗
	public void GameFail(){
		GameScoree =  int.Parse(TextScore.GetComponent<Text> ().text);
		// Nothing happens while the score is positive; at zero or below the round ends.
		if (GameScoree == 0 || GameScoree < 0) {
			Gift.GetComponent<Animator> ().SetBool ("IsMove",true);
			MainCamera.GetComponent<AudioSource> ().Stop ();
				if (NPCIns.childCount > 0) {
					Destroy (NPCIns.GetChild (0).gameObject);
				} 
				// The local FailNPC hides the field of the same name, so the parent transform is
				// reached as this.FailNPC.
				GameObject FailNPC = Instantiate (Resources.Load<GameObject> ("Prefab/NPC/NPC_0" + NowNPCNumber));
			if (NowNPCNumber == 13) {
				FailNPC.transform.SetParent (this.FailNPC);
				FailNPC.transform.localPosition = new Vector3 (0, -380, -30);
				FailNPC.transform.localScale = new Vector3 (4, 4, 4);
			} else if (NowNPCNumber == 14) {
				FailNPC.transform.SetParent (this.FailNPC);
				FailNPC.transform.localPosition = new Vector3 (-268, -734, -30);
				FailNPC.transform.localScale = new Vector3 (4, 4, 4);
			} else {
				FailNPC.transform.SetParent (this.FailNPC);
				FailNPC.transform.localPosition = new Vector3 (0, 0, -30);
				FailNPC.transform.localScale = new Vector3 (4.5f, 4.5f, 4.5f);
			} 
			// A negative score is shown as 0.
			TextScore.GetComponent<Text>().text = 0.ToString();
			FailUI.SetActive (true);
			NPCSprite.enabled = false;
			GetComponent<AudioSource>().PlayOneShot(AllAudio.GetComponent<GamePlayMusic>().FailAudio);
			// The line is taken from the first Said_fair entry.
			FailNPCText.text = NPCJson ["Said_fair"][0]["Said_Fair"].ToString ();
		}
	}
	//遊戲獲勝後等待數秒顯示成功畫面
	private IEnumerator WaitSuccessUI(int sec){
		// sec is in seconds; GameSuccessUI passes 3.
		yield return new WaitForSeconds (sec);
		MainCamera.GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource>().PlayOneShot(AllAudio.GetComponent<GamePlayMusic>().SuccessAudio);
		SuccessUI.SetActive (true);
		if (NPCIns.childCount > 0) {
			// Destroy takes effect at the end of the frame, and the new copy goes under
			// SuccessNPC, so the two never clash.
			Destroy (NPCIns.GetChild (0).gameObject);
		}  
		GameObject SuccNPCObject  = Instantiate (Resources.Load<GameObject> ("Prefab/NPC/NPC_0" + NowNPCNumber));
		if (NowNPCNumber == 13) {
			SuccNPCObject.transform.SetParent (SuccessNPC);
			SuccNPCObject.transform.localPosition = new Vector3 (0, -380, -30);
			SuccNPCObject.transform.localScale = new Vector3 (4,4,4);
		} else if (NowNPCNumber == 14) {
			SuccNPCObject.transform.SetParent (SuccessNPC);
			SuccNPCObject.transform.localPosition = new Vector3 (-268, -734, -30);
			SuccNPCObject.transform.localScale = new Vector3 (4,4,4);
		} else {
			SuccNPCObject.transform.SetParent (SuccessNPC);
			SuccNPCObject.transform.localPosition = new Vector3 (0, 0, -30);
			SuccNPCObject.transform.localScale = new Vector3 (4,4,4);
		} 

	}
	private void CheckNPCPrefab(){
		if (NPCIns.childCount > 0) {
			Destroy (NPCIns.GetChild (0).gameObject);
		} else if ( SuccessNPC.childCount > 0 ){
			Destroy (SuccessNPC.GetChild (0).gameObject);
		} else if(FailNPC.childCount >0){
			Destroy (FailNPC.GetChild (0).gameObject);
		}
	}

}
