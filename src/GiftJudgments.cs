/*
 * Handles the three gift outcomes after a round. Gift_Good shows the guessed gift's sprite, picked
 * from the same two sheets by the same name rule as GamePlayManager, and records its name.
 * Gift_Soso and Gift_Bad show and record the money from the first entry of their JSON list. Each
 * one ends by showing BackBtn.
 */
using UnityEngine;
using LitJson ;
using UnityEngine.UI;

public class GiftJudgments : MonoBehaviour {

	private JsonData NPCJson ;
	private string JsonName ;
	//付出的禮物
	public GameObject GiftImg ;
	public GameObject BackBtn ;
	public GameObject Canvas;
	private GamePlayManager gameplaymanager;
	public Text GetMoney;
	public GameObject AllAudio;

	//物品禮物資源夾
	private Object[] NPCGiftImages;
	//拼圖禮物資源夾
	private Object[] NPCGiftTPImages;
	// Use this for initialization
	void Start () {
		gameplaymanager = Canvas.GetComponent<GamePlayManager> ();
		NPCJson = gameplaymanager.NPCJson;
		NPCGiftImages = Resources.LoadAll<Sprite>("NPCGift/O_Gift");
		NPCGiftTPImages = Resources.LoadAll<Sprite> ("NPCGift/O_TP");
	}
	public void Gift_Good(){
		string giftImgName =	gameplaymanager.GuessImage;
		AllAudio.GetComponent<AudioSource> ().PlayOneShot (AllAudio.GetComponent<GamePlayMusic>().GiftGood);

		if (giftImgName.Contains ("Gift")) {
			GiftImg.GetComponent<Image>().sprite = (Sprite)NPCGiftImages [int.Parse (giftImgName.Substring (7))];
		}else{
			GiftImg.GetComponent<Image>().sprite = (Sprite)NPCGiftTPImages[int.Parse (giftImgName.Substring (5))];
		}
		// Singleton keeps the sprite name, not the parsed index.
		Singleton.NPCGift = giftImgName;
		BackBtn.SetActive (true);
	}
	public void Gift_Soso(){
		GetMoney.text = NPCJson ["SendGift_Soso"][0]["Money"].ToString ();
		// The explicit int cast needs Money to be stored as a JSON integer.
		Singleton.NPCGiveMoney = (int)NPCJson ["SendGift_Soso"][0]["Money"];
		BackBtn.SetActive (true);
	}
	public void Gift_Bad(){
		GetMoney.text = NPCJson ["SendGift_Bad"][0]["Money"].ToString ();
		Singleton.NPCGiveMoney = (int)NPCJson ["SendGift_Bad"][0]["Money"];
		BackBtn.SetActive (true);
	}
}
