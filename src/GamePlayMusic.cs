using UnityEngine;

/// <summary>
/// Holds clips only; other scripts fetch them through GetComponent and play them on their own
/// AudioSource.
/// </summary>
public class GamePlayMusic : MonoBehaviour {
	public AudioClip RightAudio;
	public AudioClip ErrorAudio;	
	public AudioClip SuccessAudio;	
	public AudioClip GiftGood;	
	public AudioClip FailAudio;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
