/*
 * Static entry point for notices and pop-ups. Each call first picks the target canvas, then
 * forwards to the CN_NoticeManager or CN_PopManager singleton. InitManager must run before
 * ShowNotice can succeed, because it sets isCanShow and allocates the icon flags.
 */
using UnityEngine;

public static class CN_Manager
{
    private static string TAG = "CN_Manager: ";
    /// <summary>
    /// 控制目标主画布
    /// </summary>
    private static Canvas MainCanvas; //目标画布

    /// <summary>
    /// 寻找当前场景中的目标画布
    /// </summary>
    /// <returns></returns>
    private static bool GetMainCanvas()
    {
        Canvas[] AllCanvas = GameObject.FindObjectsOfType<Canvas>();
        if (AllCanvas.Length == 0)
        {
            Debug.LogWarning(TAG + " There is no canvas in the scene, please add the canvas");
            return false;
        }

        // Starts from the first canvas found, which may be disabled. It stays chosen unless an
        // enabled canvas has a strictly higher sortingOrder; with orders 0 (disabled), 5 and 5,
        // the first 5 wins.
        MainCanvas = AllCanvas[0];
        foreach (var canvas in AllCanvas)
        {
            if (canvas.enabled)
            {
                if (canvas.sortingOrder > MainCanvas.sortingOrder)
                {
                    MainCanvas = canvas;
                }
            }
        }
        Debug.Log(TAG + " MainCanvas name is " + MainCanvas.name + " And sortingOrder = " + MainCanvas.sortingOrder);
        return true;
    }

    /// <summary>
    /// 主调用类，负责礼包传入
    /// </summary>
    /// <param name="type">传入礼包类型</param>
    public static bool ShowNotice(int type = -1)
    {
        if (LorbetraPay.Instance != null)
        {
            // The notice is blocked only when LorbetraPay exists and its flag is exactly "0";
            // without LorbetraPay this check is skipped.
            if (LorbetraPay.Instance.isShowNotice == "0")
            {
                Debug.Log("礼包参数为 0，不显示礼包");
                return false;
            }
        }
        bool isHaveMainCanvas = GetMainCanvas();
       
        // Short-circuits, so the notice manager instantiates nothing unless a canvas exists and
        // isCanShow is true; notices are parented to the manager, not to MainCanvas.
        return (isHaveMainCanvas && CN_NoticeManager.Instance.isCanShow && CN_NoticeManager.Instance.ShowNotice(type, false));
    }

    /// <summary>
    /// 主调用类，负责弹窗调用
    /// </summary>
    /// <param name="str"></param>
    public static void ShowPop(string str)
    {
        if (GetMainCanvas())
        {
            CN_PopManager.Instance.ShowPop(str, MainCanvas);
        }
    }

    /// <summary>
    /// 主调用类，初始化
    /// </summary>
    public static void InitManager()
    {
        CN_NoticeManager.Instance.Init();
        CN_PopManager.Instance.Init();
    }

}
