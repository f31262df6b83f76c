/// <summary>
/// 视频广告类型，以int传给安卓端，在AdSuccessCallBack中返回
/// </summary>
public enum AndroidToolEnum
{
    None,
    FreeModel,
    LevelAd2,
    LevelAd3,
    LevelAd4,
    LevelAd5,
    LevelAd6,
    HP,
    Hungry,
    Thirstiness,
    HPUP,
    HungryUP,
    ThirstinessUP,
    EnergyUP,
    Skin1,
    Skin2,
    Skin4,
    Skin5,
    Skin6,
    Skin7,
    Skin8,
    Skin9,
    Skin10,
}
