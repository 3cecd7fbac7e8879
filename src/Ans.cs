/*
 * Handles a click on one answer button by comparing the button's child text with GamePlayManager's
 * correct answer. A match plays the right sound and starts the success flow. A miss plays the
 * error sound, locks the button, takes 50 from the score label and lets GamePlayManager check for
 * a loss.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ans : MonoBehaviour {
	public GameObject Score;
	public GameObject AllAudio;
	public GameObject ErrorIcon;

	AudioSource AllAudioSource;
	private GamePlayManager gameplaymanager;
	private int AnsNumber;
	private string CorrectAns;
	private string scoretext;
	private int GameScore;
	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
		ErrorIcon.SetActive (false);
		gameplaymanager = GameObject.Find("Canvas").GetComponent<GamePlayManager>();
		AllAudioSource = AllAudio.GetComponent <AudioSource>();
		// This is copied once, so it holds AnsText as it is at the moment this Start runs.
		CorrectAns = gameplaymanager.AnsText;
	}

	public void verificationAns(){
		string chooseAns = gameObject.GetComponentInChildren<Text>().text;
		if (string.Compare(chooseAns, CorrectAns) == 0){
			AllAudioSource.PlayOneShot (AllAudio.GetComponent<GamePlayMusic>().RightAudio);
			gameplaymanager.GameSuccessUI ();
		}else{	
			AllAudioSource.PlayOneShot (AllAudio.GetComponent<GamePlayMusic>().ErrorAudio);
			ErrorIcon.SetActive (true);
			GetComponent<Button> ().interactable=false;
			Score.GetComponent<Animator> ().SetBool ("IsBigReduce",true);
			scoretext = gameplaymanager.TextScore.GetComponent<Text> ().text;
			// The score lives only in the label text, so it is parsed, reduced and written back;
			// for example, 120 becomes 70.
			GameScore = int.Parse (scoretext)-50;
			gameplaymanager.TextScore.GetComponent<Text>().text = GameScore.ToString ();
			gameplaymanager.GameFail ();
		}
	}
}
