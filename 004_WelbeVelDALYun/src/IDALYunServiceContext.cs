/*
 * Groups the connection, indicator and stock-pool service interfaces behind one context with an
 * initialization call.
 */
using WelbeVel.DALYun.Indicator;
using WelbeVel.DALYun.YunBase;
using WelbeVel.DALYun.StockPool;

namespace WelbeVel.DALYun
{
    public interface IDALYunServiceContext
    {
        void InitServiceContext();

        IYunBase YunBase { get; }

        IIndicator Indicator { get; }

        IStockPool StockPool { get; }
    }
}
