/*
 * A time-limited gift offer widget. Start wires four buttons, hides the purchase panel and turns
 * the inspector hours, minutes and seconds into a total in seconds. Update subtracts frame time
 * each frame and writes hh:mm:ss; once the total reaches zero, the whole object is destroyed.
 * Buying sends code "90" through LorbetraPay and destroys the object when the success callback
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_LimitTime : MonoBehaviour
{
    private string TAG="JALRITIA_LimitTime";

    [Header("以下为控件")]
    [Tooltip("倒计时文本")]
    public Text m_ClockText;
    [Tooltip("礼包清单文本")]
    public Text GiftListText;
    [Tooltip("显示购买（礼包）按钮")]
    public Button GiftBtn;
    [Tooltip("购买按钮")]
    public Button BuyGiftBtn;
    [Tooltip("关闭购买界面按钮")]
    public Button XBtn;
    [Tooltip("误点击按钮")]
    public Button WBtn;
    [Tooltip("购买界面")]
    public GameObject ShowGiftUI;
    
    [Space]
    [Header("----------------分割线----------------")]

    [Header("以下为控制参数")]
    [Tooltip("礼包清单文本")]
    [Header("此文本可以不用")]
    [Multiline]
    public string GiftListStr;

    [Header("以下三个参数为时长-时-分-秒")]
    [Tooltip("倒计时时长")]
    public float HourTimer;
    [Tooltip("倒计时分长")]
    public float MinuteTimer;
    [Tooltip("倒计时秒长")]
    public float SecondTimer;

    [Header("控制是否需要误点击")]
    [Tooltip("误点击开关")]
    public bool isOpenWClick;
    private int m_Hour;  //倒计时-时
    private int m_Minute; //倒计时-分
    private int m_Second; //倒计时-秒
    /// <summary>
    /// Total in seconds; a configured 0 destroys the object on the first Update.
    /// </summary>
    private float m_Timer; //倒计时长

    void Start()
    {
        GiftBtn.onClick.AddListener(() =>
        {
            ShowGift();
        });
        BuyGiftBtn.onClick.AddListener(() =>
        {
            BuyGift();
        });
        XBtn.onClick.AddListener(() =>
        {
            HideGift();
        });
        WBtn.onClick.AddListener(() =>
        {

            // WBtn buys when isOpenWClick is set and otherwise only closes the panel.
            if (isOpenWClick)
            {
                BuyGift();
            }
            else
            {
                HideGift();
            }
        });


        //初始化文本信息
       GiftListText.text =   GiftListStr;
        ShowGiftUI.SetActive(false);
        //计算时长
        m_Timer = HourTimer * 3600 + MinuteTimer * 60 + SecondTimer;

    }

    void Update()
    {
        // Checked before ticking, so a non-positive duration never shows on the clock.
        if (m_Timer <= 0)
        {
            DestroyThis();
            return;
        }
        TimeCountDown();
    }

    #region 控件触发
    /// <summary>
    /// 触发显示礼包界面
    /// </summary>
    private void ShowGift()
    {
        ShowGiftUI.SetActive(true);
    }

    /// <summary>
    /// 触发隐藏礼包界面
    /// </summary>
    private void HideGift()
    {
          ShowGiftUI.SetActive(false);
    }

    /// <summary>
    /// 触发购买礼包界面
    /// </summary>
    private void BuyGift()
    {
        // Needs LorbetraPay.Instance to exist. No fail callback is given; when isShenHeBao is "1",
        // success runs at once and destroys this object.
        LorbetraPay.Instance.u3dToJava_msg("90", GetGift, null);
    }

    /// <summary>
    /// 成功购买触发
    /// </summary>
    private void GetGift()
    {
        DestroyThis();
    }

    /// <summary>
    /// 行为结束销毁物体
    /// </summary>
    private void DestroyThis()
    {
        Destroy(gameObject);
    }


    #endregion
    #region 计算相关

    /// <summary>
    /// 计算倒计时
    /// </summary>
    private void TimeCountDown()
    {
        m_Timer -= Time.deltaTime;
        // For example, 3725.4 gives 5 s, 2 m and 1 h, shown as 01:02:05.
        m_Second = (int)(m_Timer % 60) % 60;
        m_Minute = (int)(m_Timer / 60) % 60;
        m_Hour = (int)(m_Timer / 3600);
        m_ClockText.text = string.Format("{0:d2}:{1:d2}:{2:d2}", m_Hour, m_Minute, m_Second);
    }

    #endregion

}
