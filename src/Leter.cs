/*
 * Loads a JSON array of letters from StreamingAssets when the scene starts, shows one letter's
 * text and money by day number, and on claiming adds that money to the displayed total. Letter
 * availability is shared through Singleton.LeterRead and Singleton.Day. The letter is disabled
 * when it has already been claimed or the day is past 14.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Networking;

public class Leter : MonoBehaviour {
    JsonData LeterJson;
    public Text Content;
    public Text Money;
    public GameObject One;
    public Text GetMoney;
    public Button LeterBtn;
	// Use this for initialization
	void Start () {
        // Browe blocks until the file is read, so LeterJson is filled before any later call to
        // OpenLeter.
        Browe();
        //如果已經讀取完信件或是日期過了14天,會進入此判斷將信件關掉
        if (!Singleton.LeterRead || Singleton.Day > 14)
        {
            LeterBtn.interactable = false;
            One.SetActive(false);
        }
    }
    void Browe()
    {
        //把json讀近來
        WWW www = GET(Application.streamingAssetsPath + "/Leter.txt");
        LeterJson = JsonMapper.ToObject(www.text);
    }
    private WWW GET(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        // This loop spins until the request is done, which holds up the current frame for the
        // whole read.
        while (!www.isDone)
        {
        }
        return www;
    }
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }

    public void OpenLeter(Text DayText) {
        // The day text is used as an array index, so "3" shows LeterJson[3]. Text that is not a
        // number makes int.Parse throw.
        int Day= int.Parse(DayText.text);
        Content.text = LeterJson[Day]["text"].ToString();
        GetMoney.text = LeterJson[Day]["money"].ToString();
    }
    public void GetMailMoney()
    {
        // Both texts must hold integers. A letter worth 50 with a balance of 200 gives 250.
        int leterMoney = int.Parse(GetMoney.text) + int.Parse(Money.text);
        Money.text = leterMoney.ToString();
        // Clearing the flag keeps the letter disabled by Start's check the next time it runs.
        Singleton.LeterRead = false;
        LeterBtn.interactable = false;
    }
}
