/*
 * Lets the player drag a ribbon sideways on the packaging step of the tutorial, with the ribbon's
 * number deciding which direction counts. A drag moves the object only along x and plays the drag
 * sound once. If the ribbon is pulled back past its frame Rib, it snaps back onto the frame.
 * Touching the wall tagged for its number marks the pull as successful. OnDragExit then either
 * resets the ribbon and plays AnimName on Canvas, or calls NoviceTeaching.AddStep.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewHardDrag : MonoBehaviour
{
    private float offsetX;
    private float offsetY;

    private float startx;
    private float starty;
    private Vector3 prePos;
    /// <summary>
    /// It is set through ThisNumber: 1 must move left to the PackageWallW wall and 2 must move
    /// right to PackageWallE. Other values never snap back and never succeed.
    /// </summary>
    private int ThisNumbering;

    //這個物件的方框
    public GameObject Rib;

    //包裝的位置
    public RectTransform Grids;

    //碰到牆壁超出範圍的bool
    private bool AgainMove;

    //只拉一次回成功音效的bool
    private bool Origin;

    //只拉一次音效的bool
    private bool PlayMusicc;

    //拉緞帶音效
    public AudioSource DragAudio;
    //主UI
    public GameObject Canvas;
    public string AnimName;

    //碰到方框誤差值
    private float RangeMath = 30;
    void Start()
    {

    }

    void Update()
    {

    }
    //緞帶是1號物件H2為2號物件V3為3號物件V4為4號物件
    public void ThisNumber(int number)
    {
        ThisNumbering = number;
    }
    private void OnMouseDown()
    {
        Vector3 mouse_m = Input.mousePosition;
        //把Z軸轉正為1,X軸轉正為1，不然按下去位置不對
        mouse_m.y = starty;
        // starty is never assigned, so it stays 0 and the press point is taken at screen y 0; only
        // the x of prePos matters in the drag.
        mouse_m.z = 10;
        //將滑鼠所在位置轉為Unity內座標點
        prePos = Camera.main.ScreenToWorldPoint(mouse_m);

        //這個物件的方框
        Rib.GetComponent<Image>().color = Color.gray;
    }

    private void OnMouseDrag()
    {
        Origin = true;
        //最後位置
        Vector3 mouse_m = Input.mousePosition;

        mouse_m.z = 10;
        // With z at 10 the point is 10 units in front of the camera. For example, if the mouse
        // moves from world x 1.0 to 1.5, 0.5 is added to x, and y gets starty (0) added, so it
        // does not change.
        Vector3 mouseUnity_3D = Camera.main.ScreenToWorldPoint(mouse_m);

        //最後位置與按下去的位置差
        Vector3 offset_3D = mouseUnity_3D - prePos;

        if (DragAudio.isPlaying == false && PlayMusicc == false) 
        {
            PlayMusicc=true;
            DragAudio.Play();
        }

        //位移
        transform.position += new Vector3(offset_3D.x, starty);

        // prePos is refreshed every frame, so the next offset covers only the next frame's
        // movement.
        prePos = Camera.main.ScreenToWorldPoint(mouse_m);


        //包裝葿，但H2緞帶往右，V2緞帶往下
        if (ThisNumbering == 2)
        {
            // Origin is set true at the top of every drag call, so this check runs on every frame.
            // Ribbon 2 moved left of Rib's x is snapped onto Rib, and ribbon 1 moved right of it
            // is handled the same way.
            if (transform.position.x < Rib.transform.position.x && Origin == true)
            {
                print("回到原點");
                Origin = false;
                transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                Rib.GetComponent<Image>().color = new Color32(255,255,255,255);

            }
        }

        else if(ThisNumbering == 1)
        {
            if (transform.position.x > Rib.transform.position.x && Origin == true)
            {
                print("回到原點");
                Origin = false;
                transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "PackageWallW" && ThisNumbering == 1)
        {
            if (AgainMove == false)
            {
                print("碰到牆壁");
                // AgainMove is the success flag that OnDragExit reads; it is never cleared in this
                // class.
                AgainMove = true;
            }
            // Writing a Vector2 back into the position keeps x and y but sets z to 0.
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }

        else if(other.gameObject.tag == "PackageWallE"&& ThisNumbering == 2)
        {
            if (AgainMove == false)
            {
                print("碰到牆壁");
                AgainMove = true;
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// This is public and not a Unity message, so it must be called from outside when the drag
    /// ends. It stops the sound, lets it play again on the next drag, and then checks whether a
    /// wall was touched.
    /// </summary>
    public void OnDragExit()
    {
        Origin = false;

        DragAudio.Stop();

        PlayMusicc = false;

        GetComponent<Image>().color = Color.gray;
        // Because AgainMove is never reset, every OnDragExit after the first success takes the
        // success branch and calls AddStep again.
        if (AgainMove == false)
        {
            print("沒成功");
            transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
            Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Canvas.GetComponent<Animator>().Play(AnimName);
        }
        else
        {
            print("成功");
            //告知新手教學腳本步驟

            Canvas.GetComponent<NoviceTeaching>().AddStep();
        }
    }
}
