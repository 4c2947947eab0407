/*
 * Lenient conversion helpers for Unix-second timestamps, the packed MWORD and SMWORD numbers,
 * object-to-number, string-to-date and enum values. Every object-to-number method goes through
 * ToNumber to get a decimal. The integer targets then range-check that decimal, so out-of-range or
 * unparsable input yields the caller's default instead of wrapping or throwing.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WelbeVel.Base
{
    /// <summary>
    /// 数据转换：宽松的数值与日期转换，失败时返回给定的缺省值，不抛异常。
    /// </summary>
    public static class DataConvert
    {
        /// <summary>
        /// The epoch is kept in UTC, so subtracting a UTC time gives the true elapsed seconds
        /// whatever the machine's time zone.
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 10位时间戳（自1970-01-01 UTC起的秒数）转本地时间。
        /// </summary>
        public static DateTime TimeStamp10ToDateTime(this object timeStamp)
        {
            // An unparsable timestamp becomes 0 and maps to the epoch shown in local time. For
            // example, 86400 gives 1970-01-02 00:00 UTC.
            return UnixEpoch.AddSeconds(Object2Long(timeStamp, 0)).ToLocalTime();
        }

        /// <summary>
        /// 本地时间转10位时间戳（秒）。
        /// </summary>
        public static long GetTimeStampTen(DateTime time)
        {
            // The cast to long truncates any fractional seconds toward zero.
            return (long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// 本地时间转秒级时间戳，与GetTimeStampTen相同。
        /// </summary>
        public static long GetTimeStampSecond(DateTime time)
        {
            return GetTimeStampTen(time);
        }

        /// <summary>
        /// MWORD：无符号压缩数，高2位为指数e，低30位为底数m，值为 m×16^e。
        /// </summary>
        public static long MWORD2Long(this uint value)
        {
            // The exponent counts hex digits, so each step shifts 4 bits. For example, 0x40000010
            // has exponent 1 and base 16, so it shifts 4 bits and yields 256.
            return (long)(value & 0x3FFFFFFF) << (int)((value >> 30) * 4);
        }

        /// <summary>
        /// SMWORD：有符号压缩数，最高位为符号，其后2位为指数e，低29位为底数m，值为 ±m×16^e。
        /// </summary>
        public static long SMWORD2Long(this int value)
        {
            // Reading the value as uint makes >> a logical shift, so the sign bit does not smear
            // into the exponent bits.
            uint raw = unchecked((uint)value);
            long result = (long)(raw & 0x1FFFFFFF) << (int)(((raw >> 29) & 0x3) * 4);
            // For example, 0xA0000005 has the sign bit set, exponent 1 and base 5, giving -(5 <<
            // 4) = -80.
            return (raw & 0x80000000) != 0 ? -result : result;
        }

        public static decimal Object2Decimal(this object value, decimal defaultValue = 0)
        {
            return ToNumber(value) ?? defaultValue;
        }

        public static int Object2Int(this object value, int defaultValue = 0)
        {
            decimal? number = ToNumber(value);
            // The range test runs on the decimal before the cast, so "3000000000" returns the
            // default. The cast then truncates, so "2.9" gives 2.
            return number.HasValue && number >= int.MinValue && number <= int.MaxValue ? (int)number.Value : defaultValue;
        }

        public static long Object2Long(this object value, long defaultValue = 0)
        {
            decimal? number = ToNumber(value);
            return number.HasValue && number >= long.MinValue && number <= long.MaxValue ? (long)number.Value : defaultValue;
        }

        public static short Object2Short(this object value, short defaultValue = 0)
        {
            decimal? number = ToNumber(value);
            return number.HasValue && number >= short.MinValue && number <= short.MaxValue ? (short)number.Value : defaultValue;
        }

        public static float Object2Float(this object value, float defaultValue = 0)
        {
            decimal? number = ToNumber(value);
            // There is no range test because any decimal fits in a float, though with some loss of
            // precision.
            return number.HasValue ? (float)number.Value : defaultValue;
        }

        /// <summary>
        /// 数值、枚举和数字字符串转decimal，其它返回null。
        /// </summary>
        private static decimal? ToNumber(object value)
        {
            // Null and DBNull count as missing. DateTime is refused early because it has no
            // decimal conversion.
            if (value == null || value is DBNull || value is DateTime)
                return null;
            if (value is string text)
                return decimal.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal parsed) ? parsed : (decimal?)null;
            try
            {
                // Enums are converted through their underlying integer type. Other values such as
                // bool or double use Convert, and anything that cannot convert falls into the
                // catch as null.
                return Convert.ToDecimal(value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 取int的低8位。
        /// </summary>
        public static byte ObjectInt2Byte(this int value)
        {
            // For example, 300 gives 44 and -1 gives 255. unchecked keeps the cast from throwing
            // even in a checked build.
            return unchecked((byte)value);
        }

        public static DateTime? ToNullableDateTime(this string value, string format)
        {
            // Only an exact match succeeds. With "yyyyMMdd", "20240305" parses, but "2024-03-05"
            // or "0" returns null.
            if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
                return result;
            return null;
        }

        /// <summary>
        /// 解析"2024-3-5 9:30:00"这类常规写法以及yyyyMMdd、yyyyMMddHHmmss数字串，失败返回null。
        /// </summary>
        public static DateTime? ParseDateTime(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            value = value.Trim();
            // The compact digit forms are tried exactly first, so a 14-digit string such as
            // "20240305093000" is read as a date and time.
            if (DateTime.TryParseExact(value, new[] { "yyyyMMdd", "yyyyMMddHHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact))
                return exact;
            // Under the invariant culture, slash forms put the month first, so "3/5/2024" is 5
            // March.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
                return result;
            return null;
        }

        public static DateTime Convert2DateTime(this string value)
        {
            // Empty or unparsable text yields DateTime.MinValue.
            return Convert2DateTime(value, DateTime.MinValue);
        }

        public static DateTime Convert2DateTime(this string value, DateTime defaultValue)
        {
            return ParseDateTime(value) ?? defaultValue;
        }

        public static string SafeToString(this object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// 按名称（不区分大小写）或数值解析枚举，失败返回缺省值。
        /// </summary>
        public static T ParseEnum<T>(this string value, T defaultValue) where T : struct
        {
            // IsDefined rejects numbers that are not declared members. So "99" gives the default
            // even though TryParse accepts it, and flag combinations such as "A, B" are rejected
            // too.
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out T result) && Enum.IsDefined(typeof(T), result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// 取枚举值上的Description特性，没有时返回枚举名。
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
                return string.Empty;
            // Looks up the field named after the value. A value with no such field, such as an
            // undeclared number, falls back to its ToString text.
            var field = value.GetType().GetField(value.ToString());
            if (field == null)
                return value.ToString();
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
