/*
 * Tests for the task system in the scene slot "sonPos". Each test calls Hunt and may use Task to
 * swap the drawn task for a chosen prefab. It then drives frames and input through Do command
 * strings and checks the text Do returns, the XP total and the task object itself. Task returns
 * the task's component as dynamic, so a test can read and write its public fields by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TaskTests : Game
{
    static Transform Slot => GameObject.Find("sonPos").transform;

    /// <summary>Puts task N in the slot in place of the one GenerateTasks drew.</summary>
    dynamic Task(int n)
    {
        // Object.Destroy only takes effect at the end of the frame, so the drawn task stays a
        // child until the "frames 1" step below.
        Object.Destroy(Slot.GetChild(0).gameObject);
        var task = Object.Instantiate(Resources.Load("task" + n) as GameObject, Slot);
        Do("frames 1");
        // The component type is found by name ("Task" + n) in the assembly that holds Task1.
        return task.GetComponent(typeof(Task1).Assembly.GetType("Task" + n));
    }

    [Fact]
    public void GenerateTasksKeepsOneTaskInTheSlot()
    {
        Hunt();
        Assert.Equal(1, Slot.childCount);
        Assert.Matches("^task[1-7]\\(Clone\\)$", Slot.GetChild(0).name);
        // After the only task is removed, two frames later the slot must hold one child again.
        Object.Destroy(Slot.GetChild(0).gameObject);
        Do("frames 2");
        Assert.Equal(1, Slot.childCount);
    }

    [Theory]
    [InlineData(1, "killPigsAmount", 3, 80, "04:59")]
    [InlineData(2, "killWolvesAmount", 3, 80, "03:59")]
    [InlineData(3, "killBearsAmount", 1, 100, "02:59")]
    [InlineData(4, "killBullsAmount", 2, 80, "02:29")]
    [InlineData(7, "killgoatsAmount", 2, 60, "02:29")]
    public void AKillTaskCountsDownAndPaysOnceAtItsTarget(int n, string counter, int target, int xp, string time)
    {
        Hunt();
        dynamic task = Task(n);
        var field = task.GetType().GetField(counter);
        Assert.Contains($"text=\"{time}\"", Do("show time"));
        // For task 1 this sets the counter to 2, so the count reads "2/3" and no finish panel
        // shows yet.
        field.SetValue(task, target - 1);
        Assert.Contains($"text=\"{target - 1}/{target}\"", Do("frames 1", "show count"));
        Assert.Contains("TaskFinished hidden", Do("show TaskFinished"));
        field.SetValue(task, target);
        Assert.Contains("TaskFinished shown", Do("frames 1", "show TaskFinished"));
        Assert.Contains($"text=\"{xp}XP\"", Do("show finsishText2"));
        // The XP must still equal the reward 99 frames later, so the reward is paid only once.
        Assert.Equal(xp, TotalExp());
        Do("frames 99");
        Assert.Equal(xp, TotalExp());
        // A destroyed Unity object compares equal to null, so this shows the task survives those
        // frames and is removed within two more.
        Assert.False(task == null);
        Do("frames 2");
        Assert.True(task == null);
    }

    [Fact]
    public void ATaskThatRunsOutGoesUnpaid()
    {
        Hunt();
        dynamic task = Task(4);
        // A one-second timer with one bull left must reach "00:00" and then vanish with no XP
        // paid.
        task.taskTime = 1f;
        task.killBullsAmount = 1;
        Assert.Contains("text=\"00:00\"", Do("frames 49", "show time"));
        Do("frames 2");
        Assert.True(task == null);
        Assert.Equal(0, TotalExp());
    }

    [Fact]
    public void TheRunningTaskFillsWhileThePlayerRuns()
    {
        Hunt();
        dynamic task = Task(5);
        Assert.Contains("text=\"03:19\"", Do("show time"));
        Do("frames 50");
        Assert.Equal(0f, (float)task.runAmount);
        // Starting 10 short of 1000, running for 34 frames must fill the count and pay 50 XP.
        task.runAmount = 990f;
        Do("press runButton", "axis Vertical 1", "frames 34");
        Assert.Contains("text=\"1000/1000\"", Do("show count"));
        Assert.Contains("TaskFinished shown", Do("show TaskFinished"));
        Assert.Equal(50, TotalExp());
    }

    [Fact]
    public void TheDrinkingTaskCountsADrinkAtFullThirstOnly()
    {
        Hunt();
        dynamic task = Task(6);
        // At half thirst a drink must leave the count at 0/1, and at full thirst it completes
        // within one frame.
        Bar("thr").fillAmount = 0.5f;
        Do("place Player 40 0.1 40", "frames 2", "down drink", "frames 5");
        Assert.Contains("text=\"0/1\"", Do("show count"));
        Bar("thr").fillAmount = 1;
        Do("frames 1");
        Assert.Contains("text=\"50XP\"", Do("show finsishText2"));
        Assert.Equal(50, TotalExp());
    }

    [Fact]
    public void TheTaskButtonHidesAndShowsTheTasks()
    {
        Hunt();
        int ads = NativeAds;
        Do("click TaskAdBtn");
        Assert.Contains("time hidden", Do("show time"));
        // Hidden tasks turn the button 180 degrees, and each click adds one native ad.
        Assert.Equal(180, GameObject.Find("TaskAdBtn").transform.eulerAngles.z);
        Do("click TaskAdBtn");
        Assert.Contains("time shown", Do("show time"));
        Assert.Equal(0, GameObject.Find("TaskAdBtn").transform.eulerAngles.z);
        Assert.Equal(ads + 2, NativeAds);
    }

    [Fact]
    public void TheHintFadesInAndOutEveryTwoSeconds()
    {
        Hunt();
        var hint = GameObject.Find("hint").GetComponent<Text>();
        // least starts at 1 and most at 0, so the first sampled alpha moves both.
        float first = hint.color.a, least = 1, most = 0;
        for (int i = 0; i < 100; i++)
        {
            Do("frames 1");
            least = System.Math.Min(least, hint.color.a);
            most = System.Math.Max(most, hint.color.a);
        }
        // Within 100 frames the alpha must come near both 0 and 1 and end where it began, to three
        // decimals.
        Assert.True(least < 0.03f && most > 0.97f);
        Assert.Equal(first, hint.color.a, 3);
    }
}
