/*
 * Generic HTTP reply envelope: code and msg, with the payload of type T in data or result.
 */
namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// http 返回值
    /// </summary>
    public class HttpResponse<T>
    {
        public string code { get; set; }

        public string msg { get; set; }

        public T data { get; set; }

        public T result { get; set; }
    }
}
