/*
 * Holds the latest quote rows plus their price digit count; BondDeclarationForms uses the same
 * item type.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券最新报价（3354）。
    /// </summary>
    public class BondLatestDeclaration
    {
        public byte PriceDigit { get; set; }
        public List<BondLatestDeclarationiItem> BondLatestDeclarationiItems { get; set; }
    }
}
