/*
 * Runs the level-mode objective for the level name saved in PlayerPrefs under "LevelName". It
 * shows the goal text and watches that level's kill counter. When the counter first reaches one,
 * it shows the success panel, calls AndroidTool.single.Ad3Func and adds 20 to the saved
 * "GameCredits". Start caches the UI elements by object name and the Move component of the object
 * tagged Player, so these objects must exist in the scene. Update and Fail share the canDo flag,
 * and success clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelModeTarget : MonoBehaviour {
    /// <summary>
    /// The kill counters are public and only read here; each level name checks its own counter
    /// against one.
    /// </summary>
    public int killBearAmount = 0;
    public int killPigAmount = 0;
    public int killDearAmount = 0;
    public int killBullAmount = 0;
    public int killGoatAmount = 0;
    public int killWolfAmount = 0;
    Text taskNotice;
    Text taskStateTextOk;
    Text taskStateTextFail;
    Text taskOverGetText;
    Image MissionState;
    Button restartLvModeBt;
    Button backLvModeMenu;
    /// <summary>
    /// Stays true until the target is met; once it is false, neither the reward nor the fail panel
    /// can appear again.
    /// </summary>
    bool canDo = true;
    /// <summary>
    /// Update compares this to "kpig", "kbear", "kdear", "kbull", "kgoat" and "kwolf"; any other
    /// value gets no goal text and no checks.
    /// </summary>
    string nowLevelName = "";
    Move player;
    void Start () {
        taskNotice = GameObject.Find("taskNotice").GetComponent<Text>();
        taskStateTextOk = GameObject.Find("taskStateTextOk").GetComponent<Text>();
        taskStateTextFail = GameObject.Find("taskStateTextFail").GetComponent<Text>();
        taskNotice = GameObject.Find("taskNotice").GetComponent<Text>();
        taskOverGetText = GameObject.Find("taskOverGetText").GetComponent<Text>();
        MissionState = GameObject.Find("MissionState").GetComponent<Image>();
        restartLvModeBt = GameObject.Find("restartLvModeBt").GetComponent<Button>();
        backLvModeMenu = GameObject.Find("backLvModeMenu").GetComponent<Button>();
        nowLevelName = PlayerPrefs.GetString("LevelName");
        player = GameObject.FindWithTag("Player").GetComponent<Move>();
    }

    /// <summary>
    /// Hides taskOverGetText, shows the fail panel and sets AudioListener.volume to 0 while
    /// isFirstDie is true and the target is unmet; canDo stays set, so this repeats every frame
    /// while both hold.
    /// </summary>
    void Fail(){ //判断是否是第一次死亡，是就判断任务是否达成，没达成就显示玩家失败提示
        if (player.isFirstDie && canDo)
        {
            taskOverGetText.transform.localScale = Vector3.zero;
            taskStateTextFail.transform.localScale = Vector3.one;
            MissionState.transform.localScale = Vector3.one;
            AudioListener.volume = 0;
        }
    }

    /// <summary>
    /// PlayerPrefs gives 0 if the key is absent; with 50 stored, adding 20 writes back 70.
    /// </summary>
    void AddGold(int amount){ //金钱增加
        int gold = PlayerPrefs.GetInt("GameCredits");
        gold += amount; //这里可以修改增加的金币数量
        PlayerPrefs.SetInt("GameCredits", gold);
    }

    void Update () {
        // Each branch rewrites the goal text every frame and checks success before calling Fail,
        // so a kill and a first death in the same frame count as a win.
        if (nowLevelName == "kpig")
        {
            taskNotice.text = "目标：找到并击杀一只猪！";
            if (killPigAmount >= 1 && canDo) //可做条件是为了避免反复执行
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
        if (nowLevelName == "kbear")
        {
            taskNotice.text = "目标：找到并击杀一只熊！";
            if (killBearAmount >= 1 && canDo)
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
        if (nowLevelName == "kdear")
        {
            taskNotice.text = "目标：找到并击杀一只鹿！";
            if (killDearAmount >= 1 && canDo)
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
        if (nowLevelName == "kbull")
        {
            taskNotice.text = "目标：找到并击杀一头牛！";
            if (killBullAmount >= 1 && canDo)
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
        if (nowLevelName == "kgoat")
        {
            taskNotice.text = "目标：找到并击杀一头山羊！";
            if (killGoatAmount >= 1 && canDo)
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
        if (nowLevelName == "kwolf")
        {
            taskNotice.text = "目标：找到并击杀一只狼！";
            if (killWolfAmount >= 1 && canDo)
            {
                AndroidTool.single.Ad3Func();
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;
                AddGold(20);
                canDo = false;
            }
            Fail();
        }
    }
}
