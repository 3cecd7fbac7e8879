/*
 * Clears the Animator's Package flag set by PackGrid.PickGiftBtn and empties the gift image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageBool : MonoBehaviour {
	public GameObject GiftImg;
	public Material m;
	void Start () {
		
	}
	
	void Update () {
		
	}
	void PackageAnimBool()
	{
		GetComponent<Animator>().SetBool("Package",false);
		GiftImg.GetComponent<Image>().sprite=null;
		GiftImg.GetComponent<Image>().material = m;
	}
}
