/*
 * Plays short sound effects on demand through the AudioSource attached to the same GameObject,
 * using clips assigned in the inspector. Start caches that AudioSource, so any Play method called
 * before Start has run has no source to use. Each Play method passes one clip to PlayOneShot, so
 * several effects can sound at once without replacing each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMainAudioSource : MonoBehaviour {
    public AudioClip RibAudio;
    public AudioClip BoxAudio;
    public AudioClip BagAudio;
    public AudioClip SendBtnAudio;
    public AudioClip DeterAudio;
    public AudioClip MoneyAudio;
    public AudioClip SendMessAudio;
    public AudioClip SendGiftMessAudio;
    public AudioClip NPCSendMessAudio;
    public AudioClip RegisterAudio;
    public AudioClip NPCAudio;
    /// <summary>
    /// Filled once in Start and shared by every Play method below.
    /// </summary>
    AudioSource thisAudioSource;
   
    void Start () {
        thisAudioSource = this.GetComponent<AudioSource>();
    }
	
	void Update () {
		
	}
    /// <summary>
    /// PlayOneShot leaves the source's own clip setting alone, so these calls never change what a
    /// plain Play on this source would play.
    /// </summary>
    public void PlayRib() {
		thisAudioSource.PlayOneShot(RibAudio);
	}
    public void PlayBox()
    {
        thisAudioSource.PlayOneShot(BoxAudio);
    }
    public void PlayBag()
    {
        thisAudioSource.PlayOneShot(BagAudio);
    }
    public void PlaySendBtn()
    {
        thisAudioSource.PlayOneShot(SendBtnAudio);
    }
    public void PlayDeter()
    {
        thisAudioSource.PlayOneShot(DeterAudio);
    }
    public void PlayMoney()
    {
        thisAudioSource.PlayOneShot(MoneyAudio);
    }
    public void PlaySendMessAudio()
    {
        thisAudioSource.PlayOneShot(SendMessAudio);
    }
    public void PlaySendGiftMessAudio()
    {
        thisAudioSource.PlayOneShot(SendGiftMessAudio);
    }
    public void PlayNPCSendMessAudio()
    {
        thisAudioSource.PlayOneShot(NPCSendMessAudio);
    }
    public void PlayRegisterAudio()
    {
        thisAudioSource.PlayOneShot(RegisterAudio);
    }
}
