/*
 * Rates a won round by its final score, showing one of three gift objects and the matching NPC
 * line. The JSON it reads is the one GamePlayManager loaded in Awake, which has already run when
 * this Start copies NPCJson.
 */
using UnityEngine;
using LitJson ;
using UnityEngine.UI;

public class GameSuccess : MonoBehaviour {
	private Transform GiftParent ;
	private GameObject GiftChild ;
	public Text AssessText;
	private JsonData NPCJson ;
	private GamePlayManager gameplaymanager ;
	public GameObject Gift_Money ;
	public GameObject Gift_Good ;
	public GameObject Gift_Bad ;
	//Character item or Character likes = Good
	public int GoodGiftScore ;
	// Use this for initialization
	void Start () {
		gameplaymanager = GetComponent <GamePlayManager>();
		NPCJson = gameplaymanager.NPCJson;
	}
	public void GameScore(int Score){
		// The checks run top-down: with GoodGiftScore at 80, a score of 95 is Good, 60 is SoSo and
		// 30 is Bad. If GoodGiftScore is 40 or less, the SoSo branch cannot be reached.
		if (Score >= GoodGiftScore) {
			Gift_Good.SetActive (true);
			Gift_Money.SetActive (false);
			Gift_Bad.SetActive (false);
			AssessText.text = NPCJson ["Said_Good"] [0] ["Said_Good"].ToString ();
		} else if (Score >= 40) {
			Gift_Good.SetActive (false);
			Gift_Money.SetActive (true);
			Gift_Bad.SetActive (false);
			AssessText.text = NPCJson ["Said_SoSo"] [0] ["Said_SoSo"].ToString ();
		} else {
			Gift_Good.SetActive (false);
			Gift_Money.SetActive (false);
			Gift_Bad.SetActive (true);
			AssessText.text = NPCJson ["Said_NotGood"] [0] ["Said_NotGood"].ToString ();

		}
	}
}
