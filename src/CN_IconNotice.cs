/*
 * Shows a clickable icon with a live hh:mm:ss countdown for one notice type, and destroys itself
 * when the countdown ends or when a click reopens the notice. Init must be called after
 * instantiation: it sets the type, an optional sprite and the CountDownTime it mutates, then
 * starts the countdown coroutine. On a click it asks CN_NoticeManager to show the notice with
 * fromIcon true. If that succeeds it clears the manager's flag for the type, so a later non-icon
 * show can spawn a new icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CN_IconNotice : MonoBehaviour
{
    [Header("以下控件不变")]
    public Button btnShowNotice;
    public Text txtCountDown;

    [HideInInspector]
    public int type;

    [HideInInspector]
    public CountDownTime countDownTime;

    /// <summary>
    /// 实例化得到初始化信息
    /// </summary>
    private void Awake()
    {
        // Wired in Awake, so the button works before Init runs.
        btnShowNotice.onClick.AddListener(ShowNotice);
    }

    public void Start()
    {
      
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_sprite"></param>
    public void Init(int _type,Sprite _sprite,CountDownTime _countDownTime)
    {
        type = _type;
        if(_sprite !=null)
        btnShowNotice.image.sprite = _sprite;
        countDownTime = _countDownTime;
        StartCoroutine(CountDown());
    }
    

    /// <summary>
    /// 显示公告
    /// </summary>
    private void ShowNotice()
    {
        if(CN_NoticeManager.Instance.ShowNotice(type, true))
        {
            CN_NoticeManager.Instance.isShowIconNotice[type] = false;
            CloseIconNotice();
        }
    }

    /// <summary>
    /// 结束销毁物体
    /// </summary>
    private void CloseIconNotice()
    {
        Destroy(gameObject);
    }

    #region 计时相关
    /// <summary>
    /// 设置时间显示文本
    /// </summary>
    /// <param name="_time"></param>
    public void SetTime(float _time)
    {
        countDownTime.Timer = _time;
        // The Timer setter truncates to whole units; 3725 seconds becomes 1 h, 2 m, 5 s and shows
        // as 01:02:05.
        txtCountDown.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)countDownTime.HourTimer, (int)countDownTime.MinuteTimer, (int)countDownTime.SecondTimer);
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDown ()
    {
        do
        {
            countDownTime.Timer -= Time.deltaTime;
            SetTime(countDownTime.Timer);
            yield return new WaitForSeconds(1f);
        }
        while (countDownTime.Timer > 0);
        // Reached once Timer is zero or less; this path leaves the manager's isShowIconNotice
        // entry unchanged.
        CloseIconNotice();
    }



    #endregion
}
