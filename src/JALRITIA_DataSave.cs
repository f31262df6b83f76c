/*
 * Static helpers for a coin balance stored in PlayerPrefs under DataSaveName.GoldName. Every
 * method reads and writes PlayerPrefs directly, so all callers share one stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_DataSave
{
    public static int[] CoinsType = { 100, 200, 500, 700, 0 };
    private static string TAG = "JALRITIA_DataSave ";
    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int AddGold(int num)
    {

        // Creates the key with 0 when it is missing.
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }
        // Negative amounts are only logged, then still applied: a balance of 30 with AddGold(-50)
        // becomes -20.
        if (num<0)
        {
            Debug.LogWarning(TAG);
        }
        PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) + num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);

    }
    /// <summary>
    /// 花费金币
    /// </summary>
    /// <param name="num">花费数据</param>
    /// <returns>花费是否成功</returns>
    public static bool PayGold(int num)
    {
        // A missing key reads as 0; a balance of exactly num succeeds and leaves 0.
        if (PlayerPrefs.GetInt(DataSaveName.GoldName) >= num)
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) - num);
            return true;
        }
        // A failed payment also shows a pop-up through CN_Manager, which needs a canvas in the
        // scene.
        CN_Manager.ShowPop("金币不足");
        return false;
    }

    /// <summary>
    /// 设置金币
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int SetGold(int num)
    {
        // Overwrites the balance with no range check and returns the value read back.
        PlayerPrefs.SetInt(DataSaveName.GoldName, num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }
    /// <summary>
    /// 获取金币
    /// </summary>
    /// <returns></returns>
    public static int GetGold()
    {
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }



    /// <summary>
    /// 更新金币信息
    /// </summary>
    public static void UpdateHUD(Text coins)
    {
        coins.text =   GetGold().ToString() ;
    }


}
