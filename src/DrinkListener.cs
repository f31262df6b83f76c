/*
 * Turns press-and-hold on this UI element into drinking. While the pointer is down, the player's
 * Animator plays eat; once held for e seconds, drinkBar fills at speed per second. A full drinkBar
 * adds 1 to thrProgress every frame until release, and releasing resets the bar, the timer and the
 * animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//目前来说 用来判断玩家是否点击了频幕
// 长按事件 注册事件 需要实现一个接口
// 长按
public class DrinkListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float speed = 0.2f;//为1秒增加0.2的进度条
    /// <summary>
    /// Hold delay in seconds before the bar starts filling. With speed 0.2 and e 2, a full bar
    /// takes 2 + 1/0.2 = 7 seconds of holding.
    /// </summary>
    public float e = 2f;
    public Image drinkBar;
    public Image thrProgress;

    Animator anm;

    /// <summary>
    /// True from pointer down to pointer up.
    /// </summary>
    public bool isDrink;

    float s;
    bool isLongStart;
    bool isplayerPressDown;//检测玩家是否按下
    // Start is called before the first frame update
    void Start()
    {
        anm = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        drinkBar.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        LongPress();
        if (drinkBar.fillAmount >= 1)
        {
            // Image.fillAmount is clamped to 0..1, so this pins thrProgress at full.
            thrProgress.fillAmount += 1; 
        }
    }
   
    public void OnPointerDown(PointerEventData eventData)
    {
        isplayerPressDown = true;
        isDrink = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing at any point discards partial progress; the hold must start over.
        drinkBar.fillAmount = 0;
        isLongStart = false;
        isplayerPressDown = false;
        s = 0;
        anm.SetBool("eat", false);
        isDrink = false;
    }
    /// <summary>
    /// 实现长按的方法
    /// </summary>
    private void LongPress()
    {
        //如果玩家按下 那么计时
        if (isplayerPressDown)
        {
            anm.SetBool("eat", true);
            s += Time.deltaTime;
            if (s >= e)
            {
                isLongStart = true;

                drinkBar.fillAmount += speed * Time.deltaTime;
           }
        }
    }
}
