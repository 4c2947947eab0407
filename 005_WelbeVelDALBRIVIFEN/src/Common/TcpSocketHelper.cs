/*
 * Converts between .NET values and the byte layout used on the TCP link, in both directions.
 * Encoding goes through ValueToBytes, which picks a layout from the value's runtime type name, and
 * TcpMsgToByte uses it to build a whole message frame. Decoding is done by the BTo* readers: each
 * takes a byte array and a ref index, reads at that index and moves the index past what it
 * consumed, so callers chain them to walk a message field by field. BToObject and BToListObject
 * drive those readers by reflection from a list of property names. Numbers use BitConverter's
 * platform byte order, strings and arrays carry a 2-byte length or count prefix, and reader
 * failures surface as SocketResolutionException.
 */
using WelbeVel.Base.Exceptions;
using WelbeVel.Base.Log;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// Socket 相关静态方法
    /// </summary>
    public static class TcpSocketHelper
    {
        #region 转换为C#变成byte的方法 

        /// <summary>
        /// char转换为byte，失败返回默认值
        /// </summary>
        /// <param name="v"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public static byte ValueToByte(char v, byte defaultResult = 0)
        {
            // Only the first byte of the char's UTF-8 form is returned. 'A' gives 65, while a char
            // that needs several UTF-8 bytes yields just its lead byte.
            try
            {
                return Encoding.UTF8.GetBytes(new char[] { v })[0];
            }
            catch (Exception)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// int转换为byte，失败返回默认值
        /// </summary>
        /// <param name="v"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public static byte ValueToByte(int v, byte defaultResult = 0)
        {
            try
            {
                // Convert.ToByte throws OverflowException outside 0..255, and the catch turns that
                // into defaultResult. Example: 255 gives 255, while 256 or -1 give defaultResult.
                return Convert.ToByte(v);
            }
            catch (Exception)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// C#变成byte的方法 
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static byte[] ValueToBytes(object v)
        {
            // A null value is encoded as the empty string, that is, a 2-byte length of 0 and no
            // text.
            if (v == null)
            {
                v = "";
            }
            List<byte> sendBytes = new List<byte>();
            // Dispatch uses the lowercased CLR type name, so Int16 becomes int16 and String[]
            // becomes string[]. Any type not listed, such as Single or Boolean, falls through
            // every case and yields an empty array.
            switch (v.GetType().Name.ToLower())
            {
                case "string":
                    byte[] bSrt = System.Text.Encoding.UTF8.GetBytes((string)v);
                    // The layout is a 2-byte length counting UTF-8 bytes, not characters, followed
                    // by those bytes. On a little-endian machine "ab" becomes 02 00 61 62. The
                    // short cast keeps only the low 16 bits of the length. BToString reads this
                    // same layout back.
                    byte[] sendAttr = BitConverter.GetBytes((short)bSrt.Length);
                    sendBytes.AddRange(sendAttr);
                    sendBytes.AddRange(bSrt);
                    break;
                case "char":
                    // A char is written as its full UTF-8 form, one to three bytes, with no length
                    // prefix. BToChar reads back exactly one byte.
                    byte[] bChar = Encoding.UTF8.GetBytes(new char[] { (char)v });
                    sendBytes.AddRange(bChar);
                    break;
                case "int16":
                    byte[] bShort = BitConverter.GetBytes((short)v);
                    sendBytes.AddRange(bShort);
                    break;
                case "uint16":
                    byte[] bUShort = BitConverter.GetBytes((ushort)v);
                    sendBytes.AddRange(bUShort);
                    break;
                case "int32":
                    byte[] bInt = BitConverter.GetBytes((int)v);
                    sendBytes.AddRange(bInt);
                    break;
                case "uint32":
                    byte[] bUint = BitConverter.GetBytes((uint)v);
                    sendBytes.AddRange(bUint);
                    break;
                case "int64":
                    byte[] bLong = BitConverter.GetBytes((long)v);
                    sendBytes.AddRange(bLong);
                    break;
                case "uint64":
                    byte[] bULong = BitConverter.GetBytes((ulong)v);
                    sendBytes.AddRange(bULong);
                    break;
                case "byte":
                    sendBytes.Add((byte)v);
                    break;
                case "string[]":
                    string[] vArr = ((string[])v);
                    // A string array gets a 2-byte element count, then each element in the string
                    // layout above, and BToStringArray reverses this.
                    byte[] sendArrAttr = BitConverter.GetBytes((short)vArr.Length);
                    sendBytes.AddRange(sendArrAttr);
                    for (int i = 0; i < vArr.Length; i++)
                    {
                        byte[] bArrSrt = ValueToBytes(vArr[i]);
                        sendBytes.AddRange(bArrSrt);
                    }
                    break;
                case "int32[]":
                    int[] vIntArr = ((int[])v);
                    // An int array gets a 2-byte count and then 4 bytes per element, so {1, 2}
                    // takes 2 + 8 = 10 bytes. BToIntArray reads it back.
                    sendArrAttr = BitConverter.GetBytes((short)vIntArr.Length);
                    sendBytes.AddRange(sendArrAttr);
                    for (int i = 0; i < vIntArr.Length; i++)
                    {
                        byte[] bArrInt = BitConverter.GetBytes((int)vIntArr[i]);
                        sendBytes.AddRange(bArrInt);
                    }
                    break;
            }
            return sendBytes.ToArray();
        }

        #endregion

        #region Tcp请求转换为Byte

        /// <summary>
        /// Tcp请求转换为Byte
        /// </summary>
        /// <param name="tcpSocketMsg"></param>
        /// <returns></returns>
        public static byte[] TcpMsgToByte(TcpSocketMsg tcpSocketMsg)
        {
            List<byte> tcpMsgByte = new List<byte>();
            try
            {
                // The frame order is RequestId (1 byte), ServiceId, MsgAttrs, a 2-byte content
                // length, then the content bytes. ServiceId and MsgAttrs are sized by ValueToBytes
                // from their runtime types.
                tcpMsgByte.Add(tcpSocketMsg.RequestId);
                tcpMsgByte.AddRange(ValueToBytes(tcpSocketMsg.ServiceId));
                tcpMsgByte.AddRange(ValueToBytes(tcpSocketMsg.MsgAttrs));
                // A null body is sent as length 0 with nothing after it, which is the same on the
                // wire as an empty array.
                if (tcpSocketMsg.RequestContent == null)
                {
                    tcpMsgByte.AddRange(ValueToBytes((short)0));
                }
                else
                {
                    tcpMsgByte.AddRange(ValueToBytes((short)tcpSocketMsg.RequestContent.Length));
                    tcpMsgByte.AddRange(tcpSocketMsg.RequestContent);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the frame becomes an Exception with a fixed message,
                // and no partial bytes are returned.
                throw new Exception("请求报文组装失败");
            }
            return tcpMsgByte.ToArray();
        }

        #endregion

        #region byte转换为C#变成byte

        /// <summary>
        /// byte转换为C#变成String
        /// </summary>
        /// <param name="bytes">byte数组</param>
        /// <param name="index">读取位置</param>
        /// <param name="isIntDataCount">数据继续话是否用int；默认false</param>
        /// <returns></returns>
        public static string BToString(byte[] bytes, ref int index, bool isIntDataCount = false)
        {
            try
            {
                // Reads a 2-byte byte count at index, decodes that many UTF-8 bytes just after it,
                // and advances index by 2 plus the count. Example: bytes 02 00 61 62 at index 0
                // give "ab" and leave index at 4. A count that runs past the array, or a negative
                // one, throws, and the exception is rethrown as SocketResolutionException.
                short ilen = BitConverter.ToInt16(bytes, index);
                string strTemp = Encoding.UTF8.GetString(bytes, index + 2, ilen);
                index += (2 + ilen);
                return strTemp;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToString" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte1  SByte
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static SByte BToSByte(byte[] bytes, ref int index)
        {
            try
            {
                // The byte is reinterpreted without a range check, so 255 reads as -1.
                SByte byteValue = (SByte)bytes[index];
                index += 1;
                return byteValue;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToSByte" + " Error:" + ex.Message);
            }
        }


        /// <summary>
        ///  byte转换为C#变成Byte
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Byte BToByte(byte[] bytes, ref int index)
        {
            try
            {
                Byte byteValue = bytes[index];
                index += 1;
                return byteValue;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToByte" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成char
        /// </summary>
        /// <returns></returns>
        public static char BToChar(byte[] bytes, ref int index)
        {
            try
            {
                // Exactly one byte is decoded and index moves by 1. This matches ValueToBytes only
                // for characters whose UTF-8 form is a single byte.
                char i = Encoding.UTF8.GetChars(bytes, index, 1)[0];
                index += 1;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToChar" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成short
        /// </summary>
        /// <returns></returns>
        public static short BToShort(byte[] bytes, ref int index)
        {
            try
            {
                // The fixed-size readers advance index by the width they read: 2, 4 or 8 bytes.
                // Reading past the end makes BitConverter throw, and the exception is rethrown as
                // SocketResolutionException.
                short i = BitConverter.ToInt16(bytes, index);
                index += 2;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToShort" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成ushort
        /// </summary>
        /// <returns></returns>
        public static ushort BToUShort(byte[] bytes, ref int index)
        {
            try
            {
                ushort i = BitConverter.ToUInt16(bytes, index);
                index += 2;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToUShort" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成int
        /// </summary>
        /// <returns></returns>
        public static int BToInt(byte[] bytes, ref int index)
        {
            try
            {
                int i = BitConverter.ToInt32(bytes, index);
                index += 4;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToInt" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成uint
        /// </summary>
        /// <returns></returns>
        public static uint BToUInt(byte[] bytes, ref int index)
        {
            try
            {
                uint i = BitConverter.ToUInt32(bytes, index);
                index += 4;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToUInt" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成long
        /// </summary>
        /// <returns></returns>
        public static long BToLong(byte[] bytes, ref int index)
        {
            try
            {
                long i = BitConverter.ToInt64(bytes, index);
                index += 8;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToLong" + " Error:" + ex.Message);
            }
        }
        /// <summary>
        /// C#变成ulong
        /// </summary>
        /// <returns></returns>
        public static ulong BToULong(byte[] bytes, ref int index)
        {
            try
            {
                ulong i = BitConverter.ToUInt64(bytes, index);
                index += 8;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToLong" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成float
        /// </summary>
        /// <returns></returns>
        public static float BToFloat(byte[] bytes, ref int index)
        {
            try
            {
                float i = BitConverter.ToSingle(bytes, index);
                index += 4;
                return i;
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToFloat" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成List<String>
        /// </summary>
        /// <returns></returns>
        public static string[] BToStringArray(byte[] bytes, ref int index, bool isIntDataCount = false)
        {
            try
            {
                List<string> arrs = new List<string>();
                // A 2-byte count precedes the strings, and a count of zero or below yields an
                // empty array. Each element is read by BToString, so index ends just past the last
                // string.
                int itemCount = BToShort(bytes, ref index);
                while (itemCount > 0)
                {
                    itemCount = itemCount - 1;
                    arrs.Add(BToString(bytes, ref index));
                }
                return arrs.ToArray();
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToStringArray" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成List<int>
        /// </summary>
        /// <returns></returns>
        public static int[] BToIntArray(byte[] bytes, ref int index, bool isIntDataCount = false)
        {
            try
            {
                List<int> arrs = new List<int>();
                // The same count prefix as BToStringArray is followed by 4 bytes per element, so a
                // count of 3 consumes 2 + 12 bytes.
                int itemCount = BToShort(bytes, ref index);
                while (itemCount > 0)
                {
                    itemCount = itemCount - 1;
                    arrs.Add(BToInt(bytes, ref index));
                }
                return arrs.ToArray();
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToIntArray" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte转换为C#变成Nullablelong
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static long? BToNullableLong(byte[] bytes, ref int index)
        {
            try
            {
                byte[] bNLongTemp = new byte[8];
                // The 8 bytes are copied out so they can be compared with the marker pattern in
                // bEmpty. Array.Copy throws when fewer than 8 bytes remain.
                Array.Copy(bytes, index, bNLongTemp, 0, 8);
                byte[] bEmpty = { 0, 0, 0, 0, 0, 0, 0, 128 };
                // That exact 8-byte pattern is returned as null, and any other 8 bytes are read as
                // a long. Index moves by 8 in both cases, so the next field lines up either way.
                if (bNLongTemp.SequenceEqual(bEmpty))
                {
                    index += 8;
                    return null;
                }
                else
                {
                    long? retn = BitConverter.ToInt64(bytes, index);
                    index += 8;
                    return retn;
                }
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToNullableLong" + " Error:" + ex.Message);
            }
        }

        /// <summary>
        /// byte 转 List<T>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="po"></param>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static List<T> BToListObject<T>(string[] po, byte[] bytes, ref int index, bool isIntDataCount = false)
        {
            List<T> ts = new List<T>();
            try
            {
                // When no bytes remain at index, the count is not read and an empty list is
                // returned, so a list absent from the end of a message decodes as empty.
                if (bytes != null && bytes.Length - index > 0)
                {
                    // The item count is 4 bytes when isIntDataCount is set, otherwise 2. The items
                    // then follow back to back, each laid out as po describes.
                    int count = isIntDataCount ? BToInt(bytes, ref index) : BToShort(bytes, ref index);
                    for (int j = 1; j <= count; j++)
                    {
                        // A fresh T is created for each item through Activator, which needs a
                        // public parameterless constructor.
                        T t = (T)Activator.CreateInstance(typeof(T));
                        //如果对象包含Seq赋值
                        if (t.GetType().GetProperty("Seq") != null)
                        {
                            // Seq gets the item's 1-based position, so the third item has Seq 3.
                            // SetValue is given an int, so a Seq property of another type throws
                            // and aborts the whole list.
                            t.GetType().GetProperty("Seq").SetValue(t, j);
                        }
                        // Any parse error ends the loop and is passed on to the caller as a
                        // SocketResolutionException.
                        ts.Add(BToObject<T>(t, po, bytes, ref index));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToListObject" + " Error:" + ex.Message);
            }

            return ts;
        }

        /// <summary>
        /// db转换为C#变成object 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="po">T属性＋‘|’＋属性类型</param>
        /// <param name="bytes">二进制转换对象</param>
        /// <param name="index">二进制开始位置</param>
        /// <returns></returns>
        public static T BToObject<T>(T t, string[] po, byte[] bytes, ref int index, bool isIntDataCount = false)
        {
            // Null or empty input returns t untouched and leaves index where it was. This overload
            // catches nothing, and its errors are wrapped as SocketResolutionException by the
            // other BToObject overload and by BToListObject.
            if (bytes != null && bytes.Length > 0)
            {
                for (int i = 0; i < po.Length; i++)
                {
                    string propertiesType = string.Empty;
                    string[] poSplit = po[i].Split('|');
                    // An entry without '|' takes its type from the property itself, lowercased:
                    // Int32 gives int32 and Single gives single. A long? property's type name is
                    // Nullable`1, which matches no case, so such a property must be listed with an
                    // explicit type, as in "Amount|int64?". An entry with more than one '|' keeps
                    // an empty type and reaches the default branch.
                    if (poSplit.Length == 1)
                    {
                        propertiesType = t.GetType().GetProperty(po[i]).PropertyType.Name.ToLower();
                    }
                    else if (poSplit.Length == 2)
                    {
                        propertiesType = poSplit[1];
                    }
                    // Fields are read in the order po lists them, each reader moving index on, so
                    // po must follow the wire order exactly.
                    switch (propertiesType)
                    {
                        case "sbyte":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToSByte(bytes, ref index));
                            break;
                        case "byte":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToByte(bytes, ref index));
                            break;
                        case "string":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToString(bytes, ref index, isIntDataCount));
                            break;
                        case "char":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToChar(bytes, ref index));
                            break;
                        case "int16":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToShort(bytes, ref index));
                            break;
                        case "uint16":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToUShort(bytes, ref index));
                            break;
                        case "int32":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToInt(bytes, ref index));
                            break;
                        case "uint32":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToUInt(bytes, ref index));
                            break;
                        case "int64":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToLong(bytes, ref index));
                            break;
                        case "uint64":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToULong(bytes, ref index));
                            break;
                        case "single":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToFloat(bytes, ref index));
                            break;
                        case "string[]":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToStringArray(bytes, ref index, isIntDataCount));
                            break;
                        case "int32[]":
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToIntArray(bytes, ref index, isIntDataCount));
                            break;
                        case "int64?":
                            // Every case looks up the property by poSplit[0], the name part of the
                            // entry.
                            t.GetType().GetProperty(poSplit[0]).SetValue(t, BToNullableLong(bytes, ref index));
                            break;
                        default:
                            // An unlisted type is only logged: no bytes are consumed and index
                            // stays put, so the next entry reads from the same position. A name
                            // not found on T makes GetProperty return null, which throws here or
                            // in the matching case above.
                            Logger.Error("Btye转换:" + t.GetType().GetProperty(poSplit[0]).PropertyType.Name + "未定义", null);
                            break;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// db转换为C#变成object 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="po">T属性＋‘|’＋属性类型</param>
        /// <param name="bytes">二进制转换对象</param>
        /// <param name="index">二进制开始位置</param>
        /// <returns></returns>
        public static T BToObject<T>(string[] po, byte[] bytes, ref int index)
        {

            // Any parse error is passed on to the caller as a SocketResolutionException.
            T t = (T)Activator.CreateInstance(typeof(T));
            // T is constructed before this try, so an exception from T's constructor reaches the
            // caller unwrapped.
            try
            {
                t = BToObject<T>(t, po, bytes, ref index);
            }
            catch (Exception ex)
            {
                throw new SocketResolutionException("BToObject" + " Error:" + ex.Message);
            }

            return t;
        }

        #endregion

        #region 其他

        /// <summary>
        /// MsgAttrModel转byte（0,1）
        /// </summary>
        /// <returns></returns>
        public static short MsgAttrToShort(MsgAttrModel attr)
        {
            // Each flag becomes "1" or "0", since 0 + "" is the string "0". The seven characters
            // are joined with IsLogClientRequest first and parsed in base 2, so IsLogClientRequest
            // has bit value 64 and IsUserId bit value 1. Example: with only IsZipCompress and
            // IsUserId set, the string is "0000101", which gives 5.
            return Convert.ToInt16((attr.IsLogClientRequest ? "1" : 0 + "")
                   + (attr.IsServicePush ? "1" : 0 + "")
                   + (attr.IsUserIp ? "1" : 0 + "")
                   + (attr.IsIntDataCount ? "1" : 0 + "")
                   + (attr.IsZipCompress ? "1" : 0 + "")
                   + (attr.IsBrivifenBitCompress ? "1" : 0 + "")
                   + (attr.IsUserId ? "1" : 0 + ""), 2);
        }

        /// <summary>
        /// ShorttoMsgAttrModel
        /// </summary>
        /// <param name="msgAttr"></param>
        /// <returns></returns>
        public static MsgAttrModel BToMsgAttrModel(short msgAttr)
        {
            MsgAttrModel msgAttrModel = new MsgAttrModel();
            // The short is written as 16 binary digits padded on the left, so index 15 is the
            // lowest bit and index 9 the bit of value 64, which reverses MsgAttrToShort. Higher
            // bits, such as the 4096 bit that onMessage tests, are ignored here. Example: 5 gives
            // "0000000000000101", which sets IsUserId and IsZipCompress.
            string msgBin = Convert.ToString(msgAttr, 2).PadLeft(16, '0');
            msgAttrModel.IsUserId = (msgBin[15] == '1');
            msgAttrModel.IsBrivifenBitCompress = (msgBin[14] == '1');
            msgAttrModel.IsZipCompress = (msgBin[13] == '1');
            msgAttrModel.IsIntDataCount = (msgBin[12] == '1');
            msgAttrModel.IsUserIp = (msgBin[11] == '1');
            msgAttrModel.IsServicePush = (msgBin[10] == '1');
            msgAttrModel.IsLogClientRequest = (msgBin[9] == '1');
            return msgAttrModel;
        }

        #endregion
    }
}
