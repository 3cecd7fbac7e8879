/*
 * Advances the tutorial only when the shown gift name, after trimming spaces, equals one fixed
 * item name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TalkSendGift : MonoBehaviour
{


    //顯示送出去的道具
    public Text SendGiftName;

    //教學UI
    public GameObject Canvas;

    //檢查網送的物品名稱
    public void CheckGiftName()
    {
        if(SendGiftName.text.Trim()== "高級奶精咖啡")
        {
            Canvas.GetComponent<NoviceTeaching>().AddStep();
        }
    }
}  
