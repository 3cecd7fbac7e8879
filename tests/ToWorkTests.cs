using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToWorkTests
{
    static Play AtWork()
    {
        var play = new Play();
        play.Load("GameMain");
        play.Do("click ToWork");
        return play;
    }

    [Fact]
    public void AWrappedTaskEarnsItsRewardAndTheShopGetsTheMoney()
    {
        using var play = AtWork();
        Assert.Equal("3000", play.Text("MoneyText"));
        // The reward is random but repeats under the fixed seed, so it is read from the board
        // before the task is taken.
        int reward = int.Parse(play.Text("Reward0"));
        play.Do("click Task0", "wait 1");
        Assert.Equal("0:59", play.Text("GameTime"));
        // Submitting before wrapping prints nothing and only shows the not-wrapped text.
        Assert.Equal("尚未包裝好", play.Do("click Submit") + play.Text("SubmitText"));
        play.Do("drag Paper1 -50 0", "drag Paper1 -140 0", "drag Paper2 210 0", "drag Paper3 0 50", "drag Paper3 0 120", "drag Paper4 0 -140", "click Submit");
        Assert.Equal("任務成功！", play.Text("SubmitText"));
        Assert.Equal(reward.ToString(), play.Text("Reward"));
        string time = play.Text("GameTime");
        play.Do("wait 2");
        // The timer stops once the task succeeds.
        Assert.Equal(time, play.Text("GameTime"));
        play.Do("click PointDown", "event SuccessUI(Clone) CloseSussUI");
        // Money is added only when the success panel closes.
        Assert.Equal((3000 + reward).ToString(), play.Text("MoneyText"));
        Assert.Contains("Task0 [button, off]", play.Do("show Task0"));

        Assert.Contains("== scene GameMain ==", play.Do("click GoToShop"));
        var saved = JsonMapper.ToObject(play.File("Money.txt"));
        Assert.Equal(3000 + reward, (int)saved["NowMoney"]);
        // The saved time is about ten minutes ahead, 590 to 601 s from this check.
        Assert.InRange(Convert.ToDateTime(saved["ToWorkTime"][0]["ToWork_TimeDateTime"].ToString()), DateTime.Now.AddSeconds(590), DateTime.Now.AddSeconds(601));
        Assert.NotNull(GameObject.Find("ShopUI"));
        Assert.Equal((3000 + reward).ToString(), play.Text("MoneyText"));
    }

    [Fact]
    public void TheTimerFailsAtZeroAndATakenBoardWaits()
    {
        using var play = AtWork();
        play.Do("click Task1", "wait 50");
        Assert.Equal("0:10", play.Text("GameTime"));
        play.Do("wait 1");
        Assert.Equal("0:09", play.Text("GameTime"));
        // Below ten seconds the timer turns red.
        Assert.Equal(Color.red, GameObject.Find("GameTime").GetComponent<Text>().color);
        play.Do("wait 9");
        Assert.NotNull(GameObject.Find("FailUI"));
        Assert.Null(GameObject.Find("PackUI"));
        // Giving up fails the task too, and the timer is back at 1:00.
        play.Do("click LeaveFail", "click Task2", "click GiveUp");
        Assert.NotNull(GameObject.Find("FailUI"));
        Assert.Equal("1:00", play.Text("GameTime"));

        play.Do("click LeaveFail");
        string reward0 = play.Text("Reward0");
        play.Do("click GoToShop", "click ToWork");
        // A taken board stays off after leaving and coming back, and the other rewards are
        // unchanged.
        Assert.Contains("Task1 [button, off]", play.Do("show Task1"));
        Assert.Equal(reward0, play.Text("Reward0"));
    }
}
