using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows the day held in Singleton.Day and unlocks the characters for it. Each call to DayAdd
/// re-syncs the label from Singleton.Day.
/// </summary>
public class Day : MonoBehaviour {
    public Text DayText;
    public GameObject CharaterOnLine;
    public Image CharaterImg;
    public Text CharaterName;
    private Animator CharaterOnLineanim;
    public Button[] RegisterCharater;
    public GameObject[] CharaterNew;
    public GameObject[] NoLine;
    private int Dayint;
	// Use this for initialization

	void Awake () {
	}
	void Start () {
        DayAdd();
    }
	
	// Update is called once per frame
	void Update () {
    }
    void TextToInt() {
        // DayText must hold a plain integer, because int.Parse throws on any other text.
        Dayint = int.Parse(DayText.text.ToString());
    }
    void IntToText()
    {
        DayText.text = Dayint.ToString();
    }
    public void DayAdd() {
        
        TextToInt();
        // Only when Singleton.Day is ahead of the shown day are all three ToWorkTime entries reset
        // to now. Re-running on the same day leaves them alone.
        if (Singleton.Day > Dayint)
        {
            Singleton.ToWorkTime[0] = DateTime.Now;
            Singleton.ToWorkTime[1] = DateTime.Now;
            Singleton.ToWorkTime[2] = DateTime.Now;
        }
        Dayint = Singleton.Day;
        IntToText();
        DayToEvent();
        // Cleared after DayToEvent, so the online animation plays at most once for each time the
        // flag is set.
        Singleton.PlayRegisterAnim = false;
    }
    //這個按鈕只是用來檢查改天用的
    public void test()
    {
        Singleton.Day += 1;
    }

    //角色上線事件
    void RegisterEvent(int number,string name) {
        Singleton.OnLinePlayEnd = false;
        CharaterOnLine.SetActive(true);
        CharaterOnLineanim = CharaterOnLine.GetComponent<Animator>();
        CharaterOnLineanim.Play("OnLine");
        // The sprite is loaded from "RegisterUI/People/" plus the number, so a sprite must exist
        // for each number passed (1 to 4).
        CharaterImg.sprite = Resources.Load<Sprite>("RegisterUI/People/"+number);
        CharaterName.text = name;
    }
    //角色按鈕互動狀態
    void RegisterState(int number) {
        // The number indexes three parallel arrays, and indices 0 to 3 are used, so each array
        // needs at least 4 entries.
        RegisterCharater[number].interactable = true;
        CharaterNew[number].SetActive(true);
        NoLine[number].SetActive(false);
    }
    //日期改變事件
    void DayToEvent() {
        // Unlocks are cumulative. Day N unlocks slots 0 to N-2 and announces character N-1, e.g.
        // day 4 unlocks 0, 1, 2 and announces 3. Day 1 unlocks none; default (6 and up, or below
        // 1) unlocks 0 to 3.
        switch (Dayint) {
            case 1:
                break;
            case 2:
                RegisterState(0);
                if (Singleton.PlayRegisterAnim) {
                    RegisterEvent(1, "爹地");
                }
                break;
            case 3:
                RegisterState(0);
                RegisterState(1);
                if (Singleton.PlayRegisterAnim)
                {
                    RegisterEvent(2, "動物園園長");
                }
                break;
            case 4:
                RegisterState(0);
                RegisterState(1);
                RegisterState(2);
                if (Singleton.PlayRegisterAnim)
                {
                    RegisterEvent(3, "邊緣狼");
                }
                break;
            case 5:
                RegisterState(0);
                RegisterState(1);
                RegisterState(2);
                RegisterState(3);
                if (Singleton.PlayRegisterAnim)
                {
                    RegisterEvent(4, "背包兔");
                }
                break;
            default:
                RegisterState(0);
                RegisterState(1);
                RegisterState(2);
                RegisterState(3);
                break;
        }
    }
}
