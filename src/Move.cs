/*
 * Drives the player character each frame: it reads ETCInput axes and buttons to set Animator
 * flags, moves the character forward while running, plays footstep audio, and triggers the attack,
 * eat, jump and creep states. Health, hunger, thirst and stamina exist only as fillAmount values
 * of UI Images found by tag, which Update drains or refills and which other scripts such as Pig
 * also change directly. When health, thirst or hunger reaches zero, a one-shot death display
 * appears, and UseFHB spends a PlayerPrefs count to refill every bar and re-arm it. Pause, Resume,
 * BackToMenu, SoundControll and three ad buttons handle menu actions, and drain rates shrink as
 * PlayerPrefs levels rise.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 角色移动类
/// </summary>

public class Move : MonoBehaviour

{
    /// <summary>
    /// Start picks index 0, 1 or 2 at random, so this array needs at least three entries.
    /// </summary>
    public GameObject[] StartPos;
    /// <summary>
    /// Cooldown in seconds between attacks; FixedUpdate counts atkS up to this value and then sets
    /// canAtk again.
    /// </summary>
    public float atkInterval = 1f;
    private bool canAtk = true;
    private float atkS;


    /// <summary>
    /// Health regained per second by HPAdd, scaled by Time.deltaTime.
    /// </summary>
    public float hpAddAmount = 0.1f;
    /// <summary>
    /// Length of the downward ray in IsGrounded; the player counts as grounded when a collider lies
    /// within this distance below its pivot.
    /// </summary>
    public float margin = 0.5f;
    bool canPlay = true;//是否可以发出声音



    /// <summary>
    /// Amount EatFood adds to the hunger bar; fillAmount is clamped to 0..1, so a nearly full bar
    /// simply tops out at 1.
    /// </summary>
    public float foodAmount = 0.2f;//吃食物恢复饥饿值的数量

    //体力恢复
    public float EpAddAmount = 0.1f;//缓慢恢复
    public float thirstyAddAmount = 1f;

    float hp = 1;//血量

    AudioSource ad;
         public AudioSource ad1;
        public AudioSource adEvir;
        public AudioSource adAnimals;
        public AudioSource adWater1;
        public AudioSource adWater2;
    public AudioClip walk;
    /// <summary>
    /// True on each frame the eat button is held after the progress bar has filled; Pig reads it to
    /// let the player consume a nearby dead pig.
    /// </summary>
    public bool isEat;
    private Animator anm;
    GameObject drinkPic;

    bool isSoundOn = true;
        
    //死亡参数
    public bool isDie; //死亡判断
    public bool isCreep;//开始冲刺
                        //饥饿
    private float curHug; //当前饥饿值
    /// <summary>
    /// Start and every Update overwrite this from PlayerPrefs levels, so an Inspector value has no
    /// lasting effect.
    /// </summary>
    public float HugReduceAmount; //饥饿减少量
                                  //体力
    private float curEp;//当前体力
    public float EpReduceAmount; //体力减少量
                                 //口渴
    private float curThirsty;//当前口渴值
    public float thirstyReduceAmount; //口渴减少量

    float curHp;//当前血量
                //血量
    Image hpBar; //血量图片
    Image hugBar; //饥饿图片
    Image thrBar; //口渴图片

    public Image eatProgressBar; //吃食物进度条
    public Sprite soundOn;
    public Sprite soundOff;
    public Image soundBTImage;

                
    public bool isRun;
    public Image PauseBG;
    /// <summary>
    /// Raised when health, thirst or hunger reaches zero; together with canOutPut it makes the
    /// death display appear only once until UseFHB clears it.
    /// </summary>
    public bool isFirstDie = false;
    public bool canOutPut = true;
    public GameObject diePic;
    public GameObject lackHFB;
    Image MissionState;
    Button hpAdd;
    Button hugAdd;
    Button thrAdd;

    // Use this for initialization
    void Start()
    {
                
        AndroidTool.single.Ad3Func ();
            
        AudioListener.volume = 1;

        // PauseBG is hidden by scaling it to zero rather than by deactivating it; Pause and Resume
        // toggle the scale.
        PauseBG.transform.localScale = Vector3.zero;
        // Random.Range with int arguments excludes the upper bound, so i is 0, 1 or 2.
        int i = UnityEngine.Random.Range(0, 3);
        transform.position = StartPos[i].transform.position;
        eatProgressBar.fillAmount = 0;
        // Per-second hunger drain falls as levels rise: with PlayerLevel 0 and PlayerHugLv 0 it is
        // 0.5 / 50 = 0.01, so a full bar empties in 100 seconds; at a combined level of 50 it
        // halves to 0.005.
        HugReduceAmount = 0.5f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHugLv")));
        // Stamina drain while running is 20 times the base rate: 10 / 50 = 0.2 per second at level
        // 0, which empties a full bar in about 5 seconds of running.
        EpReduceAmount = 10f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerEpLv")));
        thirstyReduceAmount = 0.5f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerThirstyLv")));
        ad = GetComponent<AudioSource>();
        anm = GetComponent<Animator>();
        // These tag lookups throw if no active object carries the tag, so drinkbar, hp, hug and
        // thr objects must be active at scene start; drinkPic is found first and then hidden,
        // because FindGameObjectWithTag cannot find inactive objects.
        drinkPic = GameObject.FindGameObjectWithTag("drinkbar");
        drinkPic.SetActive(false);

        //赋值
        hpBar = GameObject.FindGameObjectWithTag("hp").GetComponent<Image>();
        hugBar = GameObject.FindGameObjectWithTag("hug").GetComponent<Image>();
        thrBar = GameObject.FindGameObjectWithTag("thr").GetComponent<Image>();


        // MissionState is optional; when present, Update shows it instead of diePic as the death
        // display.
        if (GameObject.Find("MissionState") != null)
        {
            MissionState = GameObject.Find("MissionState").GetComponent<Image>();
            MissionState.transform.localScale = Vector3.zero;
        }
        ShowGiftAndAD();
        diePic.SetActive(false);


        hpAdd = GameObject.FindGameObjectWithTag("HpAdd").GetComponent<Button>();
        thrAdd = GameObject.FindGameObjectWithTag("ThrAdd").GetComponent<Button>();
        hugAdd = GameObject.FindGameObjectWithTag("HugAdd").GetComponent<Button>();
        // Each ad button hands CallAdEvent a category and the matching success method, which sets
        // that bar to full.
        hpAdd.onClick.AddListener(() =>
        {
            //这里直接播放广告来尝试观看奖励 要想多个广告要在播放前注册回调事件，并且从buttonType里面加类型
            AndroidTool.single.CallAdEvent(AndroidToolEnum.HP, HpAddSuccess);
        });
        thrAdd.onClick.AddListener(() =>
        {
            //这里直接播放广告来尝试观看奖励 要想多个广告要在播放前注册回调事件，并且从buttonType里面加类型
            AndroidTool.single.CallAdEvent(AndroidToolEnum.Thirstiness, ThrAddSuccess);
        });
        hugAdd.onClick.AddListener(() =>
        {
            //这里直接播放广告来尝试观看奖励 要想多个广告要在播放前注册回调事件，并且从buttonType里面加类型
            AndroidTool.single.CallAdEvent(AndroidToolEnum.Hungry, HugAddSuccess);
        });

    }


    void ShowGiftAndAD()
    {
                
    }
    /// <summary>
    /// timeScale 0 makes Time.deltaTime zero, so every per-second drain and refill in Update stops
    /// while Update itself keeps running; FixedUpdate, and with it the attack cooldown, stops as
    /// well.
    /// </summary>
    public void Pause()
    {
            
        AndroidTool.single.Ad3Func();
            
        PauseBG.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        ShowGiftAndAD();
    }

    /// <summary>
    /// Callback given to CallAdEvent for the health button; it sets the cached health bar to full.
    /// </summary>
    private void HpAddSuccess()
    {
        UnityEngine.Debug.Log("广告加血成功");
        hpBar.fillAmount = 1;
            
    }
    private void ThrAddSuccess()
    {
        UnityEngine.Debug.Log("广告加口渴成功");
        thrBar.fillAmount = 1;
            
    }
    private void HugAddSuccess()
    {
        UnityEngine.Debug.Log("广告加饥饿成功");
        hugBar.fillAmount = 1;
            
    }

    /// <summary>
    /// Same as Pause, but without the AndroidTool call.
    /// </summary>
    public void AdPause()
    {
            
        PauseBG.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        ShowGiftAndAD();
    }
    public void Resume()
    {

        PauseBG.transform.localScale = Vector3.zero;
        Time.timeScale = 1;
    }

    /// <summary>
    /// timeScale is global and survives scene loads, so it is reset to 1 first; otherwise the menu
    /// would start frozen.
    /// </summary>
    public void BackToMenu()
    {

        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");

    }

    bool IsGrounded() //判断人物运动时是否在地面上
    {
        return Physics.Raycast(transform.position, -Vector3.up, margin);
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown advances at a
    /// steady rate whatever the frame rate. For example, with atkInterval 1 and a 0.02 step, canAtk
    /// returns after 50 steps.
    /// </summary>
    void FixedUpdate()
    {
        atkS += Time.deltaTime;
        if (atkS >= atkInterval)
        {
            canAtk = true;
            atkS = 0;
        }
    }
    
        
    /// <summary>
    /// Spends one FuHuoBi from PlayerPrefs to refill all four bars and hide diePic; with a count of
    /// zero or less, nothing changes. Clearing isFirstDie and setting canOutPut lets the death
    /// display trigger again on a later death.
    /// </summary>
    public void UseFHB()
    {
        int i = PlayerPrefs.GetInt("FuHuoBi");
        if (i > 0)
        {
            i--;
            GameObject.FindGameObjectWithTag("thr").GetComponent<Image>().fillAmount = 1;
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount = 1;
            GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount = 1;
            GameObject.FindGameObjectWithTag("hp").GetComponent<Image>().fillAmount = 1;

            PlayerPrefs.SetInt("FuHuoBi", i);
            diePic.SetActive(false);
            isFirstDie = false;
            canOutPut = true;

        }
    }

    // Update is called once per frame

    void Update()
    {

        // Recomputed every frame, so level changes written to PlayerPrefs during play take effect
        // at once; the formulas match Start.
        HugReduceAmount = 0.5f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHugLv")));
        EpReduceAmount = 10f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerEpLv")));
        thirstyReduceAmount = 0.5f / (50 + (PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerThirstyLv")));
        HugHit();
        ThirstyReduce();


            
        // Stamina is not part of this check; only health, thirst or hunger at zero counts as
        // death.
        if (hpBar.fillAmount <= 0 || GameObject.FindGameObjectWithTag("thr").GetComponent<Image>().fillAmount <= 0 || GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount <= 0)
        {
            isFirstDie = true;
        }
        // canOutPut is cleared below, so this block runs once per death even though isFirstDie
        // stays true on every later frame.
        if (isFirstDie == true && canOutPut == true)
        {
            if (MissionState != null)
            {
                MissionState.transform.localScale = Vector3.one;

                //取消掉复活币
                AndroidTool.single.Ad3Func();
                    
            }
            else
            {
                AndroidTool.single.Ad3Func();
                diePic.SetActive(true);
            }
            canOutPut = false;


        }
        // The Idle flag is true only when the player is grounded with nonzero forward or back
        // input, and false otherwise, including while airborne.
        if (IsGrounded() && ETCInput.GetAxis("Vertical") != 0)
        {
            anm.SetBool("Idle", true);
        }
        else
        {
            anm.SetBool("Idle", false);
        }

        //播放行走声音
        if (ETCInput.GetAxis("Vertical") != 0 || ETCInput.GetAxis("Horizontal") != 0)
        {
            if (!ETCInput.GetButton("runButton"))
            {
                // A footstep starts only when the source is silent, so one clip plays at a time;
                // holding run skips footsteps entirely.
                if (!ad.isPlaying)
                {

                    ad.PlayOneShot(walk);
                    ad.pitch = 0.6f;


                }
            }
        }
        // isRun and the 1.6 pitch need at least 0.01 stamina; forward movement further down is
        // handled separately.
        if (ETCInput.GetButton("runButton") && GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount >= 0.01)
        {
            ad.pitch = 1.6f;
            isRun = true;
        }
        else
        {
            ad.pitch = 0.6f;
            isRun = false;
        }
        // With no input on either axis, the walk flag is cleared and ad stops, cutting off a
        // footstep clip mid-play.
        if (ETCInput.GetAxis("Vertical") == 0 && ETCInput.GetAxis("Horizontal") == 0)
        {
            anm.SetBool("walk", false);

            ad.Stop();
        }
        else
        {
            anm.SetBool("walk", true);


        }



        // jump is raised only on the frame the button goes down and is cleared on every other
        // frame.
        if (ETCInput.GetButtonDown("jumpButton"))
        {
            Jump();
        }
        else
        {
            anm.SetBool("jump", false);
        }

        if (ETCInput.GetButton("creepButton"))
        {
            Creep();
            isCreep = true;
        }
        else
        {
            isCreep = false;
            anm.SetBool("creep", false);
        }

        // An attack needs the button-down frame, at least 0.1 stamina and an elapsed cooldown; it
        // costs 0.1 stamina and restarts the FixedUpdate counter from zero.
        if (ETCInput.GetButtonDown("atkButton") && GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount >= 0.1 && canAtk)
        {
            Atk();
            GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount -= 0.1f;
            canAtk = false;
            atkS = 0;
            if (!ad1.isPlaying)
            {
                    
            }

           
        }
        else
        {
            anm.SetBool("atk", false);
        }

        //吃食物
        if (ETCInput.GetButton("eatButton"))
        {

            Eat();
            // Fills at 1.1 per second, so holding the button for about 0.91 seconds (1 / 1.1)
            // completes it; fillAmount stops at 1.
            eatProgressBar.fillAmount += 1.1f * Time.deltaTime;//设个进度条 
            if (eatProgressBar.fillAmount >= 1)
            {
                // While the button stays held after the bar is full, this adds 1 every frame,
                // which the clamp turns into full health, and isEat stays true for Pig to read.
                GameObject.FindGameObjectWithTag("hp").GetComponent<Image>().fillAmount += 1f;//恢复hp
                isEat = true;
            }
        }
        else
        {

            anm.SetBool("eat", false);
            isEat = false;

        }

        // Releasing the button discards partial progress, so eating must be held through in one
        // go.
        if (ETCInput.GetButtonUp("eatButton"))
        {
            eatProgressBar.fillAmount = 0;
        }

        // Running forward moves 7 units per second along local forward and drains stamina through
        // RunReduce; running backward or not running regenerates stamina at EpAddAmount per
        // second, so 0.1 takes 10 seconds from empty to full.
        if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") > 0)
        {
            anm.SetBool("run", true);
            transform.Translate(Vector3.forward * 7 * Time.deltaTime);
            RunReduce();

        }
        else if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") < 0)
        {
            anm.SetBool("run", false);

            GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount += EpAddAmount * Time.deltaTime;

        }

        else
        {
            anm.SetBool("run", false);
            GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount += EpAddAmount * Time.deltaTime;

        }
        // With stamina at zero, the forward run is partly cancelled: 7 units forward minus 5 back
        // leaves a net 2 units per second, and the run animation set above is cleared again.
        if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") > 0 && GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount <= 0)
        {
            transform.Translate(Vector3.back * 5 * Time.deltaTime);
            anm.SetBool("run", false);
        }


    }

    public void Jump()
    {
        anm.SetBool("jump", true);
    }

    public void Atk()
    {
        anm.SetBool("atk", true);


    }
    public void Eat()
    {
        anm.SetBool("eat", true);

    }
    public void Creep()
    {
        anm.SetBool("creep", true);

    }

    /// <summary>
    /// Drains the hunger bar at HugReduceAmount per second and caches the result in curHug.
    /// </summary>
    public void HugHit()
    {

        GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount -= HugReduceAmount * Time.deltaTime;
        curHug = GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount;
    }

    public void EatFood()
    {
        GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += foodAmount;
        curHug = GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount;
    }
    /// <summary>
    /// Called on each running frame; at level 0 it removes 0.2 stamina per second.
    /// </summary>
    public void RunReduce()
    {
        GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount -= EpReduceAmount * Time.deltaTime;
        curEp = GameObject.FindGameObjectWithTag("ep").GetComponent<Image>().fillAmount;


    }

    public void ThirstyReduce()
    {
        GameObject.FindGameObjectWithTag("thr").GetComponent<Image>().fillAmount -= thirstyReduceAmount * Time.deltaTime;

    }

    /// <summary>
    /// The rate is scaled by Time.deltaTime, so this must be called every frame to restore
    /// hpAddAmount per second.
    /// </summary>
    public void HPAdd()
    {
        GameObject.FindGameObjectWithTag("hp").GetComponent<Image>().fillAmount += hpAddAmount * Time.deltaTime;

    }

    /// <summary>
    /// The drink prompt stays visible while the player is inside a trigger named wc1 or wc2;
    /// OnTriggerExit hides it on leaving.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.name == "wc2" || other.transform.name == "wc1")
        {
            drinkPic.SetActive(true);
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "wc2" || other.transform.name == "wc1")
        {
            drinkPic.SetActive(false);
        }
    }

    /// <summary>
    /// Damage shrinks with PlayerLevel plus PlayerHpLv: a 0.04 hit removes 0.04 at a combined level
    /// of 0 and 0.04 * 50 / 100 = 0.02 at a combined level of 50.
    /// </summary>
    public void BeHited(float hitAmount)
    {

        hpBar.fillAmount -= hitAmount * (50f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHpLv")));

    }


    public void Howl()
    {
        anm.SetTrigger("howl");

    }

    /// <summary>
    /// Toggles the global AudioListener volume between 0 and 1, which mutes every source, and swaps
    /// the button sprite to match isSoundOn.
    /// </summary>
    public void SoundControll()
    {
        if (isSoundOn)
        {
            soundBTImage.sprite = soundOff;
            isSoundOn = false;
            AudioListener.volume = 0;
        }
        else
        {
            soundBTImage.sprite = soundOn;
            isSoundOn = true;
            AudioListener.volume = 1;
        }
    }


}
