/*
 * Runs one animal's life cycle each frame: it measures distance to the Player-tagged object, walks
 * toward it while alive and far away, and reads the base animator layer to know when its attack is
 * playing. When Hp reaches zero it turns into an edible corpse, bumps every Task3 kill counter
 * once and plays its death. A one-second tick damages the player during attacks and grants
 * experience once after death. Hurted is the entry point other scripts use to deal damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalHP : MonoBehaviour
{
    private Animator anm;
    /// <summary>
    /// Forward speed in units per second, scaled by Time.deltaTime when walking.
    /// </summary>
    public float fspeed=0.6f;
    public float Hp = 100;

    public bool isDie;

    private GameObject player;

    public float eatValue=1;
    /// <summary>
    /// Largest player distance at which the dead animal can be eaten.
    /// </summary>
    public float distance=3;
    public bool canBeEat;
    private bool isplayatk;

    private bool canhit;
    /// <summary>
    /// Latches the death effects so task counters and the die trigger fire only once.
    /// </summary>
    private bool canplay = true;
    /// <summary>
    /// s collects elapsed seconds and e is the tick length, so the tick fires about once per
    /// second.
    /// </summary>
    private float s;
    private float e = 1;

    private bool canAddPlayerExp = true;
    void Start()
    {
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
        // Range(0, 20) on ints excludes 20, so the reward is 50 to 69.
        beardieExp = 50 + UnityEngine.Random.Range(0, 20);

    }
    private Items it;
    private int beardieExp;
    private Text expaddtext;
    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        float dis=Vector3.Distance(player.transform.position,transform.position);

        var info = anm.GetCurrentAnimatorStateInfo(0);
        isplayatk = info.IsName("attack");


        // Clears the bearatk flag that Hurted sets, once the player is 5 or more units away.
        if (dis >= 5)
        {
            anm.SetBool("bearatk",false);
        }


        // The animal walks only while alive and at least 50 units from the player; closer than
        // that it stands.
        if (!isDie && dis >= 50)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);

            anm.SetBool("walk",true);
        }
        else
        {
            anm.SetBool("walk", false);
        }

        if (transform.position.y <-30)
        {
            Destroy(this.gameObject,0.8f);
        }
        
        // This block runs every frame after death, but only the canplay part has one-time effects.
        if(Hp<=0)
        {
            canBeEat = true;
            isDie = true;

            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;
            if (canplay )
            {
                Task3[] tasks = GameObject.FindObjectsOfType<Task3>();

                foreach (var t in tasks)
                {
                    t.killBearsAmount++;
                }
                anm.SetTrigger("die");
                canplay = false;
            }
        }
        bool iseat = player.GetComponent<Move>().isEat;
        // Eating needs the player's isEat flag, a dead animal and the player within distance; it
        // repeats each frame until the delayed Destroy removes the object.
        if (iseat && canBeEat && dis <= distance)
        {
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject,1);
        }

        s += Time.deltaTime;
        // One-second tick. Each tick of attack strikes 0.05, which the player's levels lower.
        if (s >= e)
        {
            canhit = true;
            s = 0;

            if (isplayatk && canhit)
            {
                player.GetComponent<Move>().BeHited(0.05f);
            }

            // Experience is paid on the first tick after death, so up to one second late.
            if (Hp<=0)
            {
                if (canAddPlayerExp == true)
                {
                    it.LevelUp(beardieExp);
                }
                canAddPlayerExp = false;
            }
        }
    }

    /// <summary>
    /// Hits after death are ignored; Hp may go below zero, e.g. 10 minus a hit of 20 gives -10.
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
            anm.SetBool("bearatk", true);
        }
    }
}
