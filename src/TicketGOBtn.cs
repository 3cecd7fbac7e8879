/*
 * When a ticket is used, closes the bag screens, opens the map and reads a boss map number from
 * the name of the ticket's icon, then removes the icon and passes the number to
 * MapLock.MapOpenBoss.
 */
using UnityEngine;

public class TicketGOBtn : MonoBehaviour
{
    public GameObject BagDesUI, BagUI, MapUI, UI;


    void Start()
    {
        
    }

    void Update()
    {
        
    }


    public void TicketOpenMap(GameObject BagDesImg)
    {
        BagDesUI.SetActive(false);
        BagUI.SetActive(false);
        MapUI.SetActive(true);

        // "(Clone)" is removed and the first 12 characters are skipped; the rest must be an
        // integer. For example, "ABCDEFGHIJKL3(Clone)" gives 3. The number is read before the
        // child is destroyed below.
        string TempString = BagDesImg.transform.GetChild(0).name.Replace("(Clone)", string.Empty).Substring(12);
        int NowBossMapNumber = int.Parse(TempString);

        if (BagDesImg.transform.childCount != 0)
        {
            Destroy(BagDesImg.transform.GetChild(0).gameObject);
        }

        UI.GetComponent<MapLock>().MapOpenBoss(NowBossMapNumber);
    }
}
