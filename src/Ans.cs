using UnityEngine;
using UnityEngine.UI;

public class Ans : MonoBehaviour {
	public GameObject Score;
	public GameObject AllAudio;
	public GameObject ErrorIcon;

	AudioSource AllAudioSource;
	private GamePlayManager gameplaymanger;
	private int AnsNumber;
	private string CorrectAns;
	private string scoretext;
	private int GameScore;
	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
		ErrorIcon.SetActive (false);
		gameplaymanger = GameObject.Find("Canvas").GetComponent<GamePlayManager>();
		AllAudioSource = AllAudio.GetComponent <AudioSource>();
		CorrectAns = gameplaymanger.AnsText;
	}

	public void verificationAns(){
		string strSQL = gameObject.GetComponentInChildren<Text>().text;
		if (string.Compare(strSQL, CorrectAns) == 0){
			AllAudioSource.PlayOneShot (AllAudio.GetComponent<GamePlayMusic>().RightAudio);
			gameplaymanger.GameSuccessUI ();
		}else{	
			AllAudioSource.PlayOneShot (AllAudio.GetComponent<GamePlayMusic>().ErrorAudio);
			ErrorIcon.SetActive (true);
			GetComponent<Button> ().interactable=false;
			Score.GetComponent<Animator> ().SetBool ("IsBigReduce",true);
			scoretext = gameplaymanger.TextScore.GetComponent<Text> ().text;
			GameScore = int.Parse (scoretext)-50;
			gameplaymanger.TextScore.GetComponent<Text>().text = GameScore.ToString ();
			gameplaymanger.GameFail ();
		}
	}
}
