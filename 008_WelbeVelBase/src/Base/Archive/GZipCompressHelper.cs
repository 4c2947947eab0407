/*
 * Inflates a whole GZip payload into a new byte array by streaming it through three disposable
 * memory streams. Input that is not valid GZip makes the copy throw.
 */
using System.IO;
using System.IO.Compression;

namespace WelbeVel.Base.Archive
{
    public static class GZipCompressHelper
    {
        public static byte[] Decompress(byte[] data)
        {
            using (var input = new MemoryStream(data))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
