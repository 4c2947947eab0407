/*
 * Watch-list entry with three unvalidated strings: code, name and spell.
 */
namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询自选股中的自选股条目。
    /// </summary>
    public class StopWatchItems
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Spell { get; set; }
    }
}
