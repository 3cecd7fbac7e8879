/*
 * Holds one private method that destroys the GameObject this component is on.
 */
using UnityEngine;

public class PhotoAnim : MonoBehaviour {

	
	void Start () {
		
	}
	
	void Update () {
		
	}

    private void DesPhotoAnim()
    {
        Destroy(gameObject);
    }
}
