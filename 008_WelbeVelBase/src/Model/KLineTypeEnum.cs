/*
 * Gives each candle period its one-byte protocol code; codes do not follow period length
 * (ThirtyMinute is 3, FifteenMinute 4), Minute120 is 11, and aliases share values, so a value's
 * name is ambiguous.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// K线类型，值即协议中的一字节类型码：1分钟线、2为5分钟线、3为30分钟线、4为15分钟线、
    /// 5为60分钟线、6日线、7周线、8月线。同一周期的几种名称同值。
    /// </summary>
    public enum KLineTypeEnum
    {
        OneMinute = 1,
        Minute1 = OneMinute,
        Minutes = OneMinute,
        FiveMinute = 2,
        Minute5 = FiveMinute,
        FiveMinutes = FiveMinute,
        ThirtyMinute = 3,
        Minute30 = ThirtyMinute,
        FifteenMinute = 4,
        Minute15 = FifteenMinute,
        HoursKLine = 5,
        Minute60 = HoursKLine,
        Hour = HoursKLine,
        Day = 6,
        WeekKLine = 7,
        Week = WeekKLine,
        Month = 8,
        Minute120 = 11
    }
}
