using UnityEngine;

public class PlayEnd : MonoBehaviour
{
    public Transform EndIns;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayNPCEndAnim()
    {
        // The path is End0 plus NowRegisterNPC, so NPC 3 loads End03 and a value of 10 loads
        // End010.
        var EndOb= Resources.Load<GameObject>("Prefab/Register/End/End0"+Singleton.NowRegisterNPC);
        var EndAnim = Instantiate(EndOb);
        EndAnim.transform.SetParent(EndIns);
        EndAnim.transform.localScale = new Vector3(1f, 1f, 1f);
        EndAnim.transform.localPosition = new Vector3(0f, 0f, -30f);
    }
}
