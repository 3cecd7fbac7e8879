using UnityEngine;

public class OnLine : MonoBehaviour
{
    public GameObject UI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Hides itself, sets OnLinePlayEnd, then triggers the MapOpen photo animation.
    /// </summary>
    void CloseOnLine()
    {
        this.gameObject.SetActive(false);
        Singleton.OnLinePlayEnd = true;
        UI.GetComponent<MapOpen>().InsPhotoAnim();
    }
}
