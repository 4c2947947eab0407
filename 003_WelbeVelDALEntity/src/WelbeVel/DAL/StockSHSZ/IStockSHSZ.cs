namespace WelbeVel.DAL.StockSHSZ
{
    /// <summary>
    /// 沪深股票服务。其实现继承通用行情服务，本身不增加成员。
    /// </summary>
    public interface IStockSHSZ
    {
    }
}
