/*
 * Checks the player in free mode: bar drain, warnings, death and revival, running and attack
 * energy, animator states, drinking, ad refills, pause, payouts on leaving, level-ups, skins and
 * the camera. Bars are UI Images found by tag, and tests both read their fillAmount and set it to
 * force a state, which the game acts on in the next frame. Time advances in frames of 0.02 s, so
 * 50 frames make one second, and most expected numbers follow from that.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void HungerAndThirstDrainByLevel()
    {
        // With player level 10 and hunger level 40, 500 frames (10 s) lower hunger by 0.05. Thirst
        // falls by 0.5 / 60 per second, 0.083 in total.
        PlayerPrefs.SetInt("PlayerLevel", 10);
        PlayerPrefs.SetInt("PlayerHugLv", 40);
        Hunt();
        float hug = Bar("hug").fillAmount, thr = Bar("thr").fillAmount;
        Do("frames 500");
        Assert.Equal(0.05f, hug - Bar("hug").fillAmount, 3);
        Assert.Equal(0.5f / 60 * 10, thr - Bar("thr").fillAmount, 3);
    }

    [Theory]
    [InlineData("hp")]
    [InlineData("hug")]
    [InlineData("thr")]
    public void AnEmptyBarShowsTheDeathScreenOnce(string bar)
    {
        Hunt();
        Assert.Contains("diePic hidden", Do("show diePic"));
        int ads = NativeAds;
        // Any of the three bars at 0 shows the death picture on the next frame and sets
        // isFirstDie. It also makes one native-ad request within 20 frames.
        Bar(bar).fillAmount = 0;
        Assert.Contains("diePic shown", Do("frames 1", "show diePic"));
        Do("frames 20");
        Assert.Equal(ads + 1, NativeAds);
        Assert.True(Player.isFirstDie);
    }

    [Fact]
    public void LowHungerOrThirstShowsItsWarning()
    {
        Hunt();
        Assert.Contains("hugNotice hidden", Do("show hugNotice"));
        // Hunger at 0.3 shows its warning but thirst at 0.31 does not, so the threshold lies
        // between them. Raising hunger to 0.5 hides the warning again.
        Bar("hug").fillAmount = 0.3f;
        Bar("thr").fillAmount = 0.31f;
        Assert.Contains("hugNotice shown", Do("frames 1", "show hugNotice"));
        Assert.Contains("thrstyNotice hidden", Do("show thrstyNotice"));
        Bar("hug").fillAmount = 0.5f;
        Assert.Contains("hugNotice hidden", Do("frames 1", "show hugNotice"));
    }

    [Fact]
    public void RunningForwardMovesAndTiresThePlayer()
    {
        Hunt();
        float z = Player.transform.position.z;
        // Running forward for one second moves 7 units and drains energy from 1 to 0.8.
        Do("press runButton", "axis Vertical 1", "frames 50");
        Assert.Equal(z + 7, Player.transform.position.z, 1);
        Assert.Equal(0.8f, Bar("ep").fillAmount, 2);
        Assert.True(Player.isRun);
        // Holding back with run still pressed gives no movement, and energy climbs 0.1 in that
        // second. Once run is released, energy refills to 1 and isRun clears.
        Do("axis Vertical -1", "frames 50");
        Assert.Equal(z + 7, Player.transform.position.z, 1);
        Assert.Equal(0.9f, Bar("ep").fillAmount, 2);
        Do("release runButton", "axis Vertical 0", "frames 50");
        Assert.Equal(1f, Bar("ep").fillAmount, 2);
        Assert.False(Player.isRun);
    }

    [Fact]
    public void AnAttackCostsEnergyAtMostOncePerInterval()
    {
        Hunt();
        // −0.098 is a cost of 0.1 plus one frame of recovery at 0.1 per second, which is 0.002. A
        // press 10 frames later costs nothing, and one after 50 more frames costs again.
        Assert.Equal(-0.098f, EnergyOfAnAttack(), 3);
        Do("frames 10");
        Assert.Equal(0.002f, EnergyOfAnAttack(), 3);
        Do("frames 50");
        Assert.Equal(-0.098f, EnergyOfAnAttack(), 3);
    }

    /// <summary>One press of atkButton; returns the change of energy over that frame.</summary>
    float EnergyOfAnAttack()
    {
        float before = Bar("ep").fillAmount;
        Do("press atkButton", "frames 1", "release atkButton");
        return Bar("ep").fillAmount - before;
    }

    [Fact]
    public void JumpCreepAndWalkSetTheAnimatorAndTheWalkSound()
    {
        Hunt();
        var animator = Player.GetComponent<Animator>();
        var sound = Player.GetComponent<AudioSource>();
        // Each control is held for one frame before the animator state is read. The states
        // expected are jump, then creep with isCreep, then walk with the walk sound, then idle
        // with the sound stopped.
        Do("press jumpButton", "frames 1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("jump"));
        Do("release jumpButton", "press creepButton", "frames 1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("creep"));
        Assert.True(Player.isCreep);
        Do("release creepButton", "axis Horizontal 1", "frames 1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("walk"));
        Assert.False(Player.isCreep);
        Assert.True(sound.isPlaying);
        Do("axis Horizontal 0", "frames 1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void DrinkingAtTheWaterFillsThirst()
    {
        Hunt();
        Assert.Contains("drink is hidden", Do("down drink"));
        Bar("thr").fillAmount = 0.5f;
        // The point (40, 0.1, 40) is near water and shows the drink button, and back at the origin
        // the button hides again.
        Assert.Contains("drink shown", Do("place Player 40 0.1 40", "frames 2", "show drink"));
        // After 100 held frames thirst is still about 0.5, and after 250 the drink bar reads 0.6.
        // Releasing resets the bar, and holding for 360 frames fills thirst.
        Do("down drink", "frames 100");
        Assert.Equal(0f, Bar("thr").fillAmount - 0.5f, 1);
        Assert.Contains("fill=0.6", Do("frames 150", "show drinkBar"));
        Do("up drink", "frames 1");
        Assert.Contains("fill=0 ", Do("show drinkBar"));
        Do("down drink", "frames 360");
        Assert.Equal(1f, Bar("thr").fillAmount);
        Assert.Contains("drink hidden", Do("up drink", "place Player 0 0.1 0", "frames 2", "show drink"));
    }

    [Theory]
    [InlineData("HpAdd", "hp")]
    [InlineData("ThrAdd", "thr")]
    [InlineData("HugAdd", "hug")]
    public void AnAdRefillsItsBar(string button, string bar)
    {
        Hunt();
        Bar(bar).fillAmount = 0.4f;
        // The refill arrives a frame after the click, not during it.
        Do("click " + button);
        Assert.Equal(0.4f, Bar(bar).fillAmount);
        Do("frames 1");
        Assert.Equal(1f, Bar(bar).fillAmount, 2);
    }

    [Fact]
    public void PauseStopsTheGameAndHoldsTheSoundSwitch()
    {
        Hunt();
        Assert.Contains("sound is hidden", Do("click sound"));
        // While paused, 100 frames change no hunger. The sound button toggles listener volume
        // between 0 and 1 and swaps the sprite, and leaving to the Menu restores timeScale to 1.
        Do("click pause");
        float hug = Bar("hug").fillAmount;
        Assert.Contains("PauseBG shown", Do("frames 100", "show PauseBG"));
        Assert.Equal(hug, Bar("hug").fillAmount);
        var soundButton = GameObject.Find("sound").GetComponent<Image>();
        Do("click sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", soundButton.sprite.name);
        Do("click sound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("soundOn", soundButton.sprite.name);
        Do("click resume", "frames 100");
        Assert.True(Bar("hug").fillAmount < hug);
        Assert.Contains("PauseBG hidden", Do("show PauseBG"));
        Do("click pause", "click menu", "frames 1");
        Assert.Equal("Menu", Do("scene"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReviveTakesACoinWhenThereIsOne()
    {
        PlayerPrefs.SetInt("FuHuoBi", 1);
        Hunt();
        // With one FuHuoBi, a revive spends it, refills all four bars and hides the death picture.
        // A second death with none left keeps the picture and the empty bar.
        Bar("thr").fillAmount = 0;
        Bar("ep").fillAmount = 0.2f;
        Do("frames 1", "click revive");
        Assert.Equal(0, PlayerPrefs.GetInt("FuHuoBi"));
        foreach (var bar in new[] { "hp", "hug", "thr", "ep" }) Assert.Equal(1f, Bar(bar).fillAmount);
        Assert.Contains("diePic hidden", Do("show diePic"));
        Bar("hug").fillAmount = 0;
        Do("frames 1", "click revive");
        Assert.Contains("diePic shown", Do("show diePic"));
        Assert.Equal(0f, Bar("hug").fillAmount);
    }

    [Theory]
    [InlineData("back", "Menu")]
    [InlineData("restart", "GameScene")]
    public void LeavingAfterDeathPaysCreditsAndResetsTheLevel(string button, string scene)
    {
        // Level 4 with 12 experience pays 7 credits on leaving, shown in credittxt and added to
        // the stored 3 for 10. Level and experience return to 0 on either button.
        PlayerPrefs.SetInt("PlayerLevel", 4);
        PlayerPrefs.SetInt("PlayerExp", 12);
        PlayerPrefs.SetInt("GameCredits", 3);
        Hunt();
        var credits = System.Linq.Enumerable.First(Engine.Named("credittxt")).GetComponent<Text>();
        Bar("hp").fillAmount = 0;
        Do("frames 1", "click " + button, "frames 1");
        Assert.Equal("7", credits.text);
        Assert.Equal(10, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerExp"));
        Assert.Equal(scene, Do("scene"));
    }

    [Fact]
    public void ExperienceRaisesSeveralLevelsAtOnce()
    {
        Hunt();
        var items = GameObject.Find("GameManager").GetComponent<Items>();
        // 45 experience crosses two levels, 20 for level 0 and 25 for level 1, leaving 0. 10 more
        // at level 2 fill 10 of 30, so the bar reads 0.333.
        items.LevelUp(45);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerExp"));
        items.LevelUp(10);
        Assert.Contains("text=\"LV.2\"", Do("frames 1", "show lvtext"));
        Assert.Contains("value=0.333", Do("show exp"));
        Assert.Equal(10, PlayerPrefs.GetInt("PlayerExp"));
    }

    [Fact]
    public void TheModelWearsTheChosenSkin()
    {
        // NowSkin stored before the hunt decides the model's material.
        PlayerPrefs.SetString("NowSkin", "s4");
        Hunt();
        Assert.Contains("material=s4", Do("show model"));
    }

    [Fact]
    public void TheCameraMovesWhileKeysAreHeld()
    {
        Hunt();
        // Holding W and D for 50 frames moves the camera, and 50 frames after release it is at (5,
        // 5, -5).
        Do("key W", "key D", "frames 50", "unkey W", "unkey D", "frames 50");
        Assert.Contains("pos=(5, 5, -5)", Do("show Main Camera"));
    }
}
