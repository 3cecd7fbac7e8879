/*
 * Plays button sounds for the story screens. BackToMapBtn plays the close clip and, 0.05 seconds
 * later, shows MapUI and hides LevelUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryBtnMusic : MonoBehaviour 
{
    public AudioClip CloseMusic;

    public GameObject MapUI,LevelUI;


    private AudioSource StoryAudioSource;

    void Start()
    {
        StoryAudioSource= GetComponent<AudioSource>();
    }

    public void PlayStoryBtnMusic()
    {
        StoryAudioSource.Play();
    }

    public void PlayCloseStoryBtnMusic()
    {
        StoryAudioSource.PlayOneShot(CloseMusic);
    }

    public void BackToMapBtn()
    {
        
        StoryAudioSource.PlayOneShot(CloseMusic);
        // The switch runs inside a coroutine on this component, and WaitForSeconds uses scaled
        // time, so the UI change waits while Time.timeScale is 0.
        StartCoroutine(WaitBtnPlay(0.05f));

    }

    IEnumerator WaitBtnPlay(float sec)
    {
        yield return new WaitForSeconds(sec);
        MapUI.SetActive(true);
        LevelUI.SetActive(false);
    }
}
