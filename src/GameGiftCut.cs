/*
 * Fills the three Cutting images with a block of three consecutive sprites, chosen from one of
 * three arrays by GamePlayManager.GuessImage, which must already be set when this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGiftCut : MonoBehaviour {

	private int GiftImgNumber ;
	public Image[] Cutting ;
	private string GiftName ;
	public Sprite[]  O_Gift ;
	public Sprite[]  O_TP ;
	public Sprite[]  O_TP_Key ;
	// Use this for initialization
	void Start () {
		GiftName = gameObject.GetComponent<GamePlayManager> ().GuessImage;
		if (GiftName.Contains ("Gift")) {
			// The digits after the first seven characters, minus 44, pick the block; 45 gives
			// block 1, which is sprites 3 to 5.
			GiftImgNumber = int.Parse (GiftName.Substring (7)) - 44;
			for (int i = 0; i <3; i++) {
				Cutting [i].sprite = O_Gift [GiftImgNumber * 3 + i];
			}
		} else if(GiftName.Contains ("O_TP_15") == false) {
			GiftImgNumber = int.Parse (GiftName.Substring (5));
			for (int i = 0; i <3; i++) {
				Cutting [i].sprite = O_TP [(Singleton.NPCNumberMath - 21) * 3 + i];
			}
		} else {
			for (int i = 0; i <3; i++) {
				Cutting [i].sprite = O_TP_Key [i];
			}
		}
	}
}
