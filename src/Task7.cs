/*
 * Runs a timed task whose progress is the public killgoatsAmount counter, which nothing in this
 * file increments. Each frame it counts down the timer, shows time and progress in child Text
 * elements, and destroys the task when time runs out. When the counter equals targetAmount it
 * shows the finish banner, awards XP once through Items.LevelUp and destroys itself after two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task7 : MonoBehaviour
{
    public int killgoatsAmount;
    public int targetAmount = 2;
    public float taskTime = 150;
    Image taskfinish;
    Text exp;
    bool canDo = true;
    public int addExp = 60;
    Items it;

    void Start()
    {
        it = GameObject.Find("GameManager").GetComponent<Items>();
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

        // Keeps the finish banner hidden by scaling it to zero until the task completes.
        taskfinish.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        taskTime -= Time.deltaTime;
        if (taskTime <= 0)
        {
            taskTime = 0;
            Destroy(gameObject);
        }

        // Formats the remaining whole seconds as minutes and seconds, e.g. 150 gives "02:30".
        this.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", ((int)taskTime) / 60, ((int)taskTime) % 60);
        this.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = killgoatsAmount + "/" + targetAmount;

        // Uses exact equality with the target, so with the default target of 2 it completes when
        // the count is exactly 2.
        if (killgoatsAmount == targetAmount && canDo)
        {
            print("task7 finished");

            taskfinish.transform.localScale = Vector3.one;
            exp.text = addExp + "XP";
            canDo = false;

            it.LevelUp(addExp);
            Destroy(gameObject,2);
        }
    }
}
