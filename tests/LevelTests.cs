/*
 * Plays guessing levels from GameMain and checks the score, the rating text, the reward and how
 * the day moves on. Open clicks an NPC's card, starts the level and pulls the right answer from
 * the console output. Answer then finds the Ans button whose label does or doesn't match that
 * answer. Scores start at 50 and each revealed block costs 5; the tests check which rating and
 * which reward buttons follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>Opens NPC npc's card on a new game and plays its level; returns the answer the console prints.</summary>
    static string Open(Play play, int npc)
    {
        play.Load("GameMain");
        string output = play.Do("click Level" + npc, "click Play", "wait 1");
        // The answer is the text between the "答案:  " marker and the end of that console line. It
        // throws if the marker is missing.
        return output.Split("答案:  ")[1].Split('\n')[0].Trim();
    }

    static string Answer(Play play, string text, bool right) =>
        "Ans" + Enumerable.Range(0, 4).First(i => (play.Text("AnsText" + i) == text) == right);

    [Fact]
    public void TheRightAnswerWinsAfterThreeSeconds()
    {
        using var play = new Play();
        string answer = Open(play, 1);
        Assert.Equal("沙漠玫瑰", answer);
        Assert.Contains("GuessImg <O_Gift_44>", play.Do("show GuessImg"));
        var texts = Enumerable.Range(0, 4).Select(i => play.Text("AnsText" + i)).ToList();
        Assert.Contains(answer, texts);
        Assert.Equal(4, texts.Distinct().Count());
        string wrong = Answer(play, answer, false);
        // A wrong answer's button is disabled after it is clicked, and the score stays at 50.
        Assert.Contains("[button, off]", play.Do("click " + wrong, "show " + wrong));
        Assert.Equal("50", play.Text("Score"));
        // Revealing block 0 costs 5 points, taking the score from 50 to 45.
        play.Do("click Block0");
        Assert.Equal("45", play.Text("Score"));
        // The result panel appears three seconds after the right answer: still absent at 2.9
        // seconds, shown after 0.2 more.
        play.Do("click " + Answer(play, answer, true), "wait 2.9");
        Assert.Null(GameObject.Find("SuccessUI"));
        play.Do("wait 0.2");
        Assert.Equal("還不錯，這點錢給你。", play.Text("AssessText"));
        // A win moves the day from 1 to 2, clears NPCTemporarily and sets both flags. GiftMoney
        // then pays 300.
        Assert.Equal(2, Singleton.Day);
        Assert.Equal(0, Singleton.NPCTemporarily);
        Assert.True(Singleton.PlayRegisterAnim && Singleton.LeterRead);
        play.Do("click GiftMoney");
        Assert.Equal("300", play.Text("GetMoney"));
        Assert.NotNull(GameObject.Find("BackBtn"));
    }

    [Fact]
    public void RatingsAndLosing()
    {
        using var play = new Play();
        string answer = Open(play, 1);
        // A right answer at the full score of 50 gives the top rating text, and GiftGood hands
        // over the NPC's present.
        play.Do("click " + Answer(play, answer, true), "wait 3");
        Assert.Equal("你真懂我！這個送你。", play.Text("AssessText"));
        play.Do("click GiftGood");
        Assert.Contains("<O_Gift_44>", play.Do("show GiftImg"));

        answer = Open(play, 1);
        // One wrong answer and three blocks leave 50 - 15 = 35. That gives the lowest rating,
        // which offers the GiftBad button.
        play.Do("click " + Answer(play, answer, false), "click Block0", "click Block1", "click Block2", "click " + Answer(play, answer, true), "wait 3");
        Assert.Equal("嗯……只能給你一點錢了。", play.Text("AssessText"));
        Assert.Contains("GiftBad [button]", play.Do("show SuccessUI"));

        answer = Open(play, 1);
        int day = Singleton.Day;
        // Clicking all three wrong answers loses: the score drops to 0 and the day doesn't
        // advance.
        play.Do(Enumerable.Range(0, 4).Where(i => play.Text("AnsText" + i) != answer).Select(i => "click Ans" + i).ToArray());
        Assert.Equal("0", play.Text("Score"));
        Assert.Equal("可惜，下次再來猜吧。", play.Text("FailNPCText"));
        Assert.Equal(day, Singleton.Day);
    }

    [Fact]
    public void TheNPCsPresentReachesTheBagOnce()
    {
        using var play = new Play();
        string answer = Open(play, 1);
        // BackBtn returns to GameMain, where the present lands in the first gift cell.
        Assert.Contains("== scene GameMain ==", play.Do("click " + Answer(play, answer, true), "wait 3", "click GiftGood", "click BackBtn"));
        Assert.Contains("O_Gift_44(Clone) <O_Gift_44>", play.Do("show GiftCell0"));
        Assert.Equal("2", play.Text("DayText"));
        Assert.Contains("Level2 [button]", play.Do("show Level2"));
        play.Do("click Save", "wait 1");
        play.Restart();
        play.Do("click Logo", "click StartGame", "wait 1");
        Assert.Contains("O_Gift_44", play.Do("show GiftCell0"));
        // Saving and continuing must restore the present in cell 0 only, not also add it to cell
        // 1.
        Assert.DoesNotContain("O_Gift_44", play.Do("show GiftCell1"));
    }

    [Fact]
    public void APresentWonWithAFullBagIsLeftOut()
    {
        // Continues a game whose bag already holds twelve items, so there is no room for the
        // present.
        using var play = Play.Continued("bag.txt", "\"BagInventory\": []", "\"BagInventory\": " + MapTests.Bag(string.Join(" ", Enumerable.Repeat("Item_1", 12))));
        string answer = Open(play, 1);
        play.Do("click " + Answer(play, answer, true), "wait 3", "click GiftGood", "click BackBtn", "wait 0.1");
        Assert.DoesNotContain("O_Gift_44", play.Do("show GiftBag"));
        Assert.NotNull(GameObject.Find("BagFullUI"));
        // After the refusal, the shop still opens and saving still works.
        Assert.Contains("Price_0", play.Do("click Shop", "show ShopUI", "click Save", "wait 1"));
    }

    [Fact]
    public void APieceGoesToTheItemBagAndMoneyToThePurse()
    {
        using var play = new Play();
        string answer = Open(play, 21);
        // NPC 21's present is a piece, read from the level's GuessImage before winning. It goes to
        // the item bag, not the gift bag.
        string piece = GameObject.Find("Canvas").GetComponent<GamePlayManager>().GuessImage;
        play.Do("click " + Answer(play, answer, true), "wait 3", "click GiftGood", "click BackBtn", "wait 0.1");
        Assert.Contains(piece + "(Clone)", play.Do("show ItemCell0"));

        answer = Open(play, 1);
        // One wrong answer with no block keeps the score at 50. GiftMoney then adds 300, so the
        // purse goes from 3000 to 3300.
        play.Do("click " + Answer(play, answer, false), "click " + Answer(play, answer, true), "wait 3", "click GiftMoney", "click BackBtn", "wait 0.1");
        Assert.Equal("3300", play.Text("MoneyText"));
    }
}
