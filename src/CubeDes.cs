/*
 * Lets a block be clicked once: a click animates the gift and the score, takes 5 from the score
 * label, asks GamePlayManager to check for a loss and then disables the button. thisanimPlay
 * starts one of four block animations at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeDes : MonoBehaviour {
	public GameObject Gift;
	public GameObject Score;
	private GamePlayManager gameplaymanager;
	private string scoretext;
	private int GameScore;

	// Use this for initialization
	void Start () {
		gameplaymanager = GameObject.Find("Canvas").GetComponent<GamePlayManager>();
	}
		public void DestoryCube(){
		Gift.GetComponent<Animator> ().SetBool ("IsMove",true);
		Score.GetComponent<Animator> ().SetBool ("IsReduce",true);
		scoretext = gameplaymanager.TextScore.GetComponent<Text> ().text;
		GameScore = int.Parse (scoretext)-5;
		gameplaymanager.TextScore.GetComponent<Text>().text = GameScore.ToString ();
		gameplaymanager.GameFail ();
		GetComponent<Button> ().interactable=false;
	}

	public void thisanimPlay(){
		// The int overload excludes the upper bound, so number is 0 to 3 and the played state is
		// Blockanim0 to Blockanim3.
		int number = Random.Range (0, 4);
		GetComponent<Animator> ().Play("Blockanim"+number.ToString());
	}
}
