using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询设备组长内价改前视数据的响应。
     */
    public class QuerySTARTurnoverVolumeFrontResponse
    {
        /***
         * 记录数量。
         */
        public Int16 TotalRowCount { get; set; }
        /***
         * 记录集合。
         */
        public List<TurnoverVolumeFrontRecordItem> TurnoverVolumeRecords { get; set; }
    }

    /***
     * 描述价格成交量前的价格数据包记录。
     */
    public class TurnoverVolumeFrontRecordItem
    {
        /***
         * 时间。
         * 
         * '20060823 #Formate YYYYMMDD
         * '15:00:00 #Formate HH:NN:SS
         */
        public DateTime DataTime { get; set; }
        /***
         * 盘后成交量。
         */
        public Decimal AfterVolume { get; set; }
        /***
         * 盘后成交额。
         */
        public Int64 AfterAmount { get; set; }
    }
}
