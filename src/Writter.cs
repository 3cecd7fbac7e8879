/*
 * Spawns a numbered writer prefab under BigPhotoIns, and can destroy its own object.
 */
using UnityEngine;

public class Writter : MonoBehaviour {
    public Transform BigPhotoIns;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void DesMyself()
    {
        // A zero delay still removes the object at the end of the current frame.
        Destroy(gameObject,0);
    }
    public void WritterDay(int number)
    {
        // The number is appended after "Writter0"; e.g. 3 loads Writter03 and 12 loads Writter012.
        GameObject prefab = Resources.Load("Prefab/Writter/Writter0"+number) as GameObject;
        GameObject ins = Instantiate(prefab);
        ins.transform.SetParent(BigPhotoIns);
        // SetParent keeps world scale by default, so the local scale is reset to 1.
        ins.transform.localScale = new Vector3(1,1,1);
        ins.transform.localPosition = new Vector3(0, 0, -30);
    }
}
