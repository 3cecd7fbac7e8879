/*
 * Moves the tutorial Animator through states named "NT" plus a number. AddStep plays the next
 * state only after NTanim has counted the current one as finished. Start checks
 * Singleton.AnimtorNumber: the value 47 starts a short run that begins at NT47, and when it
 * reaches step 63 it jumps to NT158.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NoviceTeaching : MonoBehaviour 
{

    //紀錄步驟進度
    public int Progress;
    //精細教學終點
    private int EndSegment;

    //維細教學模式
    private bool JustSegment;

    //教學接續點
    private int Points = 1;
    void Start()
    {

        IsNeedJumpAnimtor();

    }

    //播放教學下個步驟動畫
    public void AddStep()
    {

        print("Points  "+Points);

        // Steps that arrive before NTanim has raised Progress are ignored. For example, with
        // Progress 1 and Points 1, Points becomes 2 and NT2 plays; a second AddStep before NTanim
        // does nothing, because Progress 1 no longer equals Points 2.
        if(Progress == Points)
        {
           
            Points += 1;
            string ProgressAnim = "NT" + Points;

            print("接下來播放:  "+ProgressAnim);

            gameObject.GetComponent<Animator>().Play(ProgressAnim);


            if (JustSegment)
            {
                if(Points== EndSegment)
                {
                    JumpNoviceTeacging();
                }
            }


        }
    }

    //教學程式完成時紀錄進度
    public void NTanim()
    {
        Progress += 1;
        print("progress" + Progress);
    }

    //出包手動開啟Animator用
    public void openAnimator()
    {
        gameObject.GetComponent<Animator>().enabled = true;
    }

    public void test(int number)
    {
        // This puts Progress one behind Points, so one NTanim call is needed before AddStep can
        // move past NTn.
        Progress = number - 1;
        Points = number;
        gameObject.GetComponent<Animator>().Play("NT" + number);
    }

    public void GoToMain()
    {
        SceneManager.LoadSceneAsync("GameMain");
    }

    public void JumpNoviceTeacging()
    {

        Progress = 0;
        Points = 1;
        gameObject.GetComponent<Animator>().Play("NT158");

    }

    private void EndTeaching()
    {
        // Setting this back to 0 makes a later IsNeedJumpAnimtor skip the short run.
        Singleton.AnimtorNumber = 0;
    }

    //檢查Singlton 需要短教學進入某個步驟
    private void IsNeedJumpAnimtor()
    {

        // 回到新手教學在導正需要短時程教學的判定
        int singltonNumber = Singleton.AnimtorNumber;
        // Any nonzero value turns on JustSegment, but only 47 sets a start point and an end point.
        // For other values EndSegment stays 0, which Points (starting at 1 and only going up)
        // never reaches.
        if (singltonNumber != 0)
        {

            //做精細教學
            JustSegment = true;

            //商品名子轉正(轉正頂端物件開啟七八次)
            if (singltonNumber == 47)
            {

                //測試跳教學
                EndSegment = 63;

                Progress = singltonNumber - 1;
                Points = singltonNumber;
                gameObject.GetComponent<Animator>().Play("NT" + singltonNumber);
            }

        }
    }
}
