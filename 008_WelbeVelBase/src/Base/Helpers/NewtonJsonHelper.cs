/*
 * JSON helpers that call JsonConvert with its default settings, so names and formatting follow
 * Newtonsoft defaults.
 */
using Newtonsoft.Json;

namespace WelbeVel.Base.Helpers
{
    /// <summary>
    /// JSON序列化，基于Newtonsoft.Json。
    /// </summary>
    public static class NewtonJsonHelper
    {
        public static string ToJson(this object value)
        {
            // A null value serializes to the text "null".
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// 空串或null返回类型缺省值；格式错误时抛出JsonException。
        /// </summary>
        public static T ToObject<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return default(T);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
