/*
 * Drives a deer-type animal that flees, walks, dies, can be eaten and grants experience. Update
 * re-finds the player every frame and derives each behaviour from the distance. Hurted is called
 * from elsewhere; it lowers Hp and sets dearatk, and the next Update turns Hp ≤ 0 into the death
 * state. A one-second timer paces both the attack damage and the single experience award through
 * Items.LevelUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dear : MonoBehaviour
{
    private Animator anm;
    public float fspeed = 0.6f;
    public float Hp = 120;
    public bool isDie;
    private bool canplay = true;

    public bool canBeEat;
    GameObject player;
    public float distance = 5;
    bool isplayatk;
    bool canhit;
    float e = 1;
    float s;

    Items it; 

    /// <summary>
    /// Rolled once in Start as 25 + Random.Range(0, 5). The int upper bound is exclusive, so the
    /// reward is 25 to 29.
    /// </summary>
    private int deardieExp;
    private bool canAddPlayerExp = true;

    Text expaddtext;
    /// <summary>
    /// Cleared for good once the player gets within 2.5 units, so after that close approach the
    /// deer never flees again.
    /// </summary>
    bool canRun = true;
    void Start()
    {
        deardieExp = 25 + Random.Range(0, 5);
        anm = GetComponent<Animator>();

        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        float dis = Vector3.Distance(player.transform.position, transform.position);

        if (dis < 2.5f)
        {
            canRun = false;
            anm.SetBool("run", false);

        }

        // Fleeing needs the player within 6 units, no prior collision with the player (canAtk) and
        // Move.isCreep false.
        if (dis <= 6 && !canAtk && !player.GetComponent<Move>().isCreep)
        {
            if (canRun)
            {
                anm.SetBool("run", true);
                // The animal turns its back to the player and runs along its own forward axis.
                transform.LookAt(2 * transform.position - player.transform.position);
                transform.Translate(Vector3.forward * 15 * Time.deltaTime);
            }
        }
        else
        {
            anm.SetBool("run", false);
        }

        AnimatorStateInfo stateInfo = anm.GetCurrentAnimatorStateInfo(0);

        isplayatk = stateInfo.IsName("attack");

        if (dis >= 5)
        {
            anm.SetBool("dearatk", false);
        }

        // The deer walks toward the player only from 66 units or more away. Nearer than that, and
        // outside the flee branch, it stands still.
        if (!isDie && dis >= 66)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);
            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk", false);
        }

        if (transform.position.y < -30)
        {
            Destroy(gameObject, 1);
        }
        if (transform.position.y < -10)
        {
            Destroy(gameObject, 1);
        }

        // This block repeats every frame while Hp ≤ 0. The trigger collider and disabled gravity
        // stop physical contact and falling, and canplay lets the die trigger fire only once.
        if (Hp <= 0)
        {

            isDie = true;
            canBeEat = true;
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;


            if (canplay)
            {
                anm.SetTrigger("die");
                canplay = false;
            }
        }
        // Each frame the player's isEat is set within distance of a dead deer, the hug bar's fill
        // grows by 1 and the deer is removed 0.8 s later.
        if (player.GetComponent<Move>().isEat && canBeEat && dis <= distance)
        {
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);
        }

        s += Time.deltaTime;
        if (s >= e)
        {

            canhit = true;
            s = 0;
            if (isplayatk && canhit)
            {
                // While the attack state plays, each one-second tick strikes 0.04 of the player's
                // health bar.
                player.GetComponent<Move>().BeHited(0.04f);
            }
            // canAddPlayerExp limits LevelUp to the first one-second tick after death.
            if (Hp <= 0)
            {
                if (canAddPlayerExp == true)
                {
                    it.LevelUp(deardieExp);

                }
                canAddPlayerExp = false;
            }

        }

        
    }

    /// <summary>
    /// Uses the player reference found in Update, so Update must have run at least once. Reaching
    /// Hp ≤ 0 here only logs and calls Ad3Func; isDie is set by the next Update.
    /// </summary>
    public void Hurted(float hit)
    {
        if (!isDie)
        {
            Hp -= hit;
            if(Hp <= 0)
            {
                print(transform.tag+ "die");
                AndroidTool.single.Ad3Func();
            }
            transform.LookAt(player.transform);
            anm.SetBool("dearatk", true);
        }

    }

    /// <summary>
    /// Set by the first collision with a Player-tagged object and never cleared. From then on, the
    /// flee branch is disabled.
    /// </summary>
    bool canAtk;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            canAtk = true;
        }
        
    }
}
