// Stand-in for the views of DevExpress WPF 15.2 grids (namespace DevExpress.Xpf.Grid): DataViewBase, TableView
// and TreeListView, with the events a view raises when a cell value changes or a row is double-clicked and the
// arguments of a cell's validation. A view knows the control it shows; the renderer raises its events.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataViewBase : Control
    {
        /// <summary>The grid or tree list that shows its rows through this view.</summary>
        public DataControlBase Grid { get; internal set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public CellValueChangedEventArgs(object row, GridColumn column, object value)
            : base(TableView.CellValueChangedEvent)
        {
            Row = row;
            Column = column;
            Value = value;
        }

        public object Row { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public class GridViewHitInfo
    {
        public GridViewHitInfo(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(GridViewHitInfo hitInfo)
            : base(TableView.RowDoubleClickEvent)
        {
            HitInfo = hitInfo;
        }

        public GridViewHitInfo HitInfo { get; }
    }

    public class TableView : DataViewBase
    {
        public static readonly DependencyProperty FocusedColumnProperty = DependencyProperty.Register(
            nameof(FocusedColumn), typeof(GridColumn), typeof(TableView), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowCheckBoxSelectorColumnProperty = DependencyProperty.Register(
            nameof(ShowCheckBoxSelectorColumn), typeof(bool), typeof(TableView), new PropertyMetadata(false));

        public static readonly RoutedEvent CellValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(CellValueChanged), RoutingStrategy.Direct, typeof(CellValueChangedEventHandler), typeof(TableView));

        public static readonly RoutedEvent RowDoubleClickEvent = EventManager.RegisterRoutedEvent(
            nameof(RowDoubleClick), RoutingStrategy.Direct, typeof(RowDoubleClickEventHandler), typeof(TableView));

        public GridColumn FocusedColumn
        {
            get { return (GridColumn)GetValue(FocusedColumnProperty); }
            set { SetValue(FocusedColumnProperty, value); }
        }

        public bool ShowCheckBoxSelectorColumn
        {
            get { return (bool)GetValue(ShowCheckBoxSelectorColumnProperty); }
            set { SetValue(ShowCheckBoxSelectorColumnProperty, value); }
        }

        /// <summary>The grid's visible columns, in their order.</summary>
        public IList<GridColumn> VisibleColumns =>
            Grid == null ? new List<GridColumn>() : Grid.Columns.Where(column => column.Visible).ToList();

        public event CellValueChangedEventHandler CellValueChanged
        {
            add { AddHandler(CellValueChangedEvent, value); }
            remove { RemoveHandler(CellValueChangedEvent, value); }
        }

        public event RowDoubleClickEventHandler RowDoubleClick
        {
            add { AddHandler(RowDoubleClickEvent, value); }
            remove { RemoveHandler(RowDoubleClickEvent, value); }
        }
    }

    public class TreeListView : DataViewBase
    {
    }

    /// <summary>A cell's new value under validation: a handler that rejects it clears IsValid.</summary>
    public class GridCellValidationEventArgs : RoutedEventArgs
    {
        public GridCellValidationEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
        public bool IsValid { get; set; } = true;
    }
}
