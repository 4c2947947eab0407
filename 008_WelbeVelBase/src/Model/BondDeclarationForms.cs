/*
 * Wraps a page of quote rows with the price digit count, start row and total count used for
 * paging.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券申报总表（3356），可分页。
    /// </summary>
    public class BondDeclarationForms
    {
        public byte PriceDigit { get; set; }
        public int StartRow { get; set; }
        public int TotalCount { get; set; }
        public List<BondLatestDeclarationiItem> BondLatestDeclarationiItems { get; set; }
    }
}
