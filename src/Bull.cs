/*
 * Runs one bull's life cycle each frame: it measures distance to the Player-tagged object, walks
 * toward it while alive and at least 74 units away, and reads the base animator layer to detect
 * its attack. When Hp reaches zero it becomes an edible corpse, bumps every Task4 kill counter
 * once and plays its death. A one-second tick damages the player during attacks and grants
 * experience once after death. Hurted is called by other scripts to deal damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bull : MonoBehaviour
{
    private Animator anm;
    public float fspeed = 0.6f;
    public float Hp = 250;

    private bool canplay = true;
    public bool isDie;
    private GameObject player;

    /// <summary>
    /// Largest player distance at which the dead bull can be eaten.
    /// </summary>
    public float distance= 5;
    public bool canBeEat;
    private bool isplayatk;

    private bool canhit;
    private float s;
    /// <summary>
    /// s collects elapsed seconds and e is the tick length of one second.
    /// </summary>
    private float e = 1;

    private Items it;

    /// <summary>
    /// Latches the experience reward so LevelUp runs only once.
    /// </summary>
    private bool canAddPlayerExp = true;
    private int bulldieExp=0;
    private Text expaddtext;
    // Start is called before the first frame update
    void Start()
    {
        // Range(0, 6) on ints excludes 6, so the reward is 25 to 30.
        bulldieExp = 25 + UnityEngine.Random.Range(0, 6);
        
        anm = GetComponent<Animator>();

        it = GameObject.Find("GameManager").GetComponent<Items>();
        
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        
        player = GameObject.FindGameObjectWithTag("Player");
        float dis = Vector3.Distance(player.transform.position,
            transform.position);


        var info = anm.GetCurrentAnimatorStateInfo(0);
        isplayatk = info.IsName("attack");


        // Clears the bullatk flag set in Hurted once the player is 5 or more units away.
        if (dis >= 5)
        {
            anm.SetBool("bullatk", false);
        }

        if (!isDie && dis >= 74)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);
            
            anm.SetBool("walk",true);
            

        }
        else
        {
            anm.SetBool("walk",false);
        }
        // Falling below either depth schedules removal one second later.
        if (transform.position.y <-30)
        {
            Destroy(this.gameObject, 1);
        }

        if (transform.position.y <-10)
        {
            Destroy(this.gameObject, 1);
        }
        if (Hp <= 0)
        {
            isDie = true;
            canBeEat = true;

            // The collider becomes a trigger and gravity stops, so the corpse no longer blocks or
            // falls.
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;

            // canplay keeps the kill counters and die trigger from firing again on later frames.
            if (canplay)
            {
                Task4[] tasks = GameObject.FindObjectsOfType<Task4>();

                foreach (var t in tasks)
                {
                    t.killBullsAmount++;
                }
                
                anm.SetTrigger("die");
                canplay = false;
            }
            
            
        }


        
        bool iseat = player.GetComponent<Move>().isEat;
        // Eating repeats each frame until the delayed Destroy takes effect.
        if (iseat && canBeEat && dis <= distance)
        {
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);
        }


        s += Time.deltaTime;
        // One-second tick. Each attack tick strikes 0.04, which the player's levels lower.
        if (s >= e)
        {
            canhit = true;
            s = 0;

            if (isplayatk && canhit)
            {
                player.GetComponent<Move>().BeHited(0.04f);
            }

            // Experience is paid on the first tick after death, so up to one second late.
            if (Hp<=0)
            {
                if (canAddPlayerExp == true)
                {
                    it.LevelUp(bulldieExp);
                }
                canAddPlayerExp = false;
            }
        }


    }

    /// <summary>
    /// Hits after death are ignored; with 250 Hp and hits of 20 the thirteenth hit drops Hp to -10
    /// and calls the ad function.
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
            anm.SetBool("bullatk", true);
        }
    }
}
