/*
 * Declares the bond plugin's queries; each returns mapped objects or entities, and the list
 * queries report the full row count through a ref parameter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 债券服务（债券插件实现，契约名"BondService"）：可转债与现券列表、成交、报价、走势。
    /// 价格按应答中的精度换算，列表结果同时写入行情缓存。
    /// </summary>
    public interface IBondService
    {
        byte GetBondSortFieldId(string sortingProperty, byte defaultId = 0);

        byte GetConvBondSortFieldId(string sortingProperty, byte defaultId = 0);

        /// <summary>
        /// The convertible-bond list uses short paging and SortTypeEnum, while QueryBondList uses
        /// int paging and ListSortDirection.
        /// </summary>
        List<ConvBondStockPrice> QueryConvBondList(short startSeq, short rowCount, byte sortFieldId, SortTypeEnum sortType, long requestMark, ref short totalRowCount);

        ConvBondStockPrice QueryConvBond(string stockLabel, long requestMark, ref long responseMark);

        HistoryBondVolume QueryHistoryBondVolume(byte trading, short property, int startRow, int numb, string stockLabel);

        BondLatestDeclaration QueryBondLatestDeclaration(byte way, int requestMark, string stocklabel);

        BondDeclarationForms QueryBondDeclarationForms(byte way, short requestMark, int startRow, int numb, string stocklabel);

        BondBidTrend QueryBondBidTrendData(string stocklabel, short startRow, short requestNumb);

        BondTrend QueryBondTrendData(string stocklabel, short startRow);

        /// <summary>
        /// The quote service calls this overload with a mark of -1 and uses the returned total as
        /// its list count.
        /// </summary>
        List<BondStockPrice> QueryBondList(BondMarketScopeEnum market, int startSeq, int rowCount, BondListTypeEnum listType, byte sortFieldId, ListSortDirection sortType, long requestMark, ref int totalRowCount);

        /// <summary>
        /// Same query, built from a ready-made request object.
        /// </summary>
        List<BondStockPrice> QueryBondList(QueryBondListRequest request, ref int totalRowCount);

        BondStockPrice QueryBond(string stockLabel, long requestMark);
    }
}
