/*
 * Shapes an indicator output as time-stamped result rows, a total count and the names of the
 * result series.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DALYun.Entity
{
    public class ResponseZhiBiaoShuChu
    {
        public String Obj { get; set; }
        public List<IndicatorShuJu> ShuJu { get; set; }
        public Double ZongGeShu { get; set; }
        public List<String> ZBJieGuoMing { get; set; }

    }

    public class IndicatorShuJu
    {
        public Double ShiJian { get; set; }
        /// <summary>
        /// Nothing in this class ties the number of values to the number of names in ZBJieGuoMing.
        /// </summary>
        public List<Double> JieGuo { get; set; }
    }
}
