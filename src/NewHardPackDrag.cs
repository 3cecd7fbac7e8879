/*
 * Lets the player drag a box freely and always returns it to where the press began when the mouse
 * is released. While it overlaps a collider tagged "Pack", IsPack is true. Releasing at that
 * moment plays this object's AudioSource and advances the NoviceTeaching tutorial on Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewHardPackDrag : MonoBehaviour
{
    //物件原始位置
    private float startx;
    private float starty;

    private Vector3 prePos;

    //是否在包裝盒上
    private bool IsPack;
    //主UI
    public GameObject Canvas;

    void Update()
    {

    }
    private void OnMouseDown()
    {
        //按下的瞬間滑鼠位置
        Vector3 mouse_m = Input.mousePosition;
        //把Z軸轉正為1
        mouse_m.z = 10;
        // The position at the press is stored so that OnMouseUp can put the object back.
        startx = transform.position.x;
        starty = transform.position.y;

        //將滑鼠所在位置轉為Unity內座標點
        prePos = Camera.main.ScreenToWorldPoint(mouse_m);
    }

    private void OnMouseDrag()
    {
        //最後位置偏移量
        Vector3 mouse_m = Input.mousePosition;
        mouse_m.z = 10;

        //最後滑鼠位置轉為Unity內座標點
        Vector3 mouseUnity_3D = Camera.main.ScreenToWorldPoint(mouse_m);

        //最後位置與按下去的位置差
        Vector3 offset_3D = mouseUnity_3D - prePos;

        //物件的最新位置與之前位置偏移量
        transform.position += new Vector3(offset_3D.x, offset_3D.y);

        prePos = Camera.main.ScreenToWorldPoint(mouse_m);
    }

    private void OnMouseUp()
    {
        // The box returns on every release, whether or not it was dropped on the box target; the
        // new Vector3 also sets z to 0.
        transform.position = new Vector3(startx, starty);
        
        //判定包裝盒精準位置判定後在腳本內觸發動畫
        if (IsPack)
        {
            // IsPack is cleared before the step is reported, so one drop advances the tutorial
            // only once.
            IsPack = false;
            gameObject.GetComponent<AudioSource>().Play();
            //告知新手教學腳本步驟
            Canvas.GetComponent<NoviceTeaching>().AddStep();
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pack")
        {
            IsPack = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Pack")
        {
            IsPack = false;
        }
    }
}
