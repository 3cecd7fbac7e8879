/*
 * Lets the player drag a piece of wrapping paper up or down only, along one side of a package.
 * OnMouseDown records the starting pointer position, and each OnMouseDrag moves the object by the
 * vertical change in the pointer since the previous frame. The move is cancelled, and the paper
 * snaps back to Rib, when it passes Rib or goes past a bound taken from Grids. A matching wall or
 * ribbon trigger also freezes it. The shared flags keep it frozen until OnDragExit clears them for
 * the next drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToWorkManager : MonoBehaviour
{
    private float offsetX;
    private float offsetY;
    private float startx;
    /// <summary>
    /// startx and starty are never assigned in this class, so both stay 0; startx is used below as
    /// the x offset, which keeps x fixed.
    /// </summary>
    private float starty;

    /// <summary>
    /// Set through ThisNumber; the value 3 selects the south rules and 4 the north rules in
    /// OnMouseDrag and OnTriggerEnter2D, and any other value applies no bounds.
    /// </summary>
    private int ThisNumbering;
    private float RangeMath = 30f; //包裝紙超出範圍 的移動 限制距離
    /// <summary>
    /// Gates OnMouseDrag; once a snap-back, bound or collision sets it false, the paper stays still
    /// until OnDragExit sets it true again.
    /// </summary>
    private bool move = true;
    private Vector3 prePos;
    public GameObject Rib;
    public GameObject SubmitText; //每個地方都要顯示包裝或是事件處理的關鍵字
    public RectTransform Grids; //選取目前要的邊界 範例到底部的話 是要是南牆，因此會取南方的牆壁
    private bool AgainMove; //如果再次發生碰撞就拒絕
    private bool Origin; //為了讓原點點不要重複生成 因此使用此判斷
    /// <summary>
    /// Makes the drag clip play at most once per drag; OnDragExit clears it.
    /// </summary>
    private bool PlayMusicc;

    private bool Draging;

    public AudioSource DragAudio;
    public AudioClip DrapClip;
    // Use this for initialization
    void Start()
    {
        // Replaces whatever AudioSource was assigned in the Inspector with the one on SubmitText,
        // so SubmitText must carry an AudioSource.
        DragAudio = SubmitText.GetComponent<AudioSource>();
    }
    public void ThisNumber(int number) //確定自己是第幾個
    {
        ThisNumbering = number;
    }
    void OnMouseDown()
    {
        Vector3 mousePos = Input.mousePosition;
        // Only the y of prePos feeds the drag delta, so replacing x here does not affect movement.
        mousePos.x = startx;
        mousePos.z = 10f;
        prePos = Camera.main.ScreenToWorldPoint(mousePos);
        // Rib stays gray while the paper is held and is turned back to white whenever the paper
        // snaps back to it.
        Rib.GetComponent<Image>().color = Color.gray;

    }
    void OnMouseDrag()
    {
        if (move)
        {
            Origin = true;
            Draging = true;
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = 10f;
            Vector3 screenPos = Camera.main.ScreenToWorldPoint(mousePos); //相對坐標 ScreenToWorldPoint 從螢幕轉向世界
            Vector3 velocity = screenPos - prePos; // screenPos 拿來算當下時間 prePos 是剛剛開始算的數據 兩者相減 可以知道玩家此次的長度是多少
            if (!DragAudio.isPlaying && !PlayMusicc)
            {
                PlayMusicc = true;
                DragAudio.PlayOneShot(DrapClip);
            }
            // x gets startx (0) and z gets 0, so only y changes; e.g. a pointer that moved 0.5
            // world units up raises the paper by 0.5 with x untouched.
            transform.position += new Vector3(startx, velocity.y); //座標轉移 x軸不準動 有準動就無法回到原點了
            // Re-sampling prePos after each move makes the next delta cover one frame only instead
            // of the whole drag.
            prePos = Camera.main.ScreenToWorldPoint(mousePos);
            if (ThisNumbering == 3) //如果是南方
            {
                if (transform.position.y < Rib.transform.position.y && Origin) //當包裝物超出 而且 位置<原點 而且 原本已經有設為原點
                {
                    print("回到原點");
                    move = false;
                    Origin = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y); //回到原點
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255); //在允許範圍內 本來是藍色的變成白的
                }
                // The south bound is twice the Grids height plus RangeMath; with a height of 200
                // the paper is rejected once y exceeds 430.
                if (transform.position.y > Grids.rect.height * 2 + RangeMath) //包裝物超出移動範圍地板
                {
                    move = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                    SubmitText.GetComponent<Text>().text = "包裝紙超出範圍";
                    SubmitText.GetComponent<Animator>().Play("Text");
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255); //在允許範圍內 本來是藍色的變成白的
                }

            }
            else if (ThisNumbering == 4) //如果是北方
            {
                if (transform.position.y > Rib.transform.position.y && Origin) //當包裝物超出 而且 位置>原點 而且 原本已經有設為原點
                {
                    print("回到原點");
                    move = false;
                    Origin = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y); //回到原點
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255); //在允許範圍內 本來是藍色的變成白的
                }
                // The north bound is one Grids height plus RangeMath; with a height of 200 the
                // paper is rejected once y drops below 230.
                if (transform.position.y < Grids.rect.height + RangeMath) //包裝物超出移動範圍地板
                {
                    move = false;
                    transform.position = new Vector2(Rib.transform.position.x, Rib.transform.position.y);
                    SubmitText.GetComponent<Text>().text = "包裝紙超出範圍";
                    SubmitText.GetComponent<Animator>().Play("Text");
                    Rib.GetComponent<Image>().color = new Color32(255, 255, 255, 255); //在允許範圍內 本來是藍色的變成白的
                }
            }
        }
    }
    /// <summary>
    /// Only the wall whose tag matches this paper's side stops it; a ribbon tag stops either side,
    /// and AgainMove makes only the first hit count until OnDragExit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "PackageWallS" && ThisNumbering == 4) //包裝物碰到牆壁 而且 是北方自己的牆壁
        {
            if (!AgainMove)
            {
                print("碰到牆壁");
                move = false;
                AgainMove = true; //已經再次碰到牆壁了
            }
            // Assigning a Vector2 keeps x and y but sets z to 0.
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
        else if (other.gameObject.tag == "PackageWallSouth" && ThisNumbering == 3) //包裝物碰到牆壁 而且 是南方自己的牆壁
        {
            if (!AgainMove)
            {
                print("碰到牆壁");
                move = false;
                AgainMove = true; //已經再次碰到牆壁了
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
        else if (other.gameObject.tag == "PackPaperV") //包裝物碰到緞帶
        {
            if (!AgainMove)
            {
                print("碰到緞帶");
                move = false;
                AgainMove = true; //已經再次碰到緞帶了
            }
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
    }
    /// <summary>
    /// Clears every per-drag flag so the next OnMouseDrag can move the paper and play the clip
    /// again, and tints this object's own Image gray.
    /// </summary>
    public void OnDragExit()
    {
        move = true;
        AgainMove = false;
        Origin = false;
        PlayMusicc = false;
        Draging = false;
        GetComponent<Image>().color = Color.gray;
    }
}
