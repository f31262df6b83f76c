/*
 * Plays level mode, where Level opens level N from the Menu and runs until LevelMode.
 * LevelModeTarget keeps the kill counts that decide the outcome. A level names one animal kind:
 * killing it shows the OK state and pays credits, while an empty bar before that shows the fail
 * state. Kill from Game places the animal 2.4 ahead, sets its Hp to 20 and attacks once, so every
 * kill is a single hit.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
    /// <summary>From the Menu, level N (its ad already seen), until LevelMode runs.</summary>
    void Level(int n)
    {
        // Marking the level's ad as seen lets the click on lvN start the level at once, instead of
        // first setting the flag.
        PlayerPrefs.SetInt("LevelAd" + n, 1);
        Reach("Menu");
        Do("click start", "click lvModeBt", "click lv" + n);
        Reach("LevelMode");
    }

    static LevelModeTarget Target => Object.FindObjectOfType<LevelModeTarget>();

    [Theory]
    [InlineData(1, "kpig", "猪")]
    [InlineData(2, "kbear", "熊")]
    [InlineData(3, "kdear", "鹿")]
    [InlineData(4, "kbull", "牛")]
    [InlineData(5, "kgoat", "山羊")]
    [InlineData(6, "kwolf", "狼")]
    public void EachLevelNamesItsGoal(int n, string name, string animal)
    {
        // Levels 1 to 6 each store a k-prefixed kind as LevelName and end the task notice with
        // that animal's name. The mission state stays hidden until the level is won or lost.
        Level(n);
        Assert.Equal(name, PlayerPrefs.GetString("LevelName"));
        Assert.Contains(animal + "！\"", Do("show taskNotice"));
        Assert.Contains("MissionState hidden", Do("show MissionState"));
    }

    [Fact]
    public void OnlyTheFirstKillOfTheNamedKindWins()
    {
        Level(1);
        // A wolf kill on the pig level is counted but does not finish the mission.
        Kill("wolf");
        Do("frames 5");
        Assert.Equal(1, Target.killWolfAmount);
        Assert.Contains("MissionState hidden", Do("show MissionState"));
        int ads = NativeAds;
        // Killing the pig finishes it: OK is shown, 20 credits are paid and two more native-ad
        // requests appear.
        Kill("pig");
        Do("frames 60");
        Assert.Equal(1, Target.killPigAmount);
        Assert.Contains("taskStateTextOk shown", Do("show taskStateTextOk"));
        Assert.Contains("taskStateTextFail hidden", Do("show taskStateTextFail"));
        Assert.Equal(20, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(ads + 2, NativeAds);

        // An empty hp bar after success neither shows fail, mutes sound nor changes credits.
        Bar("hp").fillAmount = 0;
        Do("frames 5");
        Assert.Contains("taskStateTextFail hidden", Do("show taskStateTextFail"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(20, PlayerPrefs.GetInt("GameCredits"));
    }

    [Fact]
    public void DyingFirstFailsTheLevel()
    {
        Level(4);
        // On level 4 an empty thirst bar before any kill shows fail rather than the death picture,
        // and sets listener volume to 0.
        Bar("thr").fillAmount = 0;
        Do("frames 2");
        Assert.Contains("taskStateTextFail shown", Do("show taskStateTextFail"));
        Assert.Contains("taskStateTextOk hidden", Do("show taskStateTextOk"));
        Assert.Contains("diePic hidden", Do("show diePic"));
        Assert.Equal(0, AudioListener.volume);

        // Restart reloads LevelMode with the mission state hidden again. A second death followed
        // by backLvModeMenu returns to the Menu.
        Do("click restartLvModeBt", "frames 1");
        Assert.Equal("LevelMode", Do("scene"));
        Assert.Contains("MissionState hidden", Do("frames 1", "show MissionState"));
        Bar("hp").fillAmount = 0;
        Do("frames 2", "click backLvModeMenu", "frames 1");
        Assert.Equal("Menu", Do("scene"));
    }

    [Fact]
    public void AnUnknownLevelHasNoGoalAndPaysNothing()
    {
        Reach("Menu");
        Do("click start", "click lvModeBt", "click lv1");
        // LevelName is overwritten after the level click but before LevelMode starts. The scene
        // therefore reads a name with no goal: the notice is empty and a pig kill pays nothing.
        PlayerPrefs.SetString("LevelName", "kfox");
        Reach("LevelMode");
        Kill("pig");
        Do("frames 60");
        Assert.Contains("text=\"\"", Do("show taskNotice"));
        Assert.Contains("MissionState hidden", Do("show MissionState"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameCredits"));
    }
}
