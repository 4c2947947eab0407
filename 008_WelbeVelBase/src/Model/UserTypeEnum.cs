/*
 * TouristUser is 0, so a default user type reads as tourist, which is also what Bootstrapper
 * assigns at startup.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 用户类型。TouristUser与Tourist、DefaultTourist与Guest是同一类用户的两种写法。
    /// </summary>
    public enum UserTypeEnum
    {
        TouristUser = 0,
        Tourist = TouristUser,
        DefaultTourist = 1,
        Guest = DefaultTourist,
        UnRegister = 2,
        UnActivate = 3,
        Trial = 4,
        Simulation = 5
    }
}
