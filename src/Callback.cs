/// <summary>
/// 无参数回调
/// </summary>
public delegate void Callback();
