/*
 * Drives the Menu through clicks and checks upgrades, the level and free-mode ad gates, both
 * shops, gift packs paid through LorbetraPay, skins and the channel-dependent service buttons.
 * Shown values are read with the "show" command and stored values through PlayerPrefs. Locked
 * levels and free mode follow one order: the first click sets an ad flag and stays on the Menu,
 * and a later click acts. Tests that change an environment variable reboot the host and must reach
 * the Menu again.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    static int Credits => PlayerPrefs.GetInt("GameCredits");

    /// <summary>
    /// Each row gives an upgrade button, its cost label, level label, stored level key and ad
    /// object, and all four rows expect the same numbers.
    /// </summary>
    [Theory]
    [InlineData("upHp", "hpt", "lvhp", "PlayerHpLv", "HPUPAdObj")]
    [InlineData("upThirsty", "tht", "lvthir", "PlayerThirstyLv", "ThirstinessUPAdObj")]
    [InlineData("upHug", "hugt", "lvhug", "PlayerHugLv", "HungryUPAdObj")]
    [InlineData("upEp", "ept", "lvep", "PlayerEpLv", "EnergyUPAdObj")]
    public void AnUpgradePaysItsCostOrPlaysAnAd(string button, string cost, string level, string key, string ad)
    {
        // At level 3 the cost label reads 28, so 30 credits leave 2 after one upgrade.
        PlayerPrefs.SetInt(key, 3);
        PlayerPrefs.SetInt("GameCredits", 30);
        Reach("Menu");
        Assert.Contains("text=\"28\"", Do("show " + cost));
        // The upgrade buttons are hidden until the property panel opens, so this click only
        // reports that.
        Assert.Contains("upHp is hidden", Do("click upHp"));
        Do("click property", "click " + button, "frames 1");
        Assert.Equal(2, Credits);
        Assert.Equal(4, PlayerPrefs.GetInt(key));
        Assert.Contains("text=\"LV.4\"", Do("show " + level));
        Assert.Contains("text=\"2\"", Do("show lviupMoney"));
        Assert.Contains(" shown", Do("show " + ad));

        // With 2 credits left, the next two clicks still raise the level to 5 and then 6 without
        // spending credits.
        Do("click " + button, "frames 1");
        Assert.Equal(5, PlayerPrefs.GetInt(key));
        Assert.Equal(2, Credits);
        Assert.Contains("text=\"LV.5\"", Do("show " + level));
        Do("click " + button, "frames 1");
        Assert.Equal(6, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void ALockedLevelPlaysAnAdThenStarts()
    {
        Reach("Menu");
        // lvModeBt stays hidden until start is clicked.
        Assert.Contains("lvModeBt is hidden", Do("click lvModeBt"));
        // The first click on a locked level sets LevelAd2 and stays on the Menu. Only lv2's ad
        // marker is cleared, and lv3 keeps its own.
        Do("click start", "click lvModeBt", "click lv2", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelAd2"));
        Assert.Equal("Menu", Do("scene"));
        Assert.False(GameObject.Find("lv2").transform.Find("AdObj").gameObject.activeSelf);
        Assert.True(GameObject.Find("lv3").transform.Find("AdObj").gameObject.activeSelf);
        // The second click stores kbear as LevelName and moves to LoadLvMode.
        Do("click lv2", "frames 1");
        Assert.Equal("kbear", PlayerPrefs.GetString("LevelName"));
        Assert.Equal("LoadLvMode", Do("scene"));
    }

    [Fact]
    public void TheModeWindowsClose()
    {
        Reach("Menu");
        Do("click start", "click lvModeBt", "click CloseLvBgBt");
        Assert.Contains("LevelsBg hidden", Do("show LevelsBg"));
        Do("click closeModeSelectBt");
        Assert.Contains("selectLvBg hidden", Do("show selectLvBg"));
    }

    [Fact]
    public void FreeModeFirstPlaysAnAdThenLoadsTheGame()
    {
        Reach("Menu");
        // PlayerFreeAd gates free mode the same way. The second click opens Loading, whose
        // progress text shows two digits after 150 frames before GameScene is reached.
        Do("click start", "click freeModeBt", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerFreeAd"));
        Assert.Equal("Menu", Do("scene"));
        Do("click freeModeBt", "frames 1");
        Assert.Equal("Loading", Do("scene"));
        Assert.Matches("text=\"[1-9][0-9]%\"", Do("frames 150", "show progresstext"));
        Reach("GameScene");
    }

    [Fact]
    public void TheMoneyShopOpensOnlyWhenThePhoneAllowsIt()
    {
        Reach("Menu");
        // Without ANDROID_SHOP the money shop button stays hidden.
        Assert.Contains("OpenMoneyShop is hidden", Do("click shop", "click OpenMoneyShop"));
        Do("click closeShop");
        Assert.Contains("shop hidden", Do("show shop"));

        System.Environment.SetEnvironmentVariable("ANDROID_SHOP", "1");
        host.Boot();
        PlayerPrefs.SetInt("GameCredits", 42);
        Reach("Menu");
        Do("click shop", "click OpenMoneyShop");
        Assert.Contains("moneyShopUI shown", Do("show moneyShopUI"));
        // With ANDROID_SHOP set, both shop labels show the 42 credits after one frame.
        Assert.Contains("text=\"42\"", Do("frames 1", "show moneyShopGolds"));
        Assert.Contains("text=\"42\"", Do("show skinShopGolds"));
        // LvupGotoShop closes the upgrade window and opens the money shop.
        Do("click CloseMoneyShop", "click closeShop", "click property", "click LvupGotoShop");
        Assert.Contains("LvUpBG hidden", Do("show LvUpBG"));
        Assert.Contains("moneyShopUI shown", Do("show moneyShopUI"));
        Do("click closeShop", "click property", "click closeLvUp");
        Assert.Contains("LvUpBG hidden", Do("show LvUpBG"));
    }

    /// <summary>
    /// heiBao is passed to javaToU3d_isHeiBao. With "1", the six pack asks for item 2 instead of 0,
    /// yet still grants 100 credits.
    /// </summary>
    [Theory]
    [InlineData("six", "0", "0", 100, 0)]
    [InlineData("ten", "0", "1", 200, 0)]
    [InlineData("twenty", "0", "2", 500, 0)]
    [InlineData("fuHuoBi", "0", "94", 0, 2)]
    [InlineData("six", "1", "2", 100, 0)]
    public void AGiftPackStaysUnpaidUntilThePhoneAnswers(string pack, string heiBao, string asked, int credits, int coins)
    {
        LorbetraPay.Instance.javaToU3d_isHeiBao(heiBao);
        Reach("Menu");
        Do("click shop", "click " + pack, "frames 5");
        Assert.Contains("u3dToJava_msg == " + asked, log.ToString());
        Assert.Equal(0, Credits);
        Assert.Equal("no object buyOk(Clone)", Do("show buyOk(Clone)"));

        // Nothing is paid until the phone answers success. Then credits and FuHuoBi are granted,
        // and a buyOk pop-up lasts under 51 frames.
        LorbetraPay.Instance.javaToU3d_back("success");
        Assert.Equal(credits, Credits);
        Assert.Equal(coins, PlayerPrefs.GetInt("FuHuoBi"));
        Assert.Contains("buyOk(Clone) shown", Do("show buyOk(Clone)"));
        Assert.Equal("no object buyOk(Clone)", Do("frames 51", "show buyOk(Clone)"));
    }

    [Fact]
    public void ALockedSkinUnlocksByAdAndAnOwnedOneIsWorn()
    {
        Reach("Menu");
        // Skin 3's marker shows at first even though NowSkin is still empty.
        Assert.Contains("u3 shown", Do("click shop", "show u3"));
        // The first click on skin 5 unlocks it without wearing it. The second click wears it and
        // moves the marker from u3 to u5.
        Do("click buyskin5Button", "frames 2");
        Assert.Equal("true", PlayerPrefs.GetString("hasBuySkin5"));
        Assert.Contains("AD4 hidden", Do("show AD4"));
        Assert.Contains("AD5 shown", Do("show AD5"));
        Assert.Equal("", PlayerPrefs.GetString("NowSkin"));
        Do("click buyskin5Button", "frames 1");
        Assert.Equal("s5", PlayerPrefs.GetString("NowSkin"));
        Assert.Contains("u5 shown", Do("show u5"));
        Assert.Contains("u3 hidden", Do("show u3"));
        // An owned skin is worn with a single click.
        Do("click buyskin3Button", "frames 1");
        Assert.Equal("s3", PlayerPrefs.GetString("NowSkin"));
        Assert.Contains("u5 hidden", Do("show u5"));
    }

    [Fact]
    public void TheChannelPicksTheServiceButtons()
    {
        Reach("Menu");
        // On the default channel set by Game both service buttons are hidden, while the second
        // channel shows only kefuobj.
        Assert.Contains("kefuobj hidden", Do("show kefuobj"));
        Assert.Contains("moregameobj hidden", Do("show moregameobj"));

        System.Environment.SetEnvironmentVariable("ANDROID_CHANNEL", "Vivo");
        host.Boot();
        Reach("Menu");
        Assert.Contains("kefuobj shown", Do("show kefuobj"));
        Assert.Contains("moregameobj hidden", Do("show moregameobj"));

        // On the third channel the service clicks reach the activity without quitting, and exit
        // both calls Exit() and quits.
        System.Environment.SetEnvironmentVariable("ANDROID_CHANNEL", "Oppo");
        host.Boot();
        Reach("Menu");
        Do("click kefuobj", "click moregameobj");
        Assert.Contains("Android activity: KeFu()", log.ToString());
        Assert.Contains("Android activity: MoreGame()", log.ToString());
        Assert.False(Engine.quit);
        Do("click exit");
        Assert.Contains("Android activity: Exit()", log.ToString());
        Assert.True(Engine.quit);
    }
}
