/*
 * Ascending is 0, so an unset sort value means ascending.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 列表查询的排序方式（协议中的一字节码：0升序，1降序）。
    /// </summary>
    public enum SortTypeEnum
    {
        Ascending = 0,
        Descending = 1
    }
}
