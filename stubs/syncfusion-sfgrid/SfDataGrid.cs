// Stand-in for Syncfusion's SfDataGrid (namespaces Syncfusion.UI.Xaml.Grid, .Grid.Helpers and
// Syncfusion.Data), written from the list dialogs of Dialogs (FrmRelations and its FrmListe*
// subclasses). It is WPF's DataGrid: the columns are DataGrid text columns bound to their
// MappingName, the search filters or selects the rows whose cells hold the text, and a double-click
// position resolves to the row's record through the grid's own view.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Grid")]

namespace Syncfusion.UI.Xaml.Grid
{
    public enum GridSelectionMode { Single, Extended }

    public enum GridLengthUnitType { Auto }

    public class GridItemsSourceChangedEventArgs : EventArgs
    {
    }

    public class SfDataGrid : Helpers.VisualContainer
    {
        public SfDataGrid()
        {
            SearchHelper = new SearchHelper(this);
        }

        /// <summary>Sorting by a click on a column header.</summary>
        public bool AllowSorting
        {
            get { return CanUserSortColumns; }
            set { CanUserSortColumns = value; }
        }

        public bool AllowFiltering { get; set; }

        public bool ShowGroupDropArea { get; set; }

        public GridLengthUnitType ColumnSizer { get; set; }

        public SearchHelper SearchHelper { get; }

        /// <summary>The rows in their shown order; null until the grid has an items source.</summary>
        public GridView View { get; private set; }

        public new ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public new GridSelectionMode SelectionMode
        {
            get { return base.SelectionMode == DataGridSelectionMode.Single ? GridSelectionMode.Single : GridSelectionMode.Extended; }
            set { base.SelectionMode = value == GridSelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended; }
        }

        public event EventHandler<GridItemsSourceChangedEventArgs> ItemsSourceChanged;

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            View = newValue == null ? null : new GridView(Items);
            ItemsSourceChanged?.Invoke(this, new GridItemsSourceChangedEventArgs());
        }

        /// <summary>Columns are generated only while none were added by code.</summary>
        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Cancel = Columns.OfType<GridColumn>().Any();
            base.OnAutoGeneratingColumn(e);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectedItems.Clear();
            foreach (object item in base.SelectedItems)
            {
                SelectedItems.Add(item);
            }
        }

        /// <summary>The text of a row's cell, read along the column's MappingName.</summary>
        internal static string CellText(object row, GridColumn column)
        {
            object value = row;
            foreach (string name in (column.MappingName ?? string.Empty).Split('.'))
            {
                value = value == null ? null : TypeDescriptor.GetProperties(value)[name]?.GetValue(value);
            }
            return value?.ToString() ?? string.Empty;
        }
    }

    /// <summary>A column bound to the property path in MappingName, or to DisplayBinding when set.</summary>
    public class GridColumn : DataGridTextColumn
    {
        private string mappingName;
        private BindingBase displayBinding;

        public string HeaderText
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public string MappingName
        {
            get { return mappingName; }
            set
            {
                mappingName = value;
                SortMemberPath = value;
                if (displayBinding == null)
                {
                    Binding = CreateBinding();
                }
            }
        }

        public BindingBase DisplayBinding
        {
            get { return displayBinding; }
            set
            {
                displayBinding = value;
                Binding = value ?? CreateBinding();
            }
        }

        public bool AllowSorting
        {
            get { return CanUserSort; }
            set { CanUserSort = value; }
        }

        public bool IsHidden
        {
            get { return Visibility != Visibility.Visible; }
            set { Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }

        public new double Width
        {
            get { return base.Width.DisplayValue; }
            set { base.Width = new DataGridLength(value); }
        }

        protected virtual Binding CreateBinding()
        {
            return new Binding(mappingName) { Mode = BindingMode.OneWay };
        }
    }

    public class GridTextColumn : GridColumn
    {
    }

    public class GridNumericColumn : GridColumn
    {
        private int numberDecimalDigits = 2;

        public int NumberDecimalDigits
        {
            get { return numberDecimalDigits; }
            set
            {
                numberDecimalDigits = value;
                if (DisplayBinding == null)
                {
                    Binding = CreateBinding();
                }
            }
        }

        protected override Binding CreateBinding()
        {
            Binding binding = base.CreateBinding();
            binding.StringFormat = "N" + numberDecimalDigits;
            return binding;
        }
    }

    /// <summary>Finds text in the grid's cells: as a filter of the rows, or by selecting the next row.</summary>
    public class SearchHelper
    {
        private readonly SfDataGrid grid;

        public SearchHelper(SfDataGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>With filtering, Search shows only the matching rows; without, it selects the first.</summary>
        public bool AllowFiltering { get; set; }

        public Brush SearchBrush { get; set; }

        public void Search(string text)
        {
            if (AllowFiltering)
            {
                grid.Items.Filter = string.IsNullOrEmpty(text) ? null : new Predicate<object>(row => Matches(row, text));
            }
            else
            {
                grid.SelectedItem = null;
                FindNext(text);
            }
        }

        /// <summary>Selects the next row after the selected one that holds the text, from the top again at the end.</summary>
        public void FindNext(string text)
        {
            var rows = grid.Items.Cast<object>().ToList();
            int start = rows.IndexOf(grid.SelectedItem) + 1;
            for (int i = 0; i < rows.Count; i++)
            {
                object row = rows[(start + i) % rows.Count];
                if (Matches(row, text))
                {
                    grid.SelectedItem = row;
                    grid.ScrollIntoView(row);
                    return;
                }
            }
        }

        public void ClearSearch()
        {
            grid.Items.Filter = null;
        }

        private bool Matches(object row, string text)
        {
            return grid.Columns.OfType<GridColumn>().Any(column =>
                SfDataGrid.CellText(row, column).IndexOf(text ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }
    }

    /// <summary>The grid's rows as shown (sorted, filtered), each as a record entry.</summary>
    public class GridView
    {
        private readonly ItemCollection items;

        public GridView(ItemCollection items)
        {
            this.items = items;
            Records = new RecordsList(items);
            TopLevelGroup = new Group(Records);
        }

        public RecordsList Records { get; }

        public ObservableCollection<GroupDescription> GroupDescriptions => items.GroupDescriptions;

        public Group TopLevelGroup { get; }
    }

    public class RecordsList
    {
        private readonly ItemCollection items;

        public RecordsList(ItemCollection items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public Syncfusion.Data.RecordEntry this[int index] => new Syncfusion.Data.RecordEntry(items[index]);
    }

    public class Group
    {
        public Group(RecordsList displayElements)
        {
            DisplayElements = displayElements;
        }

        public RecordsList DisplayElements { get; }
    }

    /// <summary>A cell's place: row 0 is the header row, rows from 1 the records, columns by display index.</summary>
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            IsEmpty = false;
        }

        public static RowColumnIndex Empty => new RowColumnIndex { IsEmpty = true, RowIndex = -1, ColumnIndex = -1 };

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }

        public bool IsEmpty { get; private set; }
    }

    public static class GridIndexResolver
    {
        public static int ResolveToGridVisibleColumnIndex(SfDataGrid grid, int columnIndex)
        {
            return columnIndex;
        }

        /// <summary>The header row gives -1.</summary>
        public static int ResolveToRecordIndex(SfDataGrid grid, int rowIndex)
        {
            return rowIndex - 1;
        }
    }
}

namespace Syncfusion.UI.Xaml.Grid.Helpers
{
    public static class GridHelper
    {
        public static VisualContainer GetVisualContainer(SfDataGrid grid)
        {
            return grid;
        }
    }

    /// <summary>The grid's cell area, here the grid itself; a point in it resolves to the cell under it.</summary>
    public class VisualContainer : DataGrid
    {
        public RowColumnIndex PointToCellRowColumnIndex(Point point, bool allowRowColumnIndexForHeaderRow)
        {
            DependencyObject hit = InputHitTest(point) as DependencyObject;
            while (hit != null && !(hit is DataGridCell) && !(hit is DataGridColumnHeader))
            {
                hit = VisualTreeHelper.GetParent(hit);
            }
            if (hit is DataGridColumnHeader header && allowRowColumnIndexForHeaderRow && header.Column != null)
            {
                return new RowColumnIndex(0, header.Column.DisplayIndex);
            }
            if (hit is DataGridCell cell)
            {
                int row = Items.IndexOf(cell.DataContext);
                return row < 0 ? RowColumnIndex.Empty : new RowColumnIndex(row + 1, cell.Column.DisplayIndex);
            }
            return RowColumnIndex.Empty;
        }
    }
}

namespace Syncfusion.Data
{
    public class NodeEntry
    {
        public bool IsRecords { get; protected set; }
    }

    public class RecordEntry : NodeEntry
    {
        public RecordEntry(object data)
        {
            Data = data;
            IsRecords = true;
        }

        public object Data { get; }
    }
}
