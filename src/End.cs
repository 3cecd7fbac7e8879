using UnityEngine;
using UnityEngine.UI;
public class End : MonoBehaviour
{
    private GameObject Canvas;
    // Start is called before the first frame update
    void Start()
    {
        Canvas = GameObject.Find("Canvas");
        Canvas.GetComponent<AudioSource>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void PlayEndAudio()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the Canvas audio stopped in Start still
    /// restarts.
    /// </summary>
    private void IsEnd()
    {
        Destroy(this.gameObject);
        Canvas.GetComponent<AudioSource>().Play();
    }
}
