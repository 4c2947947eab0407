/*
 * Base for quote grid rows: properties raise change notifications through Caliburn's Set, and
 * SetStockBaseValue pushes the row's code, price digits and base value into every cell property
 * found by reflection on the runtime type.
 */
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using WelbeVel.Model;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 行情表格一行的视图模型基类：行号、证券、价格精度、涨跌基准值与最新价单元格。
    /// </summary>
    public abstract class DGListItemViewModelBase : PropertyChangedBase
    {
        private int row;
        private string stockLabel;
        private string stockDisplayCode;
        private string stockName;
        private int decimalDigit;
        private DataGridExCell newPrice;

        /// <summary>
        /// 在整个列表中的行号，从1起。
        /// </summary>
        public int Row
        {
            get { return row; }
            set { Set(ref row, value); }
        }

        public string StockLabel
        {
            get { return stockLabel; }
            set { Set(ref stockLabel, value); }
        }

        public string StockDisplayCode
        {
            get { return stockDisplayCode; }
            set { Set(ref stockDisplayCode, value); }
        }

        public string StockName
        {
            get { return stockName; }
            set { Set(ref stockName, value); }
        }

        public int DecimalDigit
        {
            get { return decimalDigit; }
            set { Set(ref decimalDigit, value); }
        }

        /// <summary>
        /// 涨跌比较的基准值（昨收），由SetStockBaseValue设置。
        /// </summary>
        public decimal? BaseValue { get; set; }

        public DataGridExCell NewPrice
        {
            get { return newPrice; }
            set { Set(ref newPrice, value); }
        }

        /// <summary>
        /// 设基准值，并让本行全部单元格采用当前的价格精度；以"BaseValue"为基准的单元格取得该基准值，
        /// 其它单元格只记下本行证券代码。没有证券代码时不做任何事。
        /// </summary>
        public void SetStockBaseValue(decimal? baseValue)
        {
            if (string.IsNullOrEmpty(StockLabel))
                return;
            BaseValue = baseValue;
            // Reflection covers public properties of the actual subclass whose declared type is
            // exactly DataGridExCell, so cells added by derived rows are included.
            foreach (PropertyInfo property in GetType().GetProperties().Where(p => p.PropertyType == typeof(DataGridExCell)))
            {
                // Properties still null are skipped.
                if (!(property.GetValue(this, null) is DataGridExCell cell))
                    continue;
                // Call after DecimalDigit is set; each cell takes the digit value current at this
                // moment.
                cell.SetDisplayFormat(DecimalDigit);
                // The match is on the exact string "BaseValue"; cells naming any other base
                // property get only their Id set.
                if (cell.BaseValueProperty == "BaseValue")
                    cell.SetBaseValue(StockLabel, BaseValue);
                else
                    cell.Id = StockLabel;
            }
        }
    }
}
