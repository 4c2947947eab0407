namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /*
     * ＜市场温度计_统计水位(r_tjsw)＞
	short	涨(个数)
	short	平(个数)
	short	跌(个数)
	int	平均价
	int	加权平均价
	int	流通市值
	int	总市值
     */

    public class Tcp2206Response
    {
        /// <summary>
        /// 涨(个数)
        /// </summary>
        public short RisingCount { get; set; }

        /// <summary>
        /// 平(个数)
        /// </summary>
        public short FlatCount { get; set; }

        /// <summary>
        /// 跌(个数)
        /// </summary>
        public short DownCount { get; set; }

        /// <summary>
        /// 平均价
        /// </summary>
        public int AveragePrice { get; set; }

        /// <summary>
        /// 加权平均价
        /// </summary>
        public int TheWeightedAverage { get; set; }

        /// <summary>
        /// 流通市值
        /// </summary>
        public int CirculationValue { get; set; }

        /// <summary>
        /// 总市值
        /// </summary>
        public int TotalValue { get; set; }
    }
}
