/*
 * Controls a wolf that tracks the player, takes damage, dies, can be eaten and hits back. Each
 * frame it measures its distance to the player to drive its animator, walks toward the player only
 * when far away, and removes itself after falling. Hurted lowers Hp and starts the attack
 * animation; Update then handles death, counting the kill for each Task2, the eating interaction,
 * and a one-second tick that applies attack damage and awards death XP once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wolf : MonoBehaviour
{
    //属性
    public float fspeed = 0.6f;
    private Animator anm;
    public float Hp = 100;
    public bool isDie;
    public bool canBeEat = false;
    private bool canplay = true; 
    GameObject player;
    bool isplayatk;

    public float distance = 5;

    bool canhit;
    float e = 1;
    float s;

    Items it;

    int wolfdieExp;
    private bool canAddPlayerExp=true;

    Text expaddtext;

    Image eatBt;

    // Start is called before the first frame update
    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
        // Random.Range with integers excludes the upper bound, so the XP reward is between 30 and
        // 39.
        wolfdieExp = 30 + Random.Range(0, 10);
    }
    // Update is called once per frame
    void Update()
    {
        // Looks the player up again each frame; Hurted relies on this field to turn toward the
        // player.
        player = GameObject.FindGameObjectWithTag("Player");

        float distancepw = Vector3.Distance(player.transform.position, transform.position);

        AnimatorStateInfo info = anm.GetCurrentAnimatorStateInfo(0);
        isplayatk = info.IsName("attack");

        //距离太远，停止攻击
        if (distancepw >= 5)
        {
            anm.SetBool("wolfatk", false);
        }

        // The wolf only walks when at least 30 units away, so between 5 and 30 units it stands
        // still without attacking.
        if (!isDie && distancepw >= 30)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);

            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk", false);
        }

        //掉落销毁
        if (transform.position.y < -30)
        {
            Destroy(gameObject, 1);
        }

        if (transform.position.y < -10)
        {
            Destroy(gameObject, 1);
        }

        if (transform.position.y < -10)
        {
            Destroy(gameObject, 1);
        }

        //动作
        if (Hp <= 0)
        {
            isDie = true;
            canBeEat = true;
            // Making the collider a trigger and turning off gravity leaves the corpse in place
            // without blocking the player.
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;

            // canplay makes the kill count and the die trigger fire once, although the death state
            // is set again every frame.
            if (canplay)
            {
                //杀死狼数量
                Task2[] tasks = FindObjectsOfType<Task2>();

                foreach (Task2 t in tasks)
                {
                    t.killWolvesAmount++;
                }
                anm.SetTrigger("die");

 
                canplay = false;
            }
        }

        //进食
        if (player.GetComponent<Move>().isEat && canBeEat && distancepw <= distance)
        {
            // This runs every frame until the delayed destroy, and each pass adds 1 to the fill
            // amount.
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);
        }

        s += Time.deltaTime;
        // Damage and the death XP are checked once per second, when s reaches e, rather than every
        // frame.
        if (s >= e)
        {
            canhit = true;
            s = 0;

            if (isplayatk && canhit)
            {
                player.GetComponent<Move>().BeHited(0.045f);
            }
            if (Hp <= 0)
            {
                // canAddPlayerExp makes sure the XP is awarded only once after death.
                if (canAddPlayerExp)
                {
                    it.LevelUp(wolfdieExp);
                }
                canAddPlayerExp = false;
            }
        }
    }

    /// <summary>
    /// Subtracts hit from Hp only while the wolf is alive, so a dead wolf ignores further hits. The
    /// Hp &lt;= 0 branch can run on every hit that leaves Hp at or below zero before Update marks
    /// the wolf dead.
    /// </summary>
    public void Hurted(float hit)
    {
        if (!isDie)
        {
            Hp -= hit;

            if (Hp <=0)
            {
                print(transform.tag + "die");
                AndroidTool.single.Ad3Func();
            }
            transform.LookAt(player.transform);
            anm.SetBool("wolfatk", true);

        }
    }

}
