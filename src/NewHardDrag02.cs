/*
 * Works like the sideways ribbon drag, but moves along y for ribbons 3 and 4. A move flag locks
 * further dragging once the ribbon snaps back or touches its target. A drag plays the sound once
 * and adds only the vertical mouse offset. Ribbon 3 snaps back below its frame Rib and ribbon 4
 * snaps back above it. The tagged walls, or a PackPaperV object for either ribbon, mark success.
 * OnDragExit resets the ribbon and plays AnimName on Canvas on failure, or calls
 * NoviceTeaching.AddStep on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewHardDrag02 : MonoBehaviour
{
    private float offsetX;
    private float offsetY;

    private float startx;
    private float starty;
    private int ThisNumbering;
    private Vector3 prePos;

    //這個物件的方框
    public GameObject Rib;

    //包裝的位置
    public RectTransform Grids;

    //已檢察過蝴蝶的bool
    private bool move = true;

    //碰到牆壁超出範圍的bool
    private bool AgainMove;

    //只拉一次回成功音效的bool
    private bool Origin;

    //只拉一次音效的bool拉到碰牆壁第二次移出消失
    private bool PlayMusicc,Draging;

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
    //緞帶是3號物件S4為4號物件
    public void ThisNumber(int number)
    {
        ThisNumbering = number;
    }
    private void OnMouseDown()
    {
        //按下的瞬間滑鼠位置
        Vector3 mouse_m = Input.mousePosition;
        //把Z軸轉正為1,Y軸轉正為1，不然按下去位置不對
        mouse_m.x = startx;
        // startx is never assigned, so the press point is taken at screen x 0; only the y of
        // prePos matters later.
        mouse_m.z = 10;

        //將滑鼠所在位置轉為Unity內座標點
        prePos = Camera.main.ScreenToWorldPoint(mouse_m);

        //這個物件的方框
        Rib.GetComponent<Image>().color = Color.gray;

    }

    private void OnMouseDrag()
    {
        // When move is false the drag does nothing. It becomes false on a snap back, a target hit
        // or any drag end, and only a failed OnDragExit sets it true again.
        if (move == true)
        {
            Origin = true;

            Draging = true;
            //最後位置偏移量
            Vector3 mouse_m = Input.mousePosition;
            // Same mapping as the press: the mouse is placed 10 units in front of the camera. x
            // gets startx (0) added, so a mouse move from world y 2.0 to 1.6 moves the ribbon down
            // by 0.4 and leaves x unchanged.
            mouse_m.z = 10;

            //最後滑鼠位置轉為Unity內座標點
            Vector3 mouseUnity_3D = Camera.main.ScreenToWorldPoint(mouse_m);

            //最後位置與按下去的位置差
            Vector3 offset_3D = mouseUnity_3D - prePos;

            if (DragAudio.isPlaying == false && PlayMusicc == false)
            {
                PlayMusicc = true;

                DragAudio.Play();
            }

            //物件的最新位置與之前位置偏移量
            transform.position += new Vector3(startx, offset_3D.y);

            prePos = Camera.main.ScreenToWorldPoint(mouse_m);

            //包裝葿，但S2緞帶往上，S1緞帶往下
            if (ThisNumbering == 3)
            {
                // A snap back clears move, so the ribbon stays locked on its frame until
                // OnDragExit runs.
                if (transform.position.y < Rib.transform.position.y && Origin == true)
                {
                    print("回到原點");
                    move = false;
                    Origin = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }
            }

            else if (ThisNumbering == 4)
            {
                if (transform.position.y > Rib.transform.position.y && Origin == true)
                {
                    print("回到原點");
                    move = false;
                    Origin = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }
            }
        }
    }
    //打到南邊牆壁
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Ribbon 4 needs the PackageWallS tag and ribbon 3 needs PackageWallSouth. Each hit locks
        // the ribbon and sets the success flag once.
        if (other.gameObject.tag == "PackageWallS" && ThisNumbering == 4)
        {
            if (AgainMove == false)
            {
                print("碰到牆壁");
                move = false;
                AgainMove = true;
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }

        else if (other.gameObject.tag == "PackageWallSouth" && ThisNumbering == 3)
        {
            if (AgainMove == false)
            {
                print("碰到牆壁");
                move = false;
                AgainMove = true;
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
        else if(other.gameObject.tag == "PackPaperV")
        {
            // PackPaperV counts for either ribbon number, unlike the two wall tags.
            if (AgainMove == false)
            {
                print("碰到緞帶");
                move = false;
                AgainMove = true;
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
    }

    public void OnDragExit()
    {
        // move is cleared first and set true again only on failure, so after a success the ribbon
        // stays locked for the rest of this object's life.
        move = false;

        Origin = false;

        DragAudio.Stop();

        PlayMusicc = false;

        Draging = false;

        GetComponent<Image>().color = Color.gray;
        if (AgainMove == false)
        {
            print("沒成功");
            move = true;
            transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
            Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Canvas.GetComponent<Animator>().Play(AnimName);
        }
        else
        {
          
            //告知新手教學腳本步驟
            Canvas.GetComponent<NoviceTeaching>().AddStep();
        }
    }

}
