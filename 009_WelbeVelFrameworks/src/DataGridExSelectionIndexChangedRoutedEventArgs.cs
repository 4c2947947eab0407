/*
 * Carries the Row number of the newly selected row; only the constructor sets it, and it stays
 * read-only afterwards.
 */
using System.Windows;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 选中行变化：SelectionRowIndex为选中行的行号（行视图模型的Row）。
    /// </summary>
    public class DataGridExSelectionIndexChangedRoutedEventArgs : RoutedEventArgs
    {
        public DataGridExSelectionIndexChangedRoutedEventArgs(RoutedEvent routedEvent, object source, int selectionRowIndex)
            : base(routedEvent, source)
        {
            SelectionRowIndex = selectionRowIndex;
        }

        public int SelectionRowIndex { get; }
    }
}
