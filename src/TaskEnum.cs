/// <summary>
/// 任务面板的状态
/// </summary>
public enum TaskEnum
{
    None,
    Showing,
    Dying,
}
