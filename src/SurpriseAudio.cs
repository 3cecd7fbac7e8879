/*
 * Plays the Surprise or SurpriseBG clip on this object's AudioSource; CloseOpenAnim hides BagDesUI
 * and sets the OpenAnimEnd animator flag. All three methods are private.
 */
using UnityEngine;

public class SurpriseAudio : MonoBehaviour {
	public GameObject BagDesUI;
	public AudioClip Surprise ;
	public AudioClip SurpriseBG ;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void PlayOpenSurpriseAnim(){
		GetComponent<AudioSource> ().PlayOneShot (Surprise);
	}
	private void PlayOpenSurpriseBG(){
		GetComponent<AudioSource> ().PlayOneShot (SurpriseBG);
	}
	private void CloseOpenAnim(){
		BagDesUI.SetActive (false);
		GetComponent<Animator> ().SetBool ("OpenAnimEnd", true);
	}
}
