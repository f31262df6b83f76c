/*
 * Connects Unity to the current Android activity and calls named Java methods on it for ads,
 * support, more games, exit and a version query. Awake caches the activity and renames this
 * GameObject, so every call made before Awake throws. Rewarded-video callbacks are stored per
 * AndroidToolEnum value. CallAdEvent adds a callback and requests the ad with the enum's integer
 * as a string; AdSuccessCallBack parses that string back, clears the slot and runs the stored
 * delegates once. A version string kept in PlayerPrefs decides which buttons UpdateVersion turns
 * on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidTool : MonoBehaviour
{
    #region 单例
    /// <summary>
    /// Set in every Awake with no duplicate check, so the most recent instance to wake wins.
    /// </summary>
    public static AndroidTool single;
    /// <summary>
    /// Assigned as the GameObject name in Awake, so anything that finds this object by name must
    /// use this exact value.
    /// </summary>
    private string objName = "AndroidObj";
    //视频1 接口名 GameVideo1
    private string gameVideo1 = "GameVideo1";
    //插屏 接口名 ChaPing  
    private string gameVideo2 = "ChaPing";
    //版本判定接口方法名 Version
    private string Version = "Version";
    //原生广告判定接口方法名 protogeneticVideo
    private string protogeneticVideo = "protogeneticVideo";
    /// <summary>
    /// 广告的返回处理
    /// </summary>
    public delegate void AdCallBack();
    //调用安卓项目
    private AndroidJavaClass jc;
    /// <summary>
    /// The current activity, fetched in Awake; every Java call in this class goes through it.
    /// </summary>
    private AndroidJavaObject jo;
    // 声明为非静态委托对象
    private Dictionary<int, System.Delegate> actions;

    void Awake()
    {
        // 这个组件永远不被销毁

        DontDestroyOnLoad(transform);
        single = this;
        gameObject.name = objName;
        actions = new Dictionary<int, System.Delegate>();
       // Pre-fills one null slot per enum value, so indexing by a declared value never misses,
       // while an integer outside the enum throws KeyNotFoundException.
       foreach(AndroidToolEnum i in System.Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add((int)i, null);
        }
        //调用安卓项目
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 事件增加
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Combining onto a null slot works; each call also sends a new ad request, and a callback
        // added twice before success runs twice.
        actions[(int)type] = (AdCallBack)actions[(int)type] + callBack;
        Ad1Func(type);
    }
    /// <summary>
    /// 第一个视频广告
    /// </summary>
    /// <param name="i"></param>
    private void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}",i));
        // The enum's integer is sent as text, so value 3 becomes "3", which AdSuccessCallBack
        // parses back into the dictionary key.
        jo.Call(gameVideo1, ((int)i).ToString());
    }
    /// <summary>
    /// 播放插屏广告
    /// </summary>
    public void Ad2Func()
    {
        Debug.Log(string.Format("插屏广告"));
        jo.Call(gameVideo2);
    }
    /// <summary>
    /// 播放原生广告
    /// </summary>
    public void Ad3Func()
    {
        Debug.Log(string.Format("原生"));
        jo.Call(protogeneticVideo);
    }
    /// <summary>
    /// 调用客服功能
    /// </summary>
    public void ContectUs()
    {
        Debug.Log("Kefu");
        jo.Call("KeFu");
    }
    /// <summary>
    /// 调用热门游戏
    /// </summary>
    public void Ad4Func()
    {
        Debug.Log("MoreGame");
        jo.Call("MoreGame");
    }

    /// <summary>
    /// 退出视频
    /// </summary>
    public void ExitVideo()
    {
        Debug.Log("ExitVideo");
        jo.Call("Exit");
    }

    //播放视频广告是被调用--广告播放成功
    private void AdSuccessCallBack(string iStr="0")
    {
        // A non-numeric string makes int.Parse throw FormatException; the default "0" maps to enum
        // value 0.
        int i = int.Parse(iStr);
        // A second success for the same slot throws here, because the first one already cleared
        // it.
        if (actions[i] == null) { throw new System.Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i)); }
        AdCallBack callBack = actions[i] as AdCallBack;
        // Clearing before invoking makes callbacks one-shot and keeps any callback re-registered
        // from inside Invoke.
        actions[i] = null;
        callBack.Invoke();
    }

    /// <summary>
    /// 订阅删除
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Removing the last delegate leaves the slot null again.
        actions[(int)type] = (AdCallBack)actions[(int)type] - callBack;
    }


    /// <summary>
    /// 设置参数
    /// </summary>
    public void IniVersion()
    {

        Debug.Log(string.Format("选择版本"));
        jo.Call(Version);
    }

    /// <summary>
    /// 设置版本
    /// </summary>
    public void SetVersion(string version)
    {
        // GetVersion reads the same "VersionNum" key; before this is called it returns the
        // PlayerPrefs default, which matches no case in UpdateVersion.
        PlayerPrefs.SetString("VersionNum", version);
    }

    /// <summary>
    /// 获取版本号
    /// </summary>
    /// <returns></returns>
    public string GetVersion()
    {
        return   PlayerPrefs.GetString("VersionNum");
    }

    /// <summary>
    /// 更新版本的配置
    /// </summary>
    public void UpdateVersion(GameObject kefu ,GameObject moregame)
    {
        Debug.Log("zzz更新版本配置");
        // Only enables objects, never disables them; "Other" or any unknown value leaves both
        // objects as they are.
        switch (GetVersion())
        {
            case "Vivo":
                kefu.SetActive(true);
                break;
            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                break;
            case "Other":
                break;
        }
    }
    #endregion

}
