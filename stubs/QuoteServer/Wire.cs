// Stand-in for the quote server: little-endian readers/writers for the frame bodies, the MWORD/SMWORD
// number packing and the descriptor-driven record writer shared by all service handlers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace WelbeVel.Stubs
{
    /// <summary>Reads a request body the way the client's ValueToBytes wrote it.</summary>
    public sealed class R
    {
        readonly byte[] b; int p;
        public R(byte[] body) { b = body ?? new byte[0]; }
        public int Left => b.Length - p;
        public int Pos { get => p; set => p = value; }
        public byte U8() => Left >= 1 ? b[p++] : (byte)0;
        public short I16() { if (Left < 2) { p = b.Length; return 0; } var v = BitConverter.ToInt16(b, p); p += 2; return v; }
        public int I32() { if (Left < 4) { p = b.Length; return 0; } var v = BitConverter.ToInt32(b, p); p += 4; return v; }
        public long I64() { if (Left < 8) { p = b.Length; return 0; } var v = BitConverter.ToInt64(b, p); p += 8; return v; }
        public string Str()
        {
            int n = I16();
            if (n <= 0 || n > Left) { if (n > Left) p = b.Length; return ""; }
            var s = Encoding.UTF8.GetString(b, p, n); p += n; return s;
        }
        public string[] StrArr() { int n = I16(); var l = new List<string>(); for (int i = 0; i < n && Left >= 2; i++) l.Add(Str()); return l.ToArray(); }
        /// <summary>True when the rest of the body is exactly one str[] (used to tell 5990 variants apart).</summary>
        public bool IsStrArrToEnd()
        {
            int save = p;
            try
            {
                if (Left < 2) return false;
                int n = I16(); if (n < 0) return false;
                for (int i = 0; i < n; i++) { if (Left < 2) return false; int l = I16(); if (l < 0 || l > Left) return false; p += l; }
                return Left == 0;
            }
            finally { p = save; }
        }
    }

    /// <summary>Writes a reply body with the widths the client's BTo* readers use.</summary>
    public sealed class W
    {
        readonly MemoryStream m = new MemoryStream();
        public int Length => (int)m.Length;
        public W U8(long v) { m.WriteByte((byte)v); return this; }
        public W I16(long v) { return Raw(BitConverter.GetBytes((short)v)); }
        public W I32(long v) { return Raw(BitConverter.GetBytes((int)v)); }
        public W U32(long v) { return Raw(BitConverter.GetBytes((uint)v)); }
        public W I64(long v) { return Raw(BitConverter.GetBytes(v)); }
        public W F32(double v) { return Raw(BitConverter.GetBytes((float)v)); }
        public W Raw(byte[] d) { m.Write(d, 0, d.Length); return this; }
        public W Str(string s) { var d = Encoding.UTF8.GetBytes(s ?? ""); I16(d.Length); return Raw(d); }
        public W StrArr(IList<string> a) { I16(a.Count); foreach (var s in a) Str(s); return this; }
        public byte[] ToArray() => m.ToArray();

        /// <summary>MWORD: bits 31-30 exponent e, low 30 bits mantissa m, value m*16^e.</summary>
        public static uint Mword(double value)
        {
            long v = (long)Math.Max(0, Math.Round(value)); int e = 0;
            while (v >= (1L << 30) && e < 3) { v >>= 4; e++; }
            if (v >= (1L << 30)) v = (1L << 30) - 1;
            return (uint)((e << 30) | (int)v);
        }

        /// <summary>SMWORD: bit 31 sign, bits 30-29 exponent e, low 29 bits mantissa m.</summary>
        public static int Smword(double value)
        {
            long v = (long)Math.Abs(Math.Round(value)); int e = 0;
            while (v >= (1L << 29) && e < 3) { v >>= 4; e++; }
            if (v >= (1L << 29)) v = (1L << 29) - 1;
            uint raw = (uint)((e << 29) | (int)v);
            if (value < 0) raw |= 0x80000000;
            return unchecked((int)raw);
        }

        /// <summary>
        /// Writes the fields named in a descriptor such as "StockLabel:t NewPrice:i*d Volume:m".
        /// Types: t str, b u8, c char, h i16, H u16, i i32, u u32, m u32 MWORD, M i32 SMWORD,
        /// l i64, f f32, z nullable i64. "*d" scales by 10^digit, "*N" by N.
        /// </summary>
        public W Rec(string desc, Func<string, object> get, int digit)
        {
            if (string.IsNullOrEmpty(desc)) return this;
            foreach (var tok in desc.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int c = tok.LastIndexOf(':');
                string name = tok.Substring(0, c), type = tok.Substring(c + 1);
                double scale = 1;
                int s = type.IndexOf('*');
                if (s > 0)
                {
                    string sc = type.Substring(s + 1); type = type.Substring(0, s);
                    scale = sc == "d" ? Math.Pow(10, digit) : double.Parse(sc, CultureInfo.InvariantCulture);
                }
                object v = get(name);
                if (type == "t") { Str(v as string ?? ""); continue; }
                if (type == "z" && v == null) { I64(long.MinValue); continue; }
                double d = v is string str ? (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) ? x : 0) : v == null ? 0 : Convert.ToDouble(v, CultureInfo.InvariantCulture);
                d = Math.Round(d * scale);
                switch (type)
                {
                    case "b": case "c": U8((long)d); break;
                    case "h": case "H": I16((long)d); break;
                    case "i": I32((long)Math.Max(int.MinValue, Math.Min(int.MaxValue, d))); break;
                    case "u": U32((long)Math.Max(0, Math.Min(uint.MaxValue, d))); break;
                    case "m": U32(Mword(d)); break;
                    case "M": I32(Smword(d)); break;
                    case "l": case "z": I64((long)d); break;
                    case "f": F32(d / 1); break;
                    default: throw new ArgumentException("bad descriptor type " + tok);
                }
            }
            return this;
        }

        /// <summary>Appends the descriptors of every set bit (bit 0 first) of a mask.</summary>
        public static string Masked(long mask, string[] bits)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < bits.Length; i++)
                if ((mask >> i & 1) != 0 && bits[i] != null) sb.Append(' ').Append(bits[i]);
            return sb.ToString();
        }

        public static byte[] Gzip(byte[] data)
        {
            using (var o = new MemoryStream())
            {
                using (var z = new GZipStream(o, CompressionMode.Compress)) z.Write(data, 0, data.Length);
                return o.ToArray();
            }
        }

        public static int Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte x in data)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }
}
