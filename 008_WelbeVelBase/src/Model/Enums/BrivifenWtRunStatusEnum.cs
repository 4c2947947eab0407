/*
 * Run states 0 to 2; Unknown is the default zero value.
 */
namespace WelbeVel.Model.Enums
{
    /// <summary>
    /// 本地委托程序的运行状态。
    /// </summary>
    public enum BrivifenWtRunStatusEnum
    {
        Unknown = 0,
        Free = 1,
        Logined = 2
    }
}
