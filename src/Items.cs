/*
 * Tracks the player's level and experience, persisted in PlayerPrefs, and drives the level text
 * and experience slider. Start loads PlayerLevel and PlayerExp. Animals call LevelUp with their
 * reward, which keeps the leftover experience and saves both keys. Each Update re-finds the
 * player's Move, and once it reports isDie, GameOverAddCredit turns the level into saved credits
 * and resets the saved progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//道具
public class Items : MonoBehaviour
{
    public int lv;
    public int exp;
    public int lvUpNeedExp;

    public int PlayerCredits;

    private bool canAddCredits = true;

    Text lvText;

    Slider expbar;

    Move player;

    public Text credittxt;
    // Start is called before the first frame update
    void Start()
    {
        // The threshold is 20 plus 5 per level, so level 3 needs 35 experience.
        lvUpNeedExp = 20 + PlayerPrefs.GetInt("PlayerLevel") * 5;

        lvText = GameObject.Find("lvtext").GetComponent<Text>();
        expbar = GameObject.Find("exp").GetComponent<Slider>();
        lv = PlayerPrefs.GetInt("PlayerLevel");
        exp = PlayerPrefs.GetInt("PlayerExp");
        // Adding a float forces float division. With 10 experience and a threshold of 20, the
        // slider reads just under 0.5.
        expbar.value = exp / (lvUpNeedExp + 0.0001f);
        lvText.text = "LV." + PlayerPrefs.GetInt("PlayerLevel");
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Move>();
        expbar.value = exp / (lvUpNeedExp + 0.0001f);

        GameOverAddCredit();
    }

    public void LevelUp(int addexp)
    {
        exp += addexp;
        lvUpNeedExp = 20 + lv * 5;
        // The loop handles several level-ups from a single award. For example, at level 0 with 45
        // exp: 45 − 20 leaves 25 at level 1, then 25 − 25 leaves 0 at level 2.
        while (exp >= lvUpNeedExp)
        {
            lv += 1;
            lvText.text =  "LV."+ lv;
            exp = exp - lvUpNeedExp;
            lvUpNeedExp = 20 + lv * 5;
        }
        PlayerPrefs.SetInt("PlayerLevel", lv);
        PlayerPrefs.SetInt("PlayerExp", exp);
    }

    public void GameOverAddCredit()
    {
        if (player.isDie)
        {
            if (canAddCredits)
            {
                int credit = PlayerPrefs.GetInt("GameCredits");
                // Credits earned are lv × (0.8 + lv/4), truncated. For example, level 4 gives 4 ×
                // 1.8 = 7.2, which becomes 7.
                PlayerCredits += (int)(lv * (0.8f + lv / 4f));
                credittxt.text = "" + PlayerCredits;
                // The text shows only this run's credits, while the saved total also adds the
                // previously stored GameCredits.
                PlayerCredits += credit;
                PlayerPrefs.SetInt("GameCredits", PlayerCredits);
                PlayerPrefs.SetInt("PlayerLevel", 0);
                PlayerPrefs.SetInt("PlayerExp", 0);
                credittxt.GetComponent<RectTransform>().localScale = Vector3.one;
            }
            // The award happens once per Items instance, even though Update calls this every
            // frame.
            canAddCredits = false;
        }
    }


    public void BackToMenu()
    {
        // When isFirstDie is set, isDie is forced true before the scene changes.
        if (player.isFirstDie)
        {
            player.isDie = true;
        }
        SceneManager.LoadScene("Menu");
    }
    public void ReStart()
    {
        if (player.isFirstDie)
        {
            player.isDie = true;
        }
        SceneManager.LoadScene("GameScene");
    }
}
