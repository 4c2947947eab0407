namespace WelbeVel.Model
{
    /// <summary>
    /// 证券大类，决定行情对象的类型。
    /// </summary>
    public enum StockCategory
    {
        Option
    }
}
