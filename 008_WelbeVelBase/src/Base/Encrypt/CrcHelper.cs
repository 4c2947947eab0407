/*
 * Table-driven CRC-32 over a byte range. The 256-entry table is built once when the type loads,
 * and after that each byte costs one lookup and one shift.
 */
using System;

namespace WelbeVel.Base.Encrypt
{
    public static class CrcHelper
    {
        private static readonly uint[] table = BuildTable();

        /// <summary>
        /// CRC-32（IEEE 802.3，多项式0xEDB88320）计算data中从offset起count个字节，结果为4字节小端。
        /// </summary>
        public static byte[] Crc32(byte[] data, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            // A range that runs past the end of the array throws IndexOutOfRangeException partway
            // through.
            for (int i = offset; i < offset + count; i++)
                crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            // The final inversion completes the standard CRC. For example, "123456789" gives
            // 0xCBF43926, which comes out as the bytes 26 39 F4 CB on little-endian hosts.
            return BitConverter.GetBytes(~crc);
        }

        private static uint[] BuildTable()
        {
            var result = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint value = i;
                for (int bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? 0xEDB88320 ^ (value >> 1) : value >> 1;
                result[i] = value;
            }
            return result;
        }
    }
}
