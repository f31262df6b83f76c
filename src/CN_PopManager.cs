using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹窗管理
/// </summary>
public class CN_PopManager : CN_Instance<CN_PopManager>
{
    [Header("弹窗预制体在Resources中的路径")]
    public string popPath = "CN_Pop";

    private GameObject popPrefab;

    /// <summary>
    /// 初始化，加载弹窗预制体
    /// </summary>
    public void Init()
    {
        popPrefab = Resources.Load(popPath) as GameObject;
    }

    /// <summary>
    /// 在目标画布上显示弹窗
    /// </summary>
    /// <param name="text"></param>
    /// <param name="canvas"></param>
    public void ShowPop(string text, Canvas canvas)
    {
        GameObject pop = Instantiate(popPrefab, canvas.transform);
        pop.GetComponentInChildren<Text>().text = text;
    }
}
