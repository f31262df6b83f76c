/*
 * Controls one pig: it walks toward the player while at least 44 units away. On death it turns its
 * collider into a trigger, disables gravity, plays its die animation once and raises
 * killPigsAmount on every Task1. While Move.isEat is true within distance of a dead pig, the
 * hunger bar fills and the pig is destroyed. Once per second it damages the player while its own
 * Animator is in an attack state, and after death it grants experience once through Items.LevelUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Pig : MonoBehaviour
{
    public float fspeed = 0.6f;

    // Use this for initialization
    private Animator anm;
    public bool isDie;
    public float Hp = 150;
    public bool canBeEat;
    GameObject player;
    bool isplayatk;//判断玩家是否在攻击
    public float distance = 5;
    bool canplay = true; //只能播放一次
    private bool canhit;
    private float s = 0;   //记时
    /// <summary>
    /// Seconds between the timed checks at the end of Update.
    /// </summary>
    private float e = 1;   //多长时间受到玩家攻击
    private Items it;
    int pigdieExp; //猪死亡玩家获得的经验
    private bool canAddPlayerExp=true;
    Text expaddtext;
    void Start()
    {
        // Int Random.Range excludes the upper bound, so the reward is 10 to 14.
        pigdieExp = 10 + UnityEngine.Random.Range(0, 5);
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        float dis = Vector3.Distance(player.transform.position, transform.position);

        AnimatorStateInfo stateInfo = anm.GetCurrentAnimatorStateInfo(0);
        // Reads this pig's own Animator layer 0; the player is damaged below only while this pig
        // is in a state named attack.
        isplayatk = stateInfo.IsName("attack");

        if (dis >= 5)
        {
            anm.SetBool("pigatk", false);//修bug
        }
        if (isDie == false && dis >= 44)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);
            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk", false);
        }
        if(transform.position.y<-30)
        {
            Destroy(gameObject, 1f);
        }

        if (transform.position.y < -10)
        {
            Destroy(gameObject, 1f);
        }

        if (Hp <= 0) //death
        {
            isDie = true;
            canBeEat = true;

            GetComponent<BoxCollider>().isTrigger = true; //变成触发器
            GetComponent<Rigidbody>().useGravity = false; //关闭重力

            if (canplay)
            {
                Task1[] objs = (Task1[])FindObjectsOfType(typeof(Task1));
                foreach (Task1 obj in objs)
                {
                    obj.killPigsAmount++;
                }
              
                anm.SetTrigger("die");

                canplay = false;
            }

        }
        if (player.GetComponent<Move>().isEat == true && canBeEat == true && dis <= distance)
        {

           GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);

        }
        // Everything after this return runs at most once per e seconds: s accumulates frame time
        // and resets to 0 when it reaches e.
        s += Time.deltaTime;
        if (s < e)
        {
            return;
        }
        canhit = true;
        s = 0;


        // While the player's layer 0 state is named attack, the player is struck for 0.04 per tick, less with its levels.
        if (isplayatk == true && canhit == true)
        {
            player.GetComponent<Move>().BeHited(0.04f);
        }
        // canAddPlayerExp makes the reward a one-time grant on the first timed check after death.
        if(Hp<=0)
        {
            if (canAddPlayerExp == true)
            {
                it.LevelUp(pigdieExp);
            }
            canAddPlayerExp = false;
        }

    }
    /// <summary>
    /// Ignored once isDie is set; each hit turns the pig toward the player and raises pigatk, which
    /// Update clears once the player is 5 or more units away.
    /// </summary>
    public void Hurted(float hit)
    {
        if (isDie == false)
        {
            Hp -= hit;
            if (Hp <= 0)
            {
                print(transform.tag + "die");
                AndroidTool.single.Ad3Func();
            }
            transform.LookAt(player.transform);
            anm.SetBool("pigatk", true);
        }
    }
}
