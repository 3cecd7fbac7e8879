/*
 * Tests the gift exchange in a friend's chat on day two. DayTwo saves at GameMain, rewrites the
 * day and the bag in the save files, and continues from the logo. One test sends an unknown reply,
 * a wrong gift and the right one, then checks the bag, the offline notice and the story counter.
 * The other sends a gift the bag lacks, resumes the conversation, and plays the ending prefab
 * while the canvas audio stops and restarts.
 */
using UnityEngine;
using Xunit;

public class RegisterTests
{
    /// <summary>
    /// Edits go in triples (file, old text, new text). Each old text must occur in the save,
    /// because Edit splices at the index IndexOf returns.
    /// </summary>
    static Play DayTwo(string bag) => Play.Continued("Other.txt", "\"GameDay\": 1", "\"GameDay\": 2",
        "bag.txt", "\"BagInventory\": []", "\"BagInventory\": " + bag);

    [Fact]
    public void AFriendAsksForAGiftAndTheStoryGoesOn()
    {
        using var play = DayTwo("[{\"slug\": \"Item_0\", \"id\": 0}]");
        play.Do("click Friend0", "click TalkBtn", "click TalkBtn", "wait 1.6");
        Assert.Contains("那幫我帶一杯高級奶精咖啡吧。", play.Do("show TalkConBox"));
        // An unknown answer and a wrong gift name each get a different reply in the same chat box.
        Assert.Contains("求我阿", play.Do("type RegisterInput 不知道", "click SendBtn", "show TalkConBox"));
        Assert.Contains("禮物錯誤，發送失敗", play.Do("type RegisterInput 咖啡", "click SendBtn", "show TalkConBox"));
        play.Do("type RegisterInput 高級奶精咖啡", "click SendBtn", "wait 1.6");
        string chat = play.Do("show TalkConBox");
        // The sent gift appears in the chat as its slug tag, and the gift leaves GiftBag.
        Assert.Contains("<O_Item_0>", chat);
        Assert.Contains("謝啦，真香！", chat);
        Assert.DoesNotContain("Item_0", play.Do("show GiftBag"));
        play.Do("key Escape", "click Friend0");
        Assert.Contains("爹地 已離線", play.Do("wait 2", "show TalkConBox"));
        // After the gift, the friend shows as offline once two seconds pass, and the story counter
        // for friend 1 reads 1.
        Assert.Equal(1, Singleton.RegisterStory[1]);
        play.Do("key Escape");
        Assert.Null(GameObject.Find("Dialog"));
        Assert.Equal("OpenMainUI", GameObject.Find("GameMainUI").GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void AMissingGiftAResumedStoryAndTheEnd()
    {
        // With an empty bag, the correct name still fails, because the player lacks the gift.
        using var play = DayTwo("[]");
        play.Do("click Friend0", "click TalkBtn", "click TalkBtn", "wait 1.6", "type RegisterInput 高級奶精咖啡", "click SendBtn");
        Assert.Contains("你沒有這個禮物", play.Do("show TalkConBox"));
        play.Do("key Escape");
        // The sentence index is kept after Escape, so the next click resumes the conversation
        // where it left off.
        Assert.Equal(2, Singleton.RegisterSentence[1]);
        play.Do("click Friend0");
        Assert.Contains("開張了！", play.Do("show TalkConBox"));
        Assert.NotNull(GameObject.Find("SendBtn"));

        // Setting the story counter straight to 5 makes the reopened chat offer PlayEnd.
        Singleton.RegisterStory[1] = 5;
        play.Do("key Escape", "click Friend0", "click PlayEnd");
        Assert.Null(GameObject.Find("Dialog"));
        Assert.NotNull(GameObject.Find("End01(Clone)"));
        Assert.False(GameObject.Find("Canvas").GetComponent<AudioSource>().isPlaying);
        play.Do("event End01(Clone) PlayEndAudio", "event End01(Clone) IsEnd");
        Assert.Null(GameObject.Find("End01(Clone)"));
        Assert.True(GameObject.Find("Canvas").GetComponent<AudioSource>().isPlaying);
    }
}
