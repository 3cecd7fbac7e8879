/*
 * Runs a settlement animation. PointDown plays SuccessMoney, and CloseSussUI ends the settlement
 * and pays ToWorkTopic.TopicMoney through the ToWorkTopic on the Canvas object. It then plays the
 * canvas sound and destroys this object.
 */
using UnityEngine;

/// <summary>
/// 書桌的金額動畫互動
/// </summary>
public class ToWorkAnim : MonoBehaviour
{
    private GameObject Canvas;
    private ToWorkTopic toworktopic;
    private AudioSource CanvasAudio;
    public AudioClip ReceiveAudio;
	// Use this for initialization
	void Start ()
	{
	    // Requires an active object named "Canvas" when this starts, or the lookups below fail.
	    Canvas = GameObject.Find("Canvas");
	    toworktopic = Canvas.GetComponent<ToWorkTopic>();
	    CanvasAudio = Canvas.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void CloseSussUI()
    {
        toworktopic.LeaveSettlement();
        toworktopic.AddMoney(toworktopic.TopicMoney);
        CanvasAudio.Play();
        Destroy(this.gameObject);
    }

    void PlayReceiveAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(ReceiveAudio);
    }

    public void PointDown()
    {
        GetComponent<Animator>().Play("SuccessMoney");
    }
}
