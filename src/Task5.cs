/*
 * Runs a timed running task: while the player's Move component reports running, progress grows at
 * 15 units per second toward targetAmount. Each frame it counts the timer down, writes the time
 * and the progress into child Text elements, and removes the task when time runs out. On
 * completion it shows the finish banner and XP text, awards XP once through Items.LevelUp, and
 * destroys the task two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task5 : MonoBehaviour
{
    public float runAmount;
    public int targetAmount = 1000;
    private Move player;
    public float taskTime = 200;
    Image taskfinish;
    Text exp;
    bool canDo =true;

    public int addExp = 50;
    Items it;

    void Start()
    {
        // Needs an object tagged "Player" and one named "GameManager" in the scene, or these
        // lookups fail in Start.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Move>();
        it = GameObject.Find("GameManager").GetComponent<Items>();

        // GetComponentsInChildren also returns this object's own Transform; the banner and XP text
        // are matched by exact child name.
        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            if (t.transform.name == "TaskFinished")
            {
                taskfinish = t.GetComponent<Image>();
            }
            if (t.transform.name == "finsishText2")
            {
                exp = t.GetComponent<Text>();
            }
        }
        // Hides the finish banner at zero scale until completion scales it back to one.
        taskfinish.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        // The clamp runs before this frame's increment, so the completion check below can see a
        // value slightly above targetAmount.
        if (runAmount>=targetAmount)
        {
            runAmount = targetAmount;
        }
        if (player.isRun)
        {
            runAmount += 15*Time.deltaTime;
        }
        
        // Counts down in seconds; Destroy takes effect at the end of the frame, so the rest of
        // this Update still runs.
        taskTime -= Time.deltaTime;
        if (taskTime<=0)
        {
            taskTime = 0;
            Destroy(gameObject);
        }

        // Formats the remaining whole seconds as minutes and seconds, e.g. 200 gives 3 and 20,
        // shown as "03:20".
        this.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", ((int)taskTime) / 60, ((int)taskTime) % 60);
        this.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (int)runAmount + "/" + targetAmount;

        // canDo keeps the reward to one payout during the two seconds the object lives on after
        // completion.
        if (runAmount >= targetAmount && canDo)
        {
            print("task5 finished");

            taskfinish.transform.localScale = Vector3.one;
            exp.text = addExp + "XP";
            canDo = false;

            it.LevelUp(addExp);
            Destroy(gameObject,2);
        }
    }
}
