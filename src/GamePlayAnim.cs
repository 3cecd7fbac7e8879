using UnityEngine;

public class GamePlayAnim : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Clears the flag so the reduce animation can be triggered again.
	/// </summary>
	private void ScoreBackOri(){
		GetComponent<Animator>().SetBool("IsReduce", false);
	}

	private void ScoreBigBackOri(){
		GetComponent<Animator>().SetBool("IsBigReduce", false);
	}
}
