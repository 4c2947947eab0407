namespace WelbeVel.Model
{
    /// <summary>
    /// 列表查询的排序方式（协议中的一字节码）。
    /// </summary>
    public enum SortTypeEnum
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
