using UnityEngine;

public class LoagingEnter : MonoBehaviour
{
    public GameObject Text;
    public GameObject Entering;
    // Start is called before the first frame update
    void Start()
    {
        Text.SetActive(false);
        Entering.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Swaps the state set in Start, so exactly one of Entering and Text is active.
    /// </summary>
    void LoadinggEnter()
    {
        Entering.SetActive(false);
        Text.SetActive(true);
    }
    private void PlaySendAudio()
    {
        GetComponent<AudioSource>().Play();
    }
}
