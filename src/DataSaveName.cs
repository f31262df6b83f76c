using UnityEngine;
/// <summary>
/// 存储的名称
/// </summary>
public class DataSaveName
{
    //金币的变量名
    public static string GoldName = "Gold";

    //玩家名称
    public static string PlayName = "PlayName";

}
