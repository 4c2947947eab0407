namespace WelbeVel.Model
{
    /// <summary>
    /// 一个年度的收益率。
    /// </summary>
    public class DataYear
    {
        /// <summary>
        /// 年份，如2023。
        /// </summary>
        public int VintageData { get; set; }

        /// <summary>
        /// 收益率（万分比）。
        /// </summary>
        public int Yield { get; set; }
    }
}
