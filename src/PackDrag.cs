/*
 * Lets a UI sprite be dragged onto a 2D trigger tagged "Pack" and, when released over it, packs
 * the gift through the PackGrid and InventoryGiftGrid found on the UI object. OnMouseDown records
 * the start position and the pointer's world position, OnMouseDrag moves the sprite only while
 * IsHaveGift is true, and OnMouseUp snaps it back and runs the packing calls if the trigger set
 * IsPack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is used to control the sprite at the time of package.
/// </summary>
public class PackDrag : MonoBehaviour {
	private Vector3 prePos;
	private float startx, starty;
	public GameObject UI;
	public Material m;
	PackGrid packgrid;
	InventoryGiftGrid inventorygiftgrid;
	private bool IsPack=false;
	public bool IsHaveGift = false;
	// Use this for initialization
	void Start () {
		packgrid=UI.GetComponent<PackGrid>();
		inventorygiftgrid = UI.GetComponent<InventoryGiftGrid>();
		IsHaveGift = false;
	}
	
	void OnMouseDown () {
		// A depth of 10 maps the pointer onto a plane 10 units in front of the main camera, and
		// OnMouseDrag uses the same depth so its deltas match.
		Vector3 screen =new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
		startx = transform.position.x;
		starty= transform.position.y;
		prePos = Camera.main.ScreenToWorldPoint(screen);
	}
	public void BoolIsHaveGift()
	{
		IsHaveGift = false;
	}
	void OnMouseDrag()
	{
	    
		if (IsHaveGift==true)
		{
			Vector3 screen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
			Vector3 curPos = Camera.main.ScreenToWorldPoint(screen);
			Vector3 posDif = curPos - prePos;
			transform.position += new Vector3(posDif.x,posDif.y);
			prePos = Camera.main.ScreenToWorldPoint(screen);
		}
	}

    void OnMouseUp()
    {
		// The sprite returns to its recorded x and y, with z set to 0, whether or not a pack
		// happened.
		transform.position = new Vector3(startx, starty);
		if (IsPack==true)
		{
			packgrid.PickGiftBtn();
			inventorygiftgrid.PickToBagGift();
			IsPack = false;
			IsHaveGift = false;
			GetComponent<AudioSource>().Play();
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag=="Pack")
		{
			IsPack = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag=="Pack")
		{
			IsPack = false;
		}
	}

	public void PackSpritesClean()
	{
		GetComponent<Image>().sprite=null;
		GetComponent<Image>().material=m;
	}
}
