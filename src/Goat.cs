/*
 * Drives a goat-type animal that walks toward a distant player, dies, can be eaten and grants
 * experience. Update re-finds the player every frame and bases each behaviour on the distance.
 * Hurted lowers Hp from outside and sets goatatk; Update later turns Hp ≤ 0 into death and counts
 * the kill once on every Task7 in the scene. A one-second timer paces attack damage and the
 * experience award.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goat : MonoBehaviour
{
    private Animator anm;
    public float fspeed = 0.6f;
    public float Hp = 150;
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
    int goatdieExp;
    private bool canAddPlayerExp = true;
    Text expaddtext;
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so the reward is 15 to 19.
        goatdieExp = 15 + Random.Range(0, 5);
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");


        //距離 = 向量Vector3.Distance（玩家的位置，本身的位置）
        float dis = Vector3.Distance(player.transform.position, transform.position);




        AnimatorStateInfo stateInfo = anm.GetCurrentAnimatorStateInfo(0);

        isplayatk = stateInfo.IsName("attack");

        // Beyond 5 units, the goatatk flag set by Hurted is cleared, ending the counterattack
        // animation.
        if (dis >= 5)
        {
            anm.SetBool("goatatk", false);
        }

        // The goat walks toward the player only from 34 units or more away; nearer than that it
        // stands idle.
        if (!isDie && dis >= 34)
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

        if (Hp <= 0)
        {

            isDie = true;
            canBeEat = true;
            // A trigger collider with gravity off keeps the corpse from colliding or falling while
            // it waits to be eaten.
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;

            // canplay gates this block, so each Task7 counts this goat once even though the Hp
            // check repeats every frame.
            if (canplay)
            {
                Task7[] t7 = FindObjectsOfType<Task7>();
                foreach (var item in t7)
                {
                    item.killgoatsAmount += 1;
                }
                anm.SetTrigger("die");
                canplay = false;
            }
        }
        // While the player's isEat is set within distance, the hug bar gains 1 per frame and the
        // goat is destroyed 0.8 s later.
        if (player.GetComponent<Move>().isEat && canBeEat && dis <= distance)
        {
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);
        }

        s += Time.deltaTime;
        // Once per second, the goat strikes 0.04 while in its attack state, less with the player's
        // levels, and after death grants experience a single time.
        if (s >= e)
        {

            canhit = true;
            s = 0;
            if (isplayatk && canhit)
            {
                player.GetComponent<Move>().BeHited(0.04f);
            }
            if (Hp <= 0)
            {
                if (canAddPlayerExp == true)
                {
                    it.LevelUp(goatdieExp);
                 
                }
                canAddPlayerExp = false;
            }

        }
    }

    /// <summary>
    /// Relies on player having been set by Update. Damage after death is ignored, but isDie only
    /// becomes true on the Update after Hp drops to zero or below.
    /// </summary>
    public void Hurted(float hit)
    {

        if (!isDie)
        {
            Hp -= hit;
            if (Hp <= 0)
            {
                print(transform.tag + "die");
                AndroidTool.single.Ad3Func();
            }

            transform.LookAt(player.transform);
            anm.SetBool("goatatk", true);
        }

    }
}
