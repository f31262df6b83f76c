/*
 * Checks the parts of the game the phone side talks to: the timed gift notice, the gold helpers in
 * JALRITIA_DataSave, the limited-time gift, and the LorbetraPay and AndroidTool entry points.
 * Environment variables set before host.Boot decide whether the notice appears. After any reboot a
 * test must Reach the Menu again. Direct calls into LorbetraPay.Instance play the phone's answers.
 * Log lines of the form "Android activity: …" or "u3dToJava_msg == …" record what the game sent
 * out. Time runs at 50 frames to a game second.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitTests : Game
{
    static LorbetraPay Pay => LorbetraPay.Instance;

    [Fact]
    public void TheGiftNoticeShowsOnlyWhenThePhoneAllowsIt()
    {
        Reach("Menu");
        // Without ANDROID_NOTICE the notice object is never created.
        Assert.Equal("no object CN_LimitTimeNotice(Clone)", Do("show CN_LimitTimeNotice(Clone)"));

        Environment.SetEnvironmentVariable("ANDROID_NOTICE", "1");
        // Reboots with the variable set. The notice then counts down from 19 seconds and loses one
        // second per 50 frames.
        host.Boot();
        Reach("Menu");
        Assert.Contains("CN_LimitTimeNotice(Clone) shown", Do("show CN_LimitTimeNotice(Clone)"));
        Assert.Contains("text=\"00:00:19\"", Do("show txtCountDown"));
        Assert.Contains("text=\"00:00:18\"", Do("frames 50", "show txtCountDown"));
        // Clicking btnShowNotice adds a second notice object but no icon notice, and leaves
        // isShowIconNotice[0] false.
        Do("click btnShowNotice", "frames 1");
        Assert.Equal(2, Engine.Named("CN_LimitTimeNotice(Clone)").Count());
        Assert.Equal("no object CN_IconNotice(Clone)", Do("show CN_IconNotice(Clone)"));
        Assert.False(CN_NoticeManager.Instance.isShowIconNotice[0]);
    }

    [Fact]
    public void TheNoticeIconGoesAtZero()
    {
        Environment.SetEnvironmentVariable("ANDROID_NOTICE", "1");
        host.Boot();
        Reach("Menu");
        // 960 frames are 19.2 seconds, enough to bring the 19-second countdown to zero. 50 frames
        // after that no icon notice exists.
        Do("frames 960");
        Assert.Contains("text=\"00:00:00\"", Do("show txtCountDown"));
        Assert.Equal("no object CN_IconNotice(Clone)", Do("frames 50", "show CN_IconNotice(Clone)"));
    }

    [Fact]
    public void PayingGoldTakesItOrPopsANotice()
    {
        Reach("Menu");
        // SetGold returns the new amount. PayGold of more than is held returns false and takes
        // nothing. It also puts a pop-up under the notice manager, which is destroyed within 51
        // frames.
        Assert.Equal(5, JALRITIA_DataSave.SetGold(5));
        Assert.False(JALRITIA_DataSave.PayGold(6));
        var pop = GameObject.Find("CN_Pop(Clone)");
        Assert.Equal("金币不足", pop.GetComponent<Text>().text);
        Assert.Equal("CN_NoticeManager", pop.transform.parent.name);
        Do("frames 51");
        Assert.True(pop == null);
        // Paying exactly what is held succeeds and leaves 0. AddGold returns the new total, which
        // UpdateHUD writes as text and PlayerPrefs stores under "Gold".
        Assert.True(JALRITIA_DataSave.PayGold(5));
        Assert.Equal(0, JALRITIA_DataSave.GetGold());
        Assert.Equal(7, JALRITIA_DataSave.AddGold(7));
        var text = GameObject.Find("hpt").GetComponent<Text>();
        JALRITIA_DataSave.UpdateHUD(text);
        Assert.Equal("7", text.text);
        Assert.Equal(7, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void TheLimitedTimeGiftOpensClosesAndSells()
    {
        Reach("Menu");
        // The gift clock starts at 59 seconds.
        Assert.Contains("text=\"00:00:59\"", Do("show m_ClockText"));
        Assert.Contains("ShowGiftUI hidden", Do("show ShowGiftUI"));
        Assert.Contains("ShowGiftUI shown", Do("click GiftBtn", "show ShowGiftUI"));
        Assert.Contains("ShowGiftUI hidden", Do("click XBtn", "show ShowGiftUI"));
        // While isOpenWClick is false, WBtn closes the gift window and sends no purchase message.
        Assert.Contains("ShowGiftUI hidden", Do("click GiftBtn", "click WBtn", "show ShowGiftUI"));
        Assert.DoesNotContain("u3dToJava_msg == 90", log.ToString());
        // With isOpenWClick set, the W click and the buy click each send message 90, two in all.
        // The gift stays until the phone answers.
        GameObject.Find("LimitTimeGift").GetComponent<JALRITIA_LimitTime>().isOpenWClick = true;
        Do("click GiftBtn", "click WBtn", "click BuyGiftBtn", "frames 5");
        Assert.Equal(2, log.ToString().Split("u3dToJava_msg == 90").Length - 1);
        Assert.Contains("LimitTimeGift shown", Do("show LimitTimeGift"));
        // An "ok" answer removes the gift on the next frame, and item 90 leaves isBuy false.
        Pay.javaToU3d_back("ok");
        Assert.Equal("no object LimitTimeGift", Do("frames 1", "show LimitTimeGift"));
        Assert.False(Pay.isBuy);
    }

    [Fact]
    public void TheLimitedTimeGiftGoesAtZero()
    {
        Reach("Menu");
        // 2990 frames are 59.8 seconds, bringing the 59-second clock to zero. 10 frames later the
        // gift is removed.
        Assert.Contains("text=\"00:00:00\"", Do("frames 2990", "show m_ClockText"));
        Assert.Equal("no object LimitTimeGift", Do("frames 10", "show LimitTimeGift"));
    }

    /// <summary>
    /// Each item code maps to rewards. Codes 0, 1, 2 and 91 give credits, and 94 and 93 give
    /// FuHuoBi. 91 also unlocks skin 2, 92 unlocks every skin from 1 to 10 except 3, and 90 grants
    /// none of these.
    /// </summary>
    [Theory]
    [InlineData("0", 100, 0)]
    [InlineData("1", 200, 0)]
    [InlineData("2", 500, 0)]
    [InlineData("94", 0, 2)]
    [InlineData("93", 0, 20)]
    [InlineData("91", 700, 0)]
    [InlineData("92", 0, 0)]
    [InlineData("90", 0, 0)]
    public void ThePhoneGivesWhatWasBought(string item, int credits, int coins)
    {
        Pay.javaToU3d_GetGold(item);
        Assert.Equal(credits, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(coins, PlayerPrefs.GetInt("FuHuoBi"));
        // Skin ownership is stored as the string "true", and any other value counts as not owned.
        for (int skin = 1; skin <= 10; skin++)
            Assert.Equal(item == "92" && skin != 3 || item == "91" && skin == 2, PlayerPrefs.GetString("hasBuySkin" + skin) == "true");
    }

    [Fact]
    public void ThePhonesPaymentAnswerPicksTheCallback()
    {
        string called = "";
        // The first delegate runs on a success answer and the second on a failure. Both "fail" and
        // "Fail" take the failure path, and one registration answers more than once.
        Pay.u3dToJava_msg("90", () => called += "paid ", () => called += "failed ");
        Pay.javaToU3d_back("fail");
        Pay.javaToU3d_back("Fail");
        Assert.Equal("failed failed ", called);
        Pay.javaToU3d_back("done");
        Assert.Equal("failed failed paid ", called);
        // Message 90 leaves isBuy false, while message 1 followed by a success answer sets it. A
        // null failure delegate is accepted when the answer is a success.
        Assert.False(Pay.isBuy);
        Pay.u3dToJava_msg("1", () => called = "member", null);
        Pay.javaToU3d_back("done");
        Assert.Equal("member", called);
        Assert.True(Pay.isBuy);
    }

    [Fact]
    public void ThePhoneSetsUrlsAndLogging()
    {
        // The string is split on "|" with empty pieces dropped, giving exactly two entries.
        Pay.javaToU3d_setUrl("http://a||http://b|");
        Assert.Equal(new[] { "http://a", "http://b" }, Pay.ImaUrl);
        // Switching logging off with "0" takes effect only after InitEnd, which also sets isInit.
        // Output logged before that is still written.
        Pay.javaToU3d_isShowLog("0");
        Debug.Log("still heard");
        Assert.False(Pay.isInit);
        Pay.javaToU3d_InitEnd();
        Assert.True(Pay.isInit);
        Debug.Log("not heard");
        Assert.Contains("still heard", log.ToString());
        Assert.DoesNotContain("not heard", log.ToString());
    }

    [Fact]
    public void ExitQuitsOnlyAReviewBuild()
    {
        // Exit does nothing until isShenHeBao receives "1". Engine.quit records the quit.
        Pay.u3dToJava_exit();
        Assert.False(Engine.quit);
        Pay.javaToU3d_isShenHeBao("1");
        Pay.u3dToJava_exit();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AnAdAnswerReachesOnlyItsSubscribers()
    {
        int heard = 0;
        AndroidTool.AdCallBack listener = () => heard++;
        AndroidTool.single.CallAdEvent(AndroidToolEnum.Hungry, listener);
        AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin7, () => heard += 10);
        AndroidTool.single.RemoveEvent(AndroidToolEnum.Hungry, listener);
        Do("frames 1");
        // After one frame only the Skin7 listener has run, adding 10. The removed Hungry entry
        // instead produces a logged exception naming Hungry.
        Assert.Equal(10, heard);
        Assert.Contains("Exception: 此委托没有数据Hungry", log.ToString());
        // The log is cleared because Dispose fails any test whose log contains "Exception".
        log.GetStringBuilder().Clear();
        // An ad answer of "3" sent straight to AndroidObj throws instead of being logged.
        Assert.Throws<Exception>(() => GameObject.Find("AndroidObj").SendMessage("AdSuccessCallBack", "3"));
    }

    [Fact]
    public void TheOtherPhoneCallsReachTheActivity()
    {
        AndroidTool.single.Ad2Func();
        AndroidTool.single.Ad3Func();
        AndroidTool.single.Ad4Func();
        AndroidTool.single.ContectUs();
        AndroidTool.single.ExitVideo();
        // Each of the five calls logs its activity method, and ExitVideo also quits.
        foreach (var call in new[] { "ChaPing()", "protogeneticVideo()", "MoreGame()", "KeFu()", "Exit()" })
            Assert.Contains("Android activity: " + call, log.ToString());
        Assert.True(Engine.quit);
    }
}
