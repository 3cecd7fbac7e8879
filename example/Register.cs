// Host example: GameMain's register chat (the dialog, its line prefabs, the end choice) and the End prefab.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the register chat under ui and fills the Register component's fields with the dialog
    /// tree, the line prefabs, the gift box, the player's head picture, the main UI animator and
    /// the audio object. It then wires every friend button. ui's parent must already hold a Day
    /// among its children, and canvas must have a GameMainUI child with an Animator, so those are
    /// built first.
    /// </summary>
    static void RegisterChat(GameObject canvas, GameObject ui)
    {
        var register = ui.AddComponent<Register>();
        register.Dialog = Obj("Dialog", ui.transform);
        // The dialog starts hidden, and the friend buttons turn it on.
        register.Dialog.SetActive(false);
        register.NPCHeadIns = Obj("NPCHeadIns", register.Dialog.transform).transform;
        register.MyHeadIns = Obj("MyHeadIns", register.Dialog.transform).transform;
        register.Dialogue = Obj("Dialogue", register.Dialog.transform);
        register.TalkConBox = Obj("TalkConBox", register.Dialogue.transform).transform;
        // The cast needs TalkConBox's transform to be a RectTransform, since the ScrollRect
        // scrolls the chat lines inside that box.
        register.Dialogue.AddComponent<ScrollRect>().content = (RectTransform)register.TalkConBox;
        register.inputField = Add<InputField>("RegisterInput", register.Dialog.transform);
        // Typed text is mirrored into this Text. The same Text is the fixed argument SendBtn
        // passes to CheckInputText.
        register.inputField.textComponent = Label("RegisterInputText", register.inputField.transform);
        register.SendBtn = Btn("SendBtn", register.Dialog.transform, register, nameof(global::Register.CheckInputText), register.inputField.textComponent).gameObject;
        // TalkBtn calls Talk with no argument.
        register.TalkBtn = Btn("TalkBtn", register.Dialog.transform, register, nameof(global::Register.Talk)).gameObject;

        // the lines of the chat are prefabs: a box with its text (or picture) at child 0
        register.NPCTalkBox = Line("NPCTalkBox");
        register.TalkBox = Line("TalkBox");
        register.NPCTalkBox_NOLoading = Line("NPCTalkBox_NOLoading");
        register.HaveReadText = Line("HaveReadText");
        register.SendGiftErrorBox = Line("SendGiftErrorBox");
        // This is the only line prefab whose Text starts with words; the others start empty.
        register.DontHaveGiftBox = Line("DontHaveGiftBox", "你沒有這個禮物");
        // The gift box holds its Image at child 0, as the lines hold their Text.
        register.GiftBox = Engine.BuildAsset(() =>
        {
            var box = new GameObject("GiftBox");
            Add<Image>("GiftImage", box.transform);
            return box;
        });
        register.MeHead = Engine.BuildAsset(() => Obj("MeHead"));
        // The Image is added after BuildAsset returns, on the object it returned.
        register.MeHead.AddComponent<Image>().sprite = Pic("MeHead");

        // The animator is found by name on the canvas, so GameMainUI has to exist before this
        // runs.
        register.GameMainUI = canvas.transform.Find("GameMainUI").GetComponent<Animator>();
        register.Audio = Obj("Audio", canvas.transform);
        register.Audio.AddComponent<AudioSource>();
        // Audio carries both a plain AudioSource and the game's GameMainAudioSource.
        register.Audio.AddComponent<GameMainAudioSource>();

        // friend k (0..3) is Register0<k+1>
        var friends = ui.transform.parent.GetComponentInChildren<Day>().RegisterCharater;
        // The length of Day's array sets how many friend buttons are wired.
        for (int k = 0; k < friends.Length; k++)
        {
            // Invoke runs listeners in the order they were added, so a click shows the dialog
            // before ReadJson runs. With k + 1, the first button (k = 0) reads friend 1.
            friends[k].onClick.AddPersistentListener(register.Dialog, "SetActive", true);
            friends[k].onClick.AddPersistentListener(register, nameof(global::Register.ReadJson), k + 1);
        }

        // a friend at story 5: the end choice
        register.RegisterEndChoose = Panel("RegisterEndChoose", ui.transform);
        var end = register.RegisterEndChoose.AddComponent<PlayEnd>();
        // EndIns is a child transform of the end-choice panel, and the PlayEnd button calls
        // PlayNPCEndAnim on the same component.
        end.EndIns = Obj("EndIns", register.RegisterEndChoose.transform).transform;
        Btn("PlayEnd", register.RegisterEndChoose.transform, end, nameof(PlayEnd.PlayNPCEndAnim));
    }

    /// <summary>
    /// Each chat line prefab is an object of the given name whose child 0 is a Text named "Text",
    /// empty unless text is passed.
    /// </summary>
    static GameObject Line(string name, string text = "") => Engine.BuildAsset(() =>
    {
        var line = new GameObject(name);
        Label("Text", line.transform, text);
        return line;
    });

    /// <summary>A friend's ending: a picture, its music and End (PlayEndAudio and IsEnd are its animation events).</summary>
    static GameObject EndAnimation(string name)
    {
        var end = new GameObject(name);
        // The sprite takes the same name as the object.
        end.AddComponent<Image>().sprite = Pic(name);
        end.AddComponent<AudioSource>();
        end.AddComponent<End>();
        return end;
    }
}
