/*
 * Lets one bag slot button pick its gift up for packing. When the slot is unpacked (PickBox
 * unset), a click gives its number to PackGrid, shows the shared GiftImg with the matching
 * full-size sprite, marks PackDrag as holding a gift and plays a sound. When the slot is packed, a
 * click shows PackGrid's already-picked message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackBag : MonoBehaviour {
    Button button;
    public GameObject GiftImg;
    PackGrid packgrid;
    public int number;
    public string thisSpriteString;
    public GameObject PickBox;
    PackDrag packdrag;
    Object[] ShopItemImgs;
    Object[] NPCGiftImgs;
    AudioSource ClockAudio;

	void Start () {
        button = gameObject.GetComponent<Button>();
        // A new click event replaces any listeners already set on the Button, so ButtonClick is
        // the only one.
        Button.ButtonClickedEvent btnClickedEvt = new Button.ButtonClickedEvent();
        btnClickedEvt.AddListener(ButtonClick);
        button.onClick = btnClickedEvt;
        packgrid = GameObject.Find("UI").GetComponent<PackGrid>();
        // GameObject.Find returns only active objects, so GiftImg must be active when Start runs.
        GiftImg = GameObject.Find("GiftImg");
        packdrag = GiftImg.GetComponent<PackDrag>();
        thisSpriteString = GetComponent<Image>().sprite.name;
        ClockAudio = GetComponent<AudioSource>();
        ShopItemImgs = Resources.LoadAll("ShopItem/O_Item", typeof(Sprite));
        NPCGiftImgs = Resources.LoadAll("NPCGift/O_Gift", typeof(Sprite));

    }

    public void ButtonClick()
    {
        if (PickBox == null)
        {
            packgrid.NowGiftNumber = number;
            GiftImg.SetActive(true);
            GiftImg.GetComponent<Image>().material = null;
            packdrag.IsHaveGift = true;
            if(gameObject.name.ToString().Contains("Item"))
            {
                // Drops the first five characters of the sprite name and parses the rest as an
                // index into the ShopItem sprites. For example, a tail of "12" selects element 12.
                // Other slots drop seven characters and use the NPCGift sprites.
                string a = GetComponent<Image>().sprite.name.Substring(5);
                GiftImg.GetComponent<Image>().sprite = (Sprite)ShopItemImgs[int.Parse(a)];
                ClockAudio.Play();
            }
            else
            {
                string b = GetComponent<Image>().sprite.name.Substring(7);
                GiftImg.GetComponent<Image>().sprite = (Sprite)NPCGiftImgs[int.Parse(b)];
                ClockAudio.Play();
            }
        }
        else
        {
            // The message text sits at the child path 0/0/1 under AlreadyPickUI.
            packgrid.AlreadyPickUI.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Text>().text = "該禮物已包裝完成";
            packgrid.AlreadyPickUI.SetActive(true);
        }
        
    }
}
