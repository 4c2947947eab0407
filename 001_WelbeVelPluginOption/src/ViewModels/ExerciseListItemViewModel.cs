/*
 * Represents one row of an option list whose exercise price is a grid cell, set up for display
 * through column attributes. The constructor creates that cell, and SetStockBaseValue later pushes
 * the ExerciseDigit precision into every DataGridExCell property it finds by reflection.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelbeVel.Frameworks;
using WelbeVel.Model;

namespace WelbeVel.Plugin.Option.ViewModels
{
    public class ExerciseListItemViewModel : NotifyPropertyChanged
    {
        public ExerciseListItemViewModel()
        {
            // Creates a fresh cell here, so ExercisePrice is non-null as soon as the row exists.
            NewValues();
        }

        private int _row;

        [ColumnIgnore]
        public int Row
        {
            get { return _row; }
            set { Set(ref _row, value); }
        }

        [ColumnIgnore]

        public int ExerciseDigit
        {
            get { return _exerciseDigit; }
            set { Set(ref _exerciseDigit, value); }
        }

        private DataGridExCell _exercisePrice;

        [DisplayName("行权价")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "ExerciseDigit", NullText = "- -")]
        public DataGridExCell ExercisePrice
        {
            get { return _exercisePrice; }
            set { Set(ref _exercisePrice, value); }
        }

        /// <summary>
        /// Starts at 2, the same digit count that NewValues passes to the cell.
        /// </summary>
        private int _exerciseDigit = 2;

        public void NewValues()
        {
            ExercisePrice = new DataGridExCell("", "ExerciseDigit", 2, "--", false, false);
        }

        public void SetStockBaseValue()
        {
            // Reflection finds each public DataGridExCell property, so a new cell property needs
            // no change here.
            foreach (var property in GetType().GetProperties().Where(x => x.PropertyType == typeof(DataGridExCell)).ToArray())
            {
                var propertyValue = (DataGridExCell)property.GetValue(this, null);
                // Skips any cell property that has been set to null.
                if (propertyValue != null)
                {
                    // Passes the current ExerciseDigit to each cell, so setting it to 3 gives
                    // every cell's display format the value 3.
                    propertyValue.SetDisplayFormat(ExerciseDigit);
                }
            }
        }
    }
}
