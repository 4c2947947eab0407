namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// 2965返回
    /// </summary>
    public class Tcp2965Response
    {
        /// <summary>
        /// 个板数
        /// </summary>
        public sbyte Numb { get; set; }
    }
}
