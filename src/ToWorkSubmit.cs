/*
 * Checks whether the package is fully wrapped when the player submits. One ray per wall object in
 * Block is tested against the PackPaper layer. The first miss shows a not-packed message and stops
 * the loop. When every ray hits, it shows the success panel with the reward taken from ToWorkTopic
 * and pauses that script's timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToWorkSubmit : MonoBehaviour
{

    /// <summary>
    /// If Block is empty the loop never runs, so Submit shows no message and no success panel.
    /// </summary>
    public GameObject[] Block; //牆壁的陣列
    public GameObject SubmitText; //每個地方都要顯示包裝或是事件處理的關鍵字
    public GameObject Canvas;
    private GameObject PackUI;
    private GameObject SuccessUI;
    private GameObject InsUI;
    private GameObject MoneyText;

    private ToWorkTopic toworktopic;

    private AudioSource CanvasAudioSource;
    // Use this for initialization
    void Start()
    {
        // Looked up by name, so exactly one active object named PackUI should exist when Start
        // runs, or the success panel gets no parent.
        PackUI = GameObject.Find("PackUI");
        SuccessUI = Resources.Load("Prefab/ToWork/SuccessUI") as GameObject;
        Canvas = GameObject.Find("Canvas");
        toworktopic = Canvas.GetComponent<ToWorkTopic>();
        CanvasAudioSource = Canvas.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Submit()
    {
        CanvasAudioSource.PlayOneShot(Canvas.GetComponent<ToWorkTopic>().SubmitBtn);
        for (int i = 0; i < Block.Length; i++)
        {
            // The ray starts at the wall and points along the wall's own position vector, with
            // unlimited length; the returned hit converts to true only if a PackPaper collider was
            // struck.
            bool IsPacked = Physics2D.Raycast(Block[i].transform.position, Block[i].transform.position, float.PositiveInfinity, 1 << LayerMask.NameToLayer("PackPaper")); //射線看看有沒有包好

            if (IsPacked == false)
            {
                SubmitText.GetComponent<Text>().text = "尚未包裝好";
                SubmitText.GetComponent<Animator>().Play("Text");


                break;
            }
            else
            {
                // Each wall that passes overwrites the message, so the success text stays only
                // when no later wall fails.
                SubmitText.GetComponent<Text>().text = "任務成功！";
                SubmitText.GetComponent<Animator>().Play("Text");
                // The success panel is built only when the last wall also passes; with three walls
                // that means i equals 2.
                if (i == Block.Length - 1)
                {
                    GameObject success = Instantiate(SuccessUI);
                    success.transform.SetParent(PackUI.transform);
                    // Parented under PackUI and placed at its centre, 30 units toward the camera
                    // on z.
                    success.transform.localPosition = new Vector3(0, 0, -30);
                    CanvasAudioSource.Stop();
                    CanvasAudioSource.PlayOneShot(Canvas.GetComponent<ToWorkTopic>().SuccessAudio);
                    success.GetComponent<Animator>().Play("SuccessAnimation");
                    MoneyText = success.transform.Find("Reward").gameObject;
                    MoneyText.GetComponent<Text>().text = toworktopic.TopicMoney.ToString();
                    // Stops the countdown so time cannot run out behind the success panel.
                    toworktopic.PauseGame();
                }
            }


        }




    }
    void AnimSubmitText()
    {
        SubmitText.GetComponent<Animator>().Play("SubmitText");
    }

}
