using System;

namespace WelbeVel.Base.Archive
{
    /// <summary>
    /// Stand-in: the quote server's own bit-compression of minute data. Its format is not known
    /// from the code that calls it, so nothing here can expand it. The quote stand-in answers
    /// uncompressed (attribute bit 1 clear), so the DAL never calls these; a reply that does set
    /// the bit fails loudly instead of being misread.
    /// </summary>
    public static class BrivifenBitCompressHelper
    {
        public static byte[] ExpandMinData(byte[] data)
        {
            throw Unknown();
        }

        public static byte[] ExpandNewMinData(byte[] data)
        {
            throw Unknown();
        }

        public static byte[] ExpandHisMin(byte[] data)
        {
            throw Unknown();
        }

        private static Exception Unknown()
        {
            return new NotSupportedException("Bit-compressed minute data is not supported; ask the server for uncompressed data.");
        }
    }
}
