/*
 * A persistent singleton for a payment and promotion layer's flags and callbacks. u3dToJava_
 * methods send requests through SendMsgToAndroid, which here only logs; javaToU3d_ methods take
 * string messages and update flags or run callbacks. u3dToJava_msg stores one pending success
 * callback and one fail callback in static fields, replacing earlier ones, and javaToU3d_back
 * later runs one of them. While isShenHeBao is set, requests are answered locally: init completes,
 * exit quits and, for "1" only, purchases succeed at once. javaToU3d_GetGold grants goods into
 * PlayerPrefs by code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LorbetraPay : MonoBehaviour
{
    /// <summary>
    /// Set only by the success wrapper for codes "0", "1" and "2"; reset in Awake.
    /// </summary>
    public bool isBuy;//是否购买会员
    private string TAG = "LorbetraPay";
    /// <summary>
    /// 是否黑包
    /// 0:显示原始界面
    /// 1:礼包界面全关，根据黑包数据进行礼包界面修改
    /// </summary>
    public string isHeiBao = "0";
    /// <summary>
    /// Any value other than "0" short-circuits init and exit, but u3dToJava_msg short-circuits only
    /// on exactly "1".
    /// </summary>
    public string isShenHeBao = "0";
    /// <summary>
    /// 是否显示商店
    ///0:不显示
    ///1：显示
    /// </summary> 
    public string isShowShop = "0";
    /// <summary>
    /// Read by CN_Manager.ShowNotice, where "0" blocks notices; it starts as "0" until
    /// javaToU3d_isShowNotice sets another value.
    /// </summary>
    public string isShowNotice = "0";
    public string isShowAD = "0";
    public string isShowNT = "0";
    //是否显示LOG
    public bool isShowLog = true;
    /// <summary>
    /// 接口url列表
    /// </summary>
    public List<string> ImaUrl { get; private set; }
    //成功支付委托
    private static Callback PaySuccessCallback;
    //控制不接入任何扣费SDK时的委托
    private static Callback NoPaySdkCallback;
    //是否初始化完成-供外部引用
    public bool isInit { get; private set; }

    /// <summary>
    /// Set true by SetUrl.
    /// </summary>
    private bool isSetUrl;
    #region Java通信
    /// <summary>
    /// 控制游戏层是否初始化完成，唤醒聚合引流层
    /// </summary>
    private void u3dToJava_initQuest()
    {
        Debug.Log(TAG + " u3dToJava_initQuest =JALRITIA= 游戏层初始化");
        // Marks init complete without waiting for javaToU3d_InitEnd.
        if (isShenHeBao != "0")
        {
            isInit = true;
            return;
        }
        SendMsgToAndroid("u3dToJava_initQuest");
    }

    /// <summary>
    /// 控制
    /// 1、礼包开启
    /// 2、微信提现
    /// 3、支付宝提现
    /// 3、安卓支付
    /// </summary>
    /// <param name="str"></param>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    public void u3dToJava_msg(string str, Callback success, Callback fail)
    {
        Debug.Log(TAG + " u3dToJava_msg == " + str);
        // For these codes, the wrapper sets isBuy before calling success, so a null success then
        // throws when the wrapper runs; other codes store success unchanged.
        if (str == "0" || str == "1" || str == "2")
        {
            //成功即添加会员财富
            PaySuccessCallback = () => { isBuy = true; success(); };
        }
        else
        {
            PaySuccessCallback = success;
 }
        // Only one request is pending at a time; a new call overwrites the callbacks of the
        // earlier one.
        NoPaySdkCallback = fail;

        // Only exactly "1" succeeds locally; for any other value the request is still sent.
        if (isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
            return;
        }
        SendMsgToAndroid("u3dToJava_msg", str);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void u3dToJava_exit()
    {
        Debug.Log(TAG + " u3dToJava_exit");
        // With any value other than "0" the app quits directly instead of sending the exit
        // request.
        if (isShenHeBao != "0")
        {
            Application.Quit();
            return;
        }
        SendMsgToAndroid("u3dToJava_exit");
    }



    public void u3dToJava_showUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_showUrl " + id);

        SendMsgToAndroid("u3dToJava_showUrl", id);
    }

    public void u3dToJava_clickUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_clickUrl " + id);

        SendMsgToAndroid("u3dToJava_clickUrl", id);
    }


    /// <summary>
    /// 设置辅助
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_setUrl(string str = "")
    {
        Debug.Log(TAG + "javaToU3d_setUrl " + str);
        SetUrl(str);
    }

    /// <summary>
    /// 支付SDK回调
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);
        // Only "Fail" or "fail" counts as failure, and any other string runs the success callback.
        // Callbacks are not cleared, so a repeated reply runs them again.
        switch (str)
        {
            case "Fail":
            case "fail":
                if (NoPaySdkCallback != null)
                {
                    NoPaySdkCallback();
                }
                break;
            default:
                if (PaySuccessCallback != null)
                {
                    PaySuccessCallback();
                }
                break;
        }
    }

    /// <summary>
    /// 回调通知
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == " + str);
        isShowNotice = str;
    }

    /// <summary>
    /// 是否显示商店
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == " + str);
        isShowShop = str;
    }

    /// <summary>
    /// 审核参数
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == " + str);
        isShenHeBao = str;
    }

    /// <summary>
    /// 是否显示广告
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD == " + str);
        isShowAD = str;
    }
    /// <summary>
    /// 是否在打包工程中显示log信息
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowLog(string str)
    {
        Debug.Log(TAG + "javaToU3d_isShowLog == " + str);
        // Only "0" turns logging off, and the setting takes effect only in javaToU3d_InitEnd.
        if (str == "0")
        {
            isShowLog = false;
        }
        else
        {
            isShowLog = true;
        }
    }

    public void javaToU3d_isHeiBao(string str)
    {
        Debug.Log(TAG + "javaToU3d_isHeiBao == " + str);
        isHeiBao = str;
    }
    /// <summary>
    /// j接入端:回调以告知项目可以开始显示礼包界面
    /// </summary>
    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_InitEnd");
        // Applies the log flag; output logged before this point has already been printed.
        Debug.unityLogger.logEnabled = isShowLog;
        isInit = true;
    }

    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG + " javaToU3d_GetGold == " + str);
        // Logged as an error on every call, whatever the code.
        Debug.LogError(TAG + "这里需要补道具");
        // "0", "1" and "2" add 100, 200 and 500 credits; "91" adds 700 and sets one skin flag;
        // "92" sets skin flags; "93" and "94" add 20 and 2 FuHuoBi. Unknown codes do nothing.
        switch (str)
        {
            case "0"://给钱
                AddGold(100);
                break;
            case "1":
                AddGold(200);
                break;
            case "2":
                AddGold(500);
                break;
            case "94":// 复活币
                var FuHuoBi = PlayerPrefs.GetInt("FuHuoBi");
                FuHuoBi += 2;
                PlayerPrefs.SetInt("FuHuoBi", FuHuoBi);
                break;
            case "91"://黑贝如意金箍棒
                AddGold(700);
                PlayerPrefs.SetString("hasBuySkin2", "true");
                break;
                case "92":
                
                //金钱
                PlayerPrefs.SetString("hasBuySkin1", "true");
                //大圣
                PlayerPrefs.SetString("hasBuySkin2", "true");
                //龙皇
                PlayerPrefs.SetString("hasBuySkin4", "true");
                //蝴蝶
                PlayerPrefs.SetString("hasBuySkin5", "true");
                //冰霜
                PlayerPrefs.SetString("hasBuySkin6", "true");
                //恶魔
                PlayerPrefs.SetString("hasBuySkin7", "true");
                //蜡烛
                PlayerPrefs.SetString("hasBuySkin8", "true");
                //怨灵
                PlayerPrefs.SetString("hasBuySkin9", "true");
                //剑圣
                PlayerPrefs.SetString("hasBuySkin10", "true");

                break;
                case "93":
                var FuHuoBi1 = PlayerPrefs.GetInt("FuHuoBi");
                FuHuoBi1 += 20;
                PlayerPrefs.SetInt("FuHuoBi", FuHuoBi1);
                break;


                
        }
    }











    /// <summary>
    /// 设置内网
    /// </summary>
    /// <param name="str"></param>
    public void SetUrl(string str)
    {
        Debug.Log(TAG + "开始传入URL");
        // Repeated calls append to ImaUrl; empty segments are skipped, so "a||b" adds two entries.
        string[] urls = str.Split('|');

        if (urls == null)
        {
            return;
        }
        for (int i = 0; i < urls.Length; i++)
        {
            if (urls[i] != null && urls[i] != "")
            {
                Debug.Log(TAG + " 传入URL为 " + urls[i]);
                // ImaUrl is created in Awake, so this throws if reached before Awake.
                ImaUrl.Add(urls[i]);
            }
        }
        isSetUrl = true;
    }

    /// <summary>
    /// 传递消息
    /// </summary>
    /// <param name="methodName"></param>
    /// <param name="msg"></param>
    private void SendMsgToAndroid(string methodName, string msg = null)
    {
        Debug.Log(TAG + " " + methodName + " and msg is " + msg);
    }

    /// <summary>
    /// 方便调试的给钱
    /// </summary>
    /// <param name="i"></param>
    private void AddGold(int i)
    {
        // Writes the "GameCredits" key, which is separate from the DataSaveName.GoldName balance
        // used by JALRITIA_DataSave.
        int newCredits = PlayerPrefs.GetInt("GameCredits");
        newCredits += i;
        PlayerPrefs.SetInt("GameCredits", newCredits);
    }
    #endregion

    public static LorbetraPay Instance;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            // Destroy takes effect at the end of the frame, so a duplicate still runs the lines
            // below, which touch only its own fields.
            Destroy(gameObject);
        }
        isBuy = false;
        isInit = false;

        ImaUrl = new List<string>();
   

    }
    void Start()
    {
      
        // Runs after Awake, so it uses the inspector value of isShenHeBao unless a javaToU3d_
        // message has already changed it.
        u3dToJava_initQuest();

    }

    
}
