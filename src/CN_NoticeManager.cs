/*
 * Holds notice definitions, each a Resources prefab path plus a countdown, and shows them.
 * ShowNotice instantiates the panel under this object. On a non-icon show it also spawns a
 * CN_IconNotice with its own copy of the countdown, if none is marked for that type.
 * isShowIconNotice is shared with CN_IconNotice, which clears an entry when its icon reopens the
 * notice. CountDownTime keeps hours, minutes and seconds and converts through Timer.
 */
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
            // Drops fractions: 90.7 gives 0 h, 1 m, 30 s, and the getter then returns 90.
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

/// <summary>
/// 公告管理
/// </summary>
public class CN_NoticeManager : CN_Instance<CN_NoticeManager>
{
    [Header("公告数据，名称为公告面板在Resources中的路径")]
    public NoticeDate[] noticeDates;
    [Header("公告图标预制体")]
    public GameObject iconNotice;

    [HideInInspector]
    public bool isCanShow;
    [HideInInspector]
    public bool[] isShowIconNotice;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Must run before ShowNotice, which indexes isShowIconNotice.
        isShowIconNotice = new bool[noticeDates.Length];
        isCanShow = true;
    }

    /// <summary>
    /// 显示公告，-1为任意类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fromIcon">是否由图标点击</param>
    /// <returns>是否显示</returns>
    public bool ShowNotice(int type, bool fromIcon)
    {
        if (type == -1)
        {
            // The integer Random.Range excludes its upper bound, so every valid index can be
            // picked; with no notices it yields 0, which the next check rejects.
            type = Random.Range(0, noticeDates.Length);
        }
        if (type < 0 || type >= noticeDates.Length)
        {
            return false;
        }
        // If the path loads nothing, Instantiate receives null and throws.
        Instantiate(Resources.Load(noticeDates[type].name) as GameObject, transform);
        if (!fromIcon && !isShowIconNotice[type])
        {
            CN_IconNotice icon = Instantiate(iconNotice, transform).GetComponent<CN_IconNotice>();
            // A new CountDownTime is built from the configured total, so the icon's ticking never
            // changes noticeDates.
            icon.Init(type, null, new CountDownTime(noticeDates[type].countDownTime.Timer));
            isShowIconNotice[type] = true;
        }
        return true;
    }
}
