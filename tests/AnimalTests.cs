/*
 * Drives free-mode hunts through the shared Game helpers and checks how each animal kind spawns,
 * approaches, flees, fights, dies, is eaten and is removed after falling. Each test calls Hunt
 * first so GameScene is running. It then uses Meet to move the first clone of a kind to a chosen
 * distance straight ahead of the player. Time advances through frame commands, and 50 frames make
 * one second of game time. The per-kind scripts come from the Scripts table and are read through
 * dynamic, so members such as Hp and isDie are looked up at run time. Bars, log lines and
 * PlayerPrefs are what the tests observe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AnimalTests : Game
{
    [Fact]
    public void SpawningKeepsTwoBearsAndThreeOfEveryOtherKind()
    {
        Hunt();
        Do("frames 3");
        // With the seed fixed at 7 and three frames run, the scene holds two bears and three of
        // each of the other five tags; the tag and the Scripts key are both spelled "dear", so the
        // two must change together.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("bear").Length);
        foreach (var kind in new[] { "pig", "wolf", "goat", "bull", "dear" })
            Assert.Equal(3, GameObject.FindGameObjectsWithTag(kind).Length);
    }

    /// <summary>
    /// Each reach is the distance that divides walking from standing. One unit beyond it the animal
    /// walks in, and one unit inside it the animal stays put.
    /// </summary>
    [Theory]
    [InlineData("bear", 50)]
    [InlineData("pig", 44)]
    [InlineData("wolf", 30)]
    [InlineData("goat", 34)]
    [InlineData("bull", 74)]
    [InlineData("dear", 66)]
    public void AnAnimalWalksTowardAFarPlayerAndStandsNearer(string kind, float reach)
    {
        Hunt();
        var animal = Meet(kind, reach + 1);
        Do("frames 50");
        // After 50 frames, one second, the animal must have closed between 0.55 and 0.62 units.
        // For a bear placed at 51, that leaves a distance from 50.38 to 50.45.
        Assert.InRange(Distance(animal), reach + 1 - 0.62f, reach + 1 - 0.55f);
        Assert.True(InState(animal, "walk"));
        // Meet moves the same first clone again, so this half reuses the animal that has just
        // walked.
        animal = Meet(kind, reach - 1);
        Do("frames 50");
        // Distance is compared to three decimals, so inside its reach the animal must not move at
        // all.
        Assert.Equal(reach - 1, Distance(animal), 3);
        Assert.False(InState(animal, "walk"));
    }

    [Fact]
    public void ADeerFleesANearPlayerUnlessThePlayerCreeps()
    {
        Hunt();
        var deer = Meet("dear", 5);
        deer.transform.LookAt(Player.transform);
        // While creep is held for 20 frames the deer stays exactly 5 away. Once creep is released,
        // 20 frames are enough for it to get more than 6 away.
        Do("press creepButton", "frames 20");
        Assert.Equal(5, Distance(deer), 3);
        Do("release creepButton", "frames 20");
        Assert.True(Distance(deer) > 6);
    }

    /// <summary>
    /// strike is the fraction of the hp bar one bite takes before level scaling. hpLv is stored
    /// before Hunt so that the scaling sees it.
    /// </summary>
    [Theory]
    [InlineData("bear", 0.05f, 6)]
    [InlineData("pig", 0.04f, 0)]
    [InlineData("wolf", 0.045f, 0)]
    [InlineData("goat", 0.04f, 0)]
    [InlineData("bull", 0.04f, 0)]
    [InlineData("dear", 0.04f, 0)]
    public void AHitHurtsTheAnimalWhichFightsBackUntilThePlayerLeaves(string kind, float strike, int hpLv)
    {
        PlayerPrefs.SetInt("PlayerHpLv", hpLv);
        Hunt();
        // Expected bite is strike × 50 / (50 + player level + hpLv). For the bear this is 0.05 ×
        // 50 / (50 + 0 + 6) ≈ 0.0446, and for the pig 0.04 × 50 / 50 = 0.04. PlayerLevel reads 0
        // because the prefs start empty.
        float damage = strike * 50 / (50 + PlayerPrefs.GetInt("PlayerLevel") + hpLv);
        var animal = Meet(kind, 2.4f);
        float hp = Script(animal, kind).Hp;
        Do("frames 1");
        Attack();
        // A single Attack takes exactly 20 hp, adds one child under HitMove, plays the weapon
        // sound and puts the animal into its attack state.
        Assert.Equal(hp - 20, (float)Script(animal, kind).Hp);
        Assert.Equal(1, animal.transform.Find("HitMove").childCount);
        Assert.True(Player.transform.Find("weapon").GetComponent<AudioSource>().isPlaying);
        Assert.True(InState(animal, "attack"));

        Image health = Bar("hp");
        // Waits up to 60 frames for the first bite, because its timing is not fixed. The loop
        // stops on the first frame the bar drops below full.
        for (int i = 0; i < 60 && health.fillAmount == 1; i++) Do("frames 1");
        float bitten = health.fillAmount;
        Assert.Equal(1 - damage, bitten, 4);
        // Another 60 frames bring exactly one more bite, and by then the HitMove child is gone.
        Do("frames 60");
        Assert.Equal(bitten - damage, health.fillAmount, 4);
        Assert.Equal(0, animal.transform.Find("HitMove").childCount);

        // Moving the animal 6 away ends its attack, and over the next 60 frames the bar keeps its
        // value.
        Meet(kind, 6);
        Do("frames 60");
        Assert.False(InState(animal, "attack"));
        Assert.Equal(bitten - damage, health.fillAmount, 4);
    }

    /// <summary>
    /// task is the number of the task prefab and class used for that kind, and count is that
    /// class's kill-tally field. leastExp to mostExp bound the experience one kill may give. The
    /// deer row has no task.
    /// </summary>
    [Theory]
    [InlineData("bear", 3, "killBearsAmount", 50, 69)]
    [InlineData("pig", 1, "killPigsAmount", 10, 14)]
    [InlineData("wolf", 2, "killWolvesAmount", 30, 39)]
    [InlineData("goat", 7, "killgoatsAmount", 15, 19)]
    [InlineData("bull", 4, "killBullsAmount", 25, 30)]
    [InlineData("dear", 0, null, 25, 29)]
    public void ADeathCountsOnceAndPaysExperienceOnce(string kind, int task, string count, int leastExp, int mostExp)
    {
        Hunt();
        var slot = GameObject.Find("sonPos").transform;
        // Clears the slot's existing first child before a task prefab is created under the same
        // slot.
        Object.Destroy(slot.GetChild(0).gameObject);
        dynamic taskScript = null;
        if (task > 0)
        {
            // The component type is looked up by name in the assembly that defines Task1, so task
            // 3 loads prefab "task3" with class Task3. dynamic lets the test set targetAmount
            // without naming the type.
            taskScript = Object.Instantiate(Resources.Load("task" + task) as GameObject, slot).GetComponent(typeof(Task1).Assembly.GetType("Task" + task));
            taskScript.targetAmount = 5;
        }
        var animal = Meet(kind, 2.4f);
        // Hp 20 equals what one Attack removes, so the next hit kills.
        Script(animal, kind).Hp = 20;
        int ads = NativeAds;
        Do("frames 1");
        Attack();
        Assert.True(Script(animal, kind).isDie);
        Assert.True(InState(animal, "die"));
        Assert.True(animal.GetComponent<BoxCollider>().isTrigger);
        // A death asks for the native ad exactly once, which NativeAds counts from the log.
        Assert.Equal(ads + 1, NativeAds);
        Do("frames 60");
        int exp = TotalExp();
        // TotalExp folds earned levels back into experience, so a level-up during these frames
        // does not hide the reward.
        Assert.InRange(exp, leastExp, mostExp);

        // A second attack on the corpse must change nothing. Hp stays 0, no hit effect appears,
        // and experience, ad requests and the kill count stay the same.
        Do("frames 60");
        Attack();
        Do("frames 60");
        Assert.Equal(0f, (float)Script(animal, kind).Hp);
        Assert.Equal(0, animal.transform.Find("HitMove").childCount);
        Assert.Equal(exp, TotalExp());
        Assert.Equal(ads + 1, NativeAds);
        if (taskScript != null) Assert.Equal(1, (int)taskScript.GetType().GetField(count).GetValue(taskScript));
    }

    [Theory]
    [InlineData("pig")]
    [InlineData("dear")]
    [InlineData("bull")]
    public void EatingACorpseFillsHungerAndTheCorpseGoes(string kind)
    {
        Hunt();
        var animal = Meet(kind, 2.4f);
        Script(animal, kind).Hp = 20;
        // Before the kill the eat button is hidden, so pressing it only reports that.
        Assert.Contains("eatButton is hidden", Do("frames 1", "press eatButton"));
        Attack();
        Assert.Contains("eatButton shown", Do("frames 1", "show eatButton"));
        Assert.Contains("eatProgressBar shown", Do("show eatProgressBar"));
        // Moving the player 30 back hides both the button and the progress bar, so they depend on
        // being near the corpse.
        Do("place Player 0 0.1 -30", "frames 2");
        Assert.Contains("eatButton hidden", Do("show eatButton"));
        Assert.Contains("eatProgressBar hidden", Do("show eatProgressBar"));
        Meet(kind, 2.4f);
        // A second clone of the same tag is made dead 20 units behind the player. It must still
        // exist at the end, which shows that eating consumes only the nearby corpse.
        var far = GameObject.FindGameObjectsWithTag(kind).First(other => other != animal);
        Script(far, kind).Hp = 0;
        far.transform.position = Player.transform.position + new Vector3(0, 0, -20);
        Do("frames 2");

        // Starting hp at 0.5 and hunger at 0.2 makes the refill visible.
        Bar("hp").fillAmount = 0.5f;
        Bar("hug").fillAmount = 0.2f;
        // After 25 held frames the progress bar reads 0.55 while hp is untouched. 21 frames more
        // complete the meal, which sets both hp and hunger to 1.
        Do("press eatButton", "frames 25");
        Assert.Equal(0.55f, Bar("eatprogress").fillAmount, 2);
        Assert.Equal(0.5f, Bar("hp").fillAmount);
        Assert.False(Player.isEat);
        Do("frames 21");
        Assert.True(Player.isEat);
        Assert.Equal(1f, Bar("hp").fillAmount);
        Assert.Equal(1f, Bar("hug").fillAmount);
        // Within 40 more frames the eaten corpse is destroyed, and Unity's overloaded == reports
        // it as null. The far dead one remains.
        Do("frames 40");
        Assert.True(animal == null);
        Assert.True(Script(far, kind).isDie);
        Assert.False(far == null);
        // Releasing the button clears isEat and empties the progress bar.
        Do("release eatButton", "frames 1");
        Assert.False(Player.isEat);
        Assert.Equal(0f, Bar("eatprogress").fillAmount);
    }

    [Fact]
    public void AnAnimalThatFallsGoesAndIsReplaced()
    {
        Hunt();
        var pig = GameObject.Find("pig(Clone)");
        var bear = GameObject.Find("bear(Clone)");
        // Both clones drop to y −11. After 52 frames the pig is gone and a new pig keeps the count
        // at three, but the bear survives until it is sent down to −31.
        Do("place pig(Clone) 0 -11 0", "place bear(Clone) 0 -11 5", "frames 52");
        Assert.True(pig == null);
        Assert.False(bear == null);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("pig").Length);
        Do("place bear(Clone) 0 -31 5", "frames 42");
        Assert.True(bear == null);
    }
}
