using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询设备组长内价改前视数据的响应。
     */
    public class QuerySBMTurnoverVolumeFrontResponse
    {
        /***
         * 记录数量
         */
        public Int16 TotalRowCount { get; set; }

        /***
         * 记录集合。
         */
        public List<TurnoverVolumeFrontRecordItem> TurnoverVolumeRecords { get; set; }
    }
}
