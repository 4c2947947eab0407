/*
 * Declares the option plugin's queries; list queries take paging and sorting arguments and report
 * the total row count through a ref parameter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 期权服务（期权插件实现，契约名"OptionService"）：到期日、期权列表与单个期权、T型报价、各行权价持仓。
    /// </summary>
    public interface IOptionService
    {
        List<ExpirationDate> OptionExpirationDate(string stockLabel);

        List<OptionStockPrice> QueryOptionList(byte type, long requestMark, string[] optionLabel, string stockLabel,
            short marketCode, byte markertType, byte sortFieldId, ListSortDirection sortType, byte dealType, byte contractType,
            short startRow, short numb, ref int totalRowCount);

        /// <summary>
        /// Exposed so that one QueryOptionListItem can be converted with a given field-mark string.
        /// </summary>
        OptionStockPrice ToOptionStockPrice(string fieldAttnStr, QueryOptionListItem item);

        /// <summary>
        /// Takes an expiration date as an int alongside sorting and paging, and reports the total
        /// rows through ref.
        /// </summary>
        TTypeOptionStockPrices QuertOptionMergeList(string stockLabel, int date, long requestMark, byte contractType,
            byte sortFieldId, ListSortDirection sortType, byte sortOptionType, short startRow, short numb, ref int totalRowCount);

        OptionInformation QuertOptionMergeInformation(string stockLabel, int date);

        OptionStockPrice QueryOptionInformation(long requestMark, string optionLabel);
    }
}
