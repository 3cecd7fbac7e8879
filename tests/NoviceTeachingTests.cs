/*
 * Drives the novice tutorial by host commands and reads the current step from the Canvas
 * Animator's state name. The first test goes from the logo to the tutorial, through the ribbon,
 * gift-name and gift steps, and on to GameMain. The second opens the tutorial from the shop in
 * GameMain, steps it to its end event, and checks that the animator counter returns to zero.
 */
using UnityEngine;
using Xunit;

public class NoviceTeachingTests
{
    /// <summary>
    /// Each assertion compares against this state name, so the step names must match the Canvas
    /// animator's states.
    /// </summary>
    static string Step() => GameObject.Find("Canvas").GetComponent<Animator>().CurrentState;

    [Fact]
    public void EachFinishedStepAndItsActionPlayTheNext()
    {
        using var play = new Play();
        play.Do("click Logo", "click Tutorial", "wait 1", "event Canvas NTanim", "drag Ribbon1 -300 0");
        Assert.Equal("NT2", Step());
        play.Do("event Canvas NTanim", "drag Ribbon2 150 0");
        // A 150-unit drag leaves Ribbon2 on a hint state at (100, 0) rather than advancing; the
        // 200-unit drag that follows moves it on.
        Assert.Equal("RibHint2", Step());
        Assert.Contains("Ribbon2 at (100, 0)", play.Do("show Ribbon2"));
        play.Do("drag Ribbon2 200 0", "event Canvas NTanim", "type GiftName 咖啡", "click SendGiftName");
        Assert.Equal("NT3", Step());
        play.Do("type GiftName 高級奶精咖啡", "click SendGiftName", "event Canvas NTanim", "drag Gift 300 0");
        Assert.Equal("NT5", Step());
        play.Do("event Canvas NTanim", "drag Ribbon3 0 50", "drag Ribbon3 0 200", "event Canvas NTanim", "drag Ribbon4 0 -200");
        Assert.Equal("NT7", Step());
        Assert.Contains("== scene GameMain ==", play.Do("click GoToMain"));
    }

    [Fact]
    public void FromTheShopTheTutorialRunsFromStep47AndJumpsOutAt63()
    {
        using var play = new Play();
        play.Load("GameMain");
        play.Do("click Shop", "click Teaching", "wait 1");
        Assert.Equal("NT47", Step());
        // Runs 15 times, for i = 47 to 61, one step per pass, so NT47 ends at NT62.
        for (int i = 47; i < 62; i++)
            play.Do("event Canvas NTanim", "type GiftName 高級奶精咖啡", "click SendGiftName");
        Assert.Equal("NT62", Step());
        // At NT62 a send with no new name typed jumps to NT158 instead of NT63.
        play.Do("event Canvas NTanim", "click SendGiftName");
        Assert.Equal("NT158", Step());
        play.Do("event Canvas EndTeaching");
        Assert.Equal(0, Singleton.AnimtorNumber);
    }
}
