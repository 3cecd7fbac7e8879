// Host example: the Level scene (Level0..Level4, one layout): the guessing game for the NPC of the card.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Level()
    {
        var canvas = Obj("Canvas");
        var manager = canvas.AddComponent<GamePlayManager>();
        var success = canvas.AddComponent<GameSuccess>();
        var cut = canvas.AddComponent<GameGiftCut>();
        canvas.AddComponent<AudioSource>();
        var choose = canvas.AddComponent<ChooseScenes>();
        // These values are set on the components before any of them runs.
        manager.GuessDisAns = 4;
        manager.StartGameScore = 100;
        success.GoodGiftScore = 80;
        manager.MainCamera = Obj("Main Camera", canvas.transform);
        // The camera's audio source starts playing as soon as the scene is built.
        manager.MainCamera.AddComponent<AudioSource>().Play();
        manager.AllAudio = Obj("AllAudio", canvas.transform);
        manager.AllAudio.AddComponent<AudioSource>();
        manager.AllAudio.AddComponent<GamePlayMusic>();
        manager.NPCBG = Add<Image>("NPCBG", canvas.transform);
        manager.NPCSprite = Add<Image>("NPCSprite", canvas.transform);
        manager.NPCIns = Obj("NPCIns", canvas.transform).transform;
        manager.GuessImg = Add<Image>("GuessImg", canvas.transform);
        manager.TextScore = Label("Score", canvas.transform);
        manager.TextScore.gameObject.AddComponent<Animator>();
        manager.TextScore.gameObject.AddComponent<GamePlayAnim>();

        // the wrapped gift over the picture, cut in three when it opens
        manager.Gift = Obj("Gift", canvas.transform);
        manager.Gift.AddComponent<Animator>();
        // Three cut images sit under the gift. The frame arrays hold 45, 15 and 3 sprites, named
        // from 0, for example `O_Gift_Cut_0`..`O_Gift_Cut_44`.
        cut.Cutting = Enumerable.Range(0, 3).Select(i => Add<Image>("Cut" + i, manager.Gift.transform)).ToArray();
        cut.O_Gift = Enumerable.Range(0, 45).Select(i => Pic("O_Gift_Cut_" + i)).ToArray();
        cut.O_TP = Enumerable.Range(0, 15).Select(i => Pic("O_TP_Cut_" + i)).ToArray();
        cut.O_TP_Key = Enumerable.Range(0, 3).Select(i => Pic("O_TP_Key_" + i)).ToArray();

        // four answers, and blocks that cost 5 each
        manager.AnsObj = new Text[4];
        // `AnsObj[i]` is the text under answer button i. The button itself calls `verificationAns`
        // on its own `Ans`.
        for (int i = 0; i < 4; i++)
        {
            var answer = Obj("Ans" + i, canvas.transform);
            var ans = answer.AddComponent<Ans>();
            var button = answer.AddComponent<Button>();
            button.onClick.AddPersistentListener(ans, nameof(Ans.verificationAns));
            manager.AnsObj[i] = Label("AnsText" + i, answer.transform);
            (ans.Score, ans.AllAudio, ans.ErrorIcon) = (manager.TextScore.gameObject, manager.AllAudio, Obj("ErrorIcon" + i, answer.transform));
        }
        // Six blocks, each pointing at the same gift and score. A click plays the block's
        // animation and then destroys it, in that order.
        for (int i = 0; i < 6; i++)
        {
            var block = Obj("Block" + i, canvas.transform);
            block.AddComponent<Animator>();
            var cube = block.AddComponent<CubeDes>();
            (cube.Gift, cube.Score) = (manager.Gift, manager.TextScore.gameObject);
            var button = block.AddComponent<Button>();
            button.onClick.AddPersistentListener(cube, nameof(CubeDes.thisanimPlay));
            button.onClick.AddPersistentListener(cube, nameof(CubeDes.DestoryCube));
        }

        // winning: the rating and the NPC's present or money
        manager.SuccessUI = Obj("SuccessUI", canvas.transform);
        // The win panel starts hidden. Its three rating buttons call `Gift_Good`, `Gift_Soso` and
        // `Gift_Bad`. Its way back to GameMain starts hidden too.
        manager.SuccessUI.SetActive(false);
        manager.SuccessNPC = Obj("SuccessNPC", manager.SuccessUI.transform).transform;
        success.AssessText = Label("AssessText", manager.SuccessUI.transform);
        var judgments = manager.SuccessUI.AddComponent<GiftJudgments>();
        (judgments.Canvas, judgments.AllAudio) = (canvas, manager.AllAudio);
        success.Gift_Good = Btn("GiftGood", manager.SuccessUI.transform, judgments, nameof(GiftJudgments.Gift_Good)).gameObject;
        success.Gift_Money = Btn("GiftMoney", manager.SuccessUI.transform, judgments, nameof(GiftJudgments.Gift_Soso)).gameObject;
        success.Gift_Bad = Btn("GiftBad", manager.SuccessUI.transform, judgments, nameof(GiftJudgments.Gift_Bad)).gameObject;
        judgments.GiftImg = Add<Image>("GiftImg", manager.SuccessUI.transform).gameObject;
        judgments.GetMoney = Label("GetMoney", manager.SuccessUI.transform);
        judgments.BackBtn = Btn("BackBtn", manager.SuccessUI.transform, choose, nameof(ChooseScenes.GoToGameMain)).gameObject;
        judgments.BackBtn.SetActive(false);

        // losing
        manager.FailUI = Obj("FailUI", canvas.transform);
        // The lose panel starts hidden. Unlike the win panel, its back button is visible as soon
        // as the panel shows.
        manager.FailUI.SetActive(false);
        manager.FailNPC = Obj("FailNPC", manager.FailUI.transform).transform;
        manager.FailNPCText = Label("FailNPCText", manager.FailUI.transform);
        Btn("FailBack", manager.FailUI.transform, choose, nameof(ChooseScenes.GoToGameMain));
    }
}
