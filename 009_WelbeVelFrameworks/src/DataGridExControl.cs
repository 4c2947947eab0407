/*
 * Extends DataGrid as a read-only, single-selection grid. Columns come from ColumnSource when it
 * has entries and the items are a generic collection; otherwise WPF auto-generation runs and
 * OnAutoGeneratingColumn shapes each column from the Column* attributes on the row type. Both
 * paths build through CreateColumn, so binding rules are the same either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WelbeVel.Model;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 行情表格。列取自ColumnSource（成员路径到列头），没有时按行视图模型属性上的特性生成；
    /// DataGridExCell列显示其Text。选中行变化时发出DataGridExSelectionIndexChanged，带选中行的Row。
    /// 排序由视图模型向服务端查询，表格自身不排序。行集合允许在其它线程上修改。
    /// </summary>
    public class DataGridExControl : DataGrid, IDataGridExControl
    {
        /// <summary>
        /// Bubbles, so a parent can handle it; the handler type is plain RoutedEventHandler, so
        /// handlers cast the args to read SelectionRowIndex.
        /// </summary>
        public static readonly RoutedEvent DataGridExSelectionIndexChangedEvent = EventManager.RegisterRoutedEvent(
            "DataGridExSelectionIndexChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DataGridExControl));

        /// <summary>
        /// Changing ColumnSource rebuilds columns at once through the metadata callback; the null
        /// default leaves auto-generation in charge.
        /// </summary>
        public static readonly DependencyProperty ColumnSourceProperty = DependencyProperty.Register(
            "ColumnSource", typeof(IEnumerable<KeyValuePair<string, string>>), typeof(DataGridExControl),
            new PropertyMetadata(null, (d, e) => ((DataGridExControl)d).BuildColumns()));

        public DataGridExControl()
        {
            IsReadOnly = true;
            SelectionMode = DataGridSelectionMode.Single;
        }

        public event RoutedEventHandler DataGridExSelectionIndexChanged
        {
            add { AddHandler(DataGridExSelectionIndexChangedEvent, value); }
            remove { RemoveHandler(DataGridExSelectionIndexChangedEvent, value); }
        }

        /// <summary>
        /// 列定义：键为行视图模型的成员路径，值为列头。
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ColumnSource
        {
            get { return (IEnumerable<KeyValuePair<string, string>>)GetValue(ColumnSourceProperty); }
            set { SetValue(ColumnSourceProperty, value); }
        }

        /// <summary>
        /// 满足条件的总行数（可多于当前页）。
        /// </summary>
        public int ItemCount { get; set; }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Registers the new collection so WPF accepts change notifications raised off the UI
            // thread instead of throwing NotSupportedException.
            if (newValue != null)
                BindingOperations.EnableCollectionSynchronization(newValue, new object());
            base.OnItemsSourceChanged(oldValue, newValue);
            BuildColumns();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Reads a property named Row by reflection; a row without it, or an empty selection,
            // gives null and no event.
            object row = SelectedItem?.GetType().GetProperty("Row")?.GetValue(SelectedItem);
            // Only a boxed int passes: Row = 7 raises SelectionRowIndex 7, while a long or string
            // Row raises nothing.
            if (row is int rowIndex)
                RaiseEvent(new DataGridExSelectionIndexChangedRoutedEventArgs(DataGridExSelectionIndexChangedEvent, this, rowIndex));
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            eventArgs.Handled = true;
            // Toggles from the clicked column's current arrow: none or descending becomes
            // ascending, ascending becomes descending, so clicks go ascending, descending,
            // ascending.
            var direction = eventArgs.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            foreach (var column in Columns)
                column.SortDirection = null;
            eventArgs.Column.SortDirection = direction;
            base.OnSorting(eventArgs);
        }

        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            base.OnAutoGeneratingColumn(e);
            // Looks the property up on the descriptor's component type; a descriptor of another
            // kind or a missing property yields null and the column is cancelled.
            var property = (e.PropertyDescriptor as PropertyDescriptor)?.ComponentType.GetProperty(e.PropertyName);
            if (property == null || property.GetCustomAttribute<ColumnIgnoreAttribute>() != null)
            {
                e.Cancel = true;
                return;
            }
            // Header uses DisplayNameAttribute when present, else the property name; this column
            // replaces the one WPF generated.
            var column = CreateColumn(property, property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? e.PropertyName);
            var binding = property.GetCustomAttribute<ColumnBindingAttribute>();
            if (binding?.StringFormat != null && property.PropertyType != typeof(DataGridExCell))
                ((Binding)column.Binding).StringFormat = binding.StringFormat;
            string width = property.GetCustomAttribute<ColumnWidthAttribute>()?.Width;
            if (width != null)
                column.Width = (DataGridLength)new DataGridLengthConverter().ConvertFromInvariantString(width);
            var sort = property.GetCustomAttribute<ColumnCanUserSortAttribute>();
            if (sort != null)
                column.CanUserSort = sort.CanUserSort;
            e.Column = column;
        }

        private void BuildColumns()
        {
            var columnSource = ColumnSource?.ToList();
            // Item type is the first generic argument of the source's own type, e.g. Row for
            // ObservableCollection<Row>; an array or a non-generic subclass gives null and the
            // method returns.
            Type itemType = ItemsSource?.GetType().GetGenericArguments().FirstOrDefault();
            if (columnSource == null || columnSource.Count == 0 || itemType == null)
                return;
            // Once explicit columns are built, AutoGenerateColumns stays false; a later empty or
            // null ColumnSource returns early above and leaves these columns in place.
            AutoGenerateColumns = false;
            Columns.Clear();
            foreach (var pair in columnSource)
            {
                // Keys naming no property are skipped silently; the other columns keep
                // ColumnSource order.
                PropertyInfo property = itemType.GetProperty(pair.Key);
                if (property != null)
                    Columns.Add(CreateColumn(property, pair.Value));
            }
        }

        private static DataGridTextColumn CreateColumn(PropertyInfo property, string header)
        {
            // Price of type DataGridExCell binds "Price.Text" but sorts by "Price"; other types
            // bind and sort by the name itself.
            string path = property.PropertyType == typeof(DataGridExCell) ? property.Name + ".Text" : property.Name;
            return new DataGridTextColumn { Header = header, Binding = new Binding(path), SortMemberPath = property.Name };
        }
    }
}
