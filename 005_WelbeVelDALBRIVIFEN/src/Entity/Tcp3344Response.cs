/*
 * A status record for one stock label: byte status codes, uint start and end values, a ushort day
 * count, and a string ExtensionAbbreviation.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3344Response
    {
        public int TagOfResponse { get; set; }
        public string StockLabel { get; set; }
        public byte TradingStatus { get; set; }
        public byte SuspensionStatus { get; set; }
        /// <summary>
        /// The uint time and date fields are raw numbers, not DateTime values.
        /// </summary>
        public uint SuspensionStartTime { get; set; }
        public uint SuspendedEndTime { get; set; }
        public byte ResumptionTradingType { get; set; }
        public uint DelistedStratDate { get; set; }
        public uint DelistedEndDate { get; set; }
        public ushort DelistedRemainingDays { get; set; }
        public string ExtensionAbbreviation { get; set; }
    }
}
