/*
 * Checks the game's start-up. A first launch writes six save files holding the starting money and
 * day. The tests also cover scene changes with and without the Loading scene, a data wipe that
 * starts a fresh game, and edited progress read back at the logo. Each Play has its own save
 * folder. A Restart after Edit starts the game again so it reads the changed files.
 */
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// These are the files a first launch writes into the save folder.
    /// </summary>
    static readonly string[] SaveFiles = { "bag.txt", "bagitem.txt", "bagother.txt", "pickgrid.txt", "Money.txt", "Other.txt" };

    [Fact]
    public void FirstOpenWritesTheSaveAndStartLeadsToTheTutorial()
    {
        using var play = new Play();
        Assert.All(SaveFiles, f => Assert.True(File.Exists(Path.Combine(play.Save, f))));
        Assert.Equal(3000, (int)JsonMapper.ToObject(play.File("Money.txt"))["NowMoney"]);
        Assert.Equal(1, (int)JsonMapper.ToObject(play.File("Other.txt"))["GameDay"]);
        Assert.Contains("== scene GameStart ==", play.Do("click Logo"));
        Assert.Contains("NoviceTeaching", play.Do("click StartGame", "wait 1"));
        // Exactly one SingletonObject(Clone) root may exist after the scene changes.
        Assert.Single(Engine.Roots, o => o.name == "SingletonObject(Clone)");
    }

    [Fact]
    public void ScenesChangeThroughLoading()
    {
        using var play = new Play();
        string output = play.Do("click NextScene", "wait 0.5");
        // The Loading banner must be printed before the Story banner.
        Assert.True(output.IndexOf("== scene Loading ==") < output.IndexOf("== scene Story =="));
        Assert.Contains("NoviceTeaching", play.Do("click Next", "wait 0.5"));

        play.Restart();
        play.Do("click Logo");
        // SettingStory skips Loading: Story has not appeared by 0.9 seconds and appears 0.2
        // seconds later.
        Assert.DoesNotContain("Loading", play.Do("click SettingStory", "wait 0.9"));
        Assert.Contains("== scene Story ==", play.Do("wait 0.2"));
    }

    [Fact]
    public void DeleteDataStartsAFreshGameAfterThreeSeconds()
    {
        using var play = new Play();
        // The day is set to 5 so that a reset to day 1 can be seen after the wipe.
        play.Edit("Other.txt", "\"GameDay\": 1", "\"GameDay\": 5");
        play.Restart();
        play.Do("click Logo", "click DeleteData", "wait 1");
        Assert.False(File.Exists(Path.Combine(play.Save, "Other.txt")));
        // No LOGO output appears through 3.9 seconds after the click; the day-1 text appears by
        // 4.2 seconds.
        Assert.DoesNotContain("LOGO", play.Do("wait 2.9"));
        Assert.Contains("天數 : 1", play.Do("wait 0.2", "wait 0.1"));
        Assert.Equal(1, (int)JsonMapper.ToObject(play.File("Other.txt"))["GameDay"]);
        Assert.Single(Engine.Roots, o => o.name == "SingletonObject(Clone)");
    }

    [Fact]
    public void SavedProgressComesBackAtLogo()
    {
        using var play = new Play();
        play.Edit("Other.txt", "\"GameDay\": 1", "\"GameDay\": 4");
        // StoryProgress is read into RegisterStory[0], and NPCBool and MapBool fill only the first
        // entries.
        play.Edit("Other.txt", "\"StoryProgress\": 0", "\"StoryProgress\": 2");
        play.Edit("Other.txt", "\"NPCBool\": false", "\"NPCBool\": true");
        play.Edit("Other.txt", "\"MapBool\": false", "\"MapBool\": true");
        play.Restart();
        Assert.Equal(4, Singleton.Day);
        Assert.Equal(2, Singleton.RegisterStory[0]);
        Assert.True(Singleton.NPCBool[0] && Singleton.MapBool[0] && !Singleton.NPCBool[1]);
        Singleton.MapBool[2] = true;
        // Key A clears MapBool[2], which was set only in memory.
        play.Do("key A");
        Assert.False(Singleton.MapBool[2]);
        Assert.Contains("NoviceTeaching", play.Do("click Logo", "click StartGame", "wait 1"));//從沒在主畫面存過，還是第一次開啟
    }
}
