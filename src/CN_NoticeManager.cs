using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class NoticeDate
{
    public CountDownTime countDownTime;
    public string name;
}

[System.Serializable]
public class CountDownTime
{
     
    [Tooltip("倒计时-时")]
    public float HourTimer;
    [Tooltip("倒计时-分")]
    public float MinuteTimer;
    [Tooltip("倒计时-秒")]
    public float SecondTimer;
    /// <summary>
    /// 获取倒计时
    /// </summary>

    [HideInInspector]
    public float Timer
    {
        set
        {
            SecondTimer = (int)(value % 60) % 60;
            MinuteTimer = (int)(value / 60) % 60;
            HourTimer = (int)(value / 3600);
        }
        get
        {
           return HourTimer * 3600 + MinuteTimer * 60 + SecondTimer;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="time"></param>
    public CountDownTime(float time)
    {
        Timer = time;
    }
}
