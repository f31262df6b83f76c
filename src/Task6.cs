/*
 * Runs a timed drinking task with a single step. Each frame it looks for a DrinkListener; when
 * that listener reports drinking and the Image tagged "thr" is at least 99% filled, progress is
 * set to 1. It shares the same countdown, label layout, finish banner and one-time XP award
 * pattern as the other task components.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task6 : MonoBehaviour
{
    DrinkListener isdrink;
    public int drinkAmount;
    public int targetAmount = 1;
    public float taskTime = 150;
    Image taskfinish;
    Text exp;
    bool canDo = true;
    public int addExp = 50;
    Items it;

    void Start()
    {
        it = GameObject.Find("GameManager").GetComponent<Items>();
        // Finds the finish banner image and the XP text by their exact child names.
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
        taskfinish.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        // The listener is searched for again each frame, so the task picks one up whenever it
        // appears and skips the check while none exists.
        isdrink = FindObjectOfType<DrinkListener>();
        if (isdrink != null)
        {
            if (isdrink.isDrink)
            {
                // The 0.99 threshold counts a nearly full bar as full.
                if (GameObject.FindGameObjectWithTag("thr").GetComponent<Image>().fillAmount >= 0.99f)
                {
                    // Progress is set rather than added to, so repeated frames of drinking cannot
                    // push it past 1.
                    drinkAmount = 1;
                }
            }
        }

        taskTime -= Time.deltaTime;
        if (taskTime <= 0)
        {
            taskTime = 0;
            Destroy(gameObject);
        }

        // Shows the remaining time, e.g. 150 seconds gives "02:30".
        this.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", ((int)taskTime) / 60, ((int)taskTime) % 60);
        this.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = drinkAmount + "/" + targetAmount;

        // With the default target of 1, a single qualifying drink completes the task; canDo blocks
        // further payouts before the delayed destroy.
        if (drinkAmount == targetAmount && canDo)
        {
            print("task6 finished");
            taskfinish.transform.localScale = Vector3.one;
            exp.text = addExp + "XP";

            it.LevelUp(addExp);
            canDo = false;
            Destroy(gameObject,2);
        }

    }
}
