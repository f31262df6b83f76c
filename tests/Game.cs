using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh game for each test: clean engine, empty PlayerPrefs, booted at FirstLoad.</summary>
public abstract class Game : IDisposable
{
    protected readonly Host host = new Host();
    /// <summary>What the game printed (Debug output and the activity stand-in's calls).</summary>
    protected readonly StringWriter log = new StringWriter();

    protected Game(string channel = "Other")
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "hunting-tests-prefs.json"));
        Environment.SetEnvironmentVariable("ANDROID_CHANNEL", channel);
        Environment.SetEnvironmentVariable("ANDROID_NOTICE", null);
        Environment.SetEnvironmentVariable("ANDROID_SHOP", null);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Console.SetOut(log);
        host.Boot();
    }

    public void Dispose() => Assert.DoesNotContain("Exception", log.ToString());

    /// <summary>Runs the commands; returns the lines they print.</summary>
    protected string Do(params string[] commands)
        => string.Join("\n", commands.Select(host.Run).Where(line => line != null));

    /// <summary>Free mode from the Menu, its ad already seen, until GameScene runs.</summary>
    protected void Hunt()
    {
        PlayerPrefs.SetInt("PlayerFreeAd", 1);
        Reach("Menu");
        Do("click start", "click freeModeBt");
        Reach("GameScene");
    }

    protected static Image Bar(string tag) => GameObject.FindWithTag(tag).GetComponent<Image>();

    protected static Move Player => GameObject.FindWithTag("Player").GetComponent<Move>();

    /// <summary>All the experience earned so far, levels included.</summary>
    protected static int TotalExp()
    {
        int total = PlayerPrefs.GetInt("PlayerExp");
        for (int lv = 0; lv < PlayerPrefs.GetInt("PlayerLevel"); lv++) total += 20 + 5 * lv;
        return total;
    }

    /// <summary>How many times the game has asked for the native ad so far.</summary>
    protected int NativeAds => log.ToString().Split("Android activity: protogeneticVideo()").Length - 1;

    protected static readonly Dictionary<string, Type> Scripts = new Dictionary<string, Type>
    {
        ["bear"] = typeof(AnimalHP), ["pig"] = typeof(Pig), ["wolf"] = typeof(Wolf),
        ["goat"] = typeof(Goat), ["bull"] = typeof(Bull), ["dear"] = typeof(Dear),
    };

    /// <summary>Puts the first animal of that kind straight ahead of the player.</summary>
    protected GameObject Meet(string kind, float distance)
    {
        Vector3 p = Player.transform.position;
        Do(FormattableString.Invariant($"place {kind}(Clone) {p.x} {p.y} {p.z + distance}"));
        return GameObject.Find(kind + "(Clone)");
    }

    protected static dynamic Script(GameObject animal, string kind) => animal.GetComponent(Scripts[kind]);

    protected static float Distance(GameObject animal) => Vector3.Distance(animal.transform.position, Player.transform.position);

    protected static bool InState(GameObject animal, string state) => animal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    protected void Attack() => Do("press atkButton", "frames 2", "release atkButton");

    /// <summary>Kills the first animal of that kind with one hit.</summary>
    protected GameObject Kill(string kind)
    {
        var animal = Meet(kind, 2.4f);
        Script(animal, kind).Hp = 20;
        Do("frames 60");
        Attack();
        return animal;
    }

    /// <summary>Runs frames until the scene is up and started (at most 20 s of game time).</summary>
    protected void Reach(string scene)
    {
        for (int i = 0; i < 1000 && Do("scene") != scene; i++) Do("frames 1");
        Assert.Equal(scene, Do("scene"));
        Do("frames 1");
    }
}
