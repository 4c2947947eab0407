/*
 * Each constant is a character index into the 32-character mask string, so bit n of the mask is
 * index 31 − n. For example, PriceDigit (31) is read from bit 0 and LastSettlementPrice (0) from
 * bit 31.
 */
namespace WelbeVel.DAL.Business
{
    /// <summary>
    /// 期权列表应答（3334/3335）掩码的字段位：掩码按32位二进制串（高位在前）取字符的下标，
    /// 下标31为最低位。顺序即数据访问层解析各字段组的顺序。
    /// </summary>
    public static class Option
    {
        /// <summary>
        /// With OptionHelper.AllFields (uint.MaxValue), every character is '1', so all 32 groups
        /// are requested and parsed in this order.
        /// </summary>
        public const int FieldAttn_PriceDigit = 31;
        public const int FieldAttn_NewPrice = 30;
        public const int FieldAttn_OhlPrice = 29;
        public const int FieldAttn_Amount = 28;
        public const int FieldAttn_Volume = 27;
        public const int FieldAttn_USAPrice = 26;
        public const int FieldAttn_Volatility = 25;
        public const int FieldAttn_SensibilityPrice = 24;
        public const int FieldAttn_TwiceSensibilityPrice = 23;
        public const int FieldAttn_TimeSensibility = 22;
        public const int FieldAttn_VolatilitySensibility = 21;
        public const int FieldAttn_FreeSensibilityPrice = 20;
        public const int FieldAttn_Lever = 19;
        public const int FieldAttn_ValidLever = 18;
        public const int FieldAttn_PremiumRate = 17;
        public const int FieldAttn_TimeValue = 16;
        public const int FieldAttn_IntrinsicValue = 15;
        public const int FieldAttn_TimeLoss = 14;
        public const int FieldAttn_VirtualValue = 13;
        public const int FieldAttn_Maturity = 12;
        public const int FieldAttn_ExercisePrice = 11;
        public const int FieldAttn_FreeInterest = 10;
        public const int FieldAttn_HistoricalVolatility = 9;
        public const int FieldAttn_RateRisked = 8;
        public const int FieldAttn_Step = 7;
        public const int FieldAttn_RightType = 6;
        public const int FieldAttn_ExerciseDate = 5;
        public const int FieldAttn_Bucket1 = 4;
        public const int FieldAttn_QueueBucket1 = 3;
        public const int FieldAttn_Inventory = 2;
        public const int FieldAttn_SettlementPrice = 1;
        public const int FieldAttn_LastSettlementPrice = 0;
    }
}
