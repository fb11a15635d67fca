// Stand-in for DevExpress.Xpf.Grid.DataControlBase, GridControl and TreeListControl (DevExpress WPF 15.2): a data
// control shows its items (ItemsSource) as rows through its view and columns. It keeps the selected item and the
// selected items in step, finds rows by handle (a row's place among the items, as no grouping or sorting is
// made), and saves and restores the columns' layout (order, visibility, width) as XML. Drawing is a renderer's job.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataControlBase : Control
    {
        const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(DataControlBase), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataControlBase)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(DataViewBase), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        bool selecting;

        protected DataControlBase()
        {
            var selectedItems = new ObservableCollection<object>();
            selectedItems.CollectionChanged += OnSelectedItemsChanged;
            SelectedItems = selectedItems;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IList SelectedItems { get; }

        public DataViewBase View
        {
            get { return (DataViewBase)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public int VisibleRowCount => Rows().Count();

        /// <summary>The item of the row, or null for a handle that names no row.</summary>
        public object GetRow(int rowHandle) => rowHandle >= 0 ? Rows().Skip(rowHandle).FirstOrDefault() : null;

        public int GetRowHandleByVisibleIndex(int visibleIndex) =>
            visibleIndex >= 0 && visibleIndex < VisibleRowCount ? visibleIndex : InvalidRowHandle;

        /// <summary>Writes the columns' order, visibility and widths as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var layout = new XElement("Layout",
                Columns.Select(column => new XElement("Column",
                    new XAttribute("FieldName", column.FieldName ?? string.Empty),
                    new XAttribute("Visible", column.Visible),
                    new XAttribute("ShowInColumnChooser", column.ShowInColumnChooser),
                    new XAttribute("Width", column.Width.ToString()),
                    new XAttribute("Fixed", column.Fixed))));
            layout.Save(stream);
        }

        /// <summary>
        /// Reads a layout written by SaveLayoutToStream and applies it to the columns of the same field; the saved
        /// columns come first, in their saved order, and columns the layout does not name keep their settings.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            var position = 0;
            foreach (var saved in layout.Elements("Column"))
            {
                var column = Columns[(string)saved.Attribute("FieldName")];
                if (column == null)
                    continue;
                column.Visible = (bool)saved.Attribute("Visible");
                column.ShowInColumnChooser = (bool)saved.Attribute("ShowInColumnChooser");
                column.Width = GridColumnWidth.Parse((string)saved.Attribute("Width"));
                column.Fixed = (FixedStyle)System.Enum.Parse(typeof(FixedStyle), (string)saved.Attribute("Fixed"));
                Columns.Move(Columns.IndexOf(column), position++);
            }
        }

        IEnumerable<object> Rows() => (ItemsSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();

        void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null)
            {
                oldView.Grid = null;
                RemoveLogicalChild(oldView);
            }
            if (newView != null)
            {
                newView.Grid = this;
                AddLogicalChild(newView);
            }
        }

        void OnSelectedItemChanged(object item)
        {
            if (selecting)
                return;
            selecting = true;
            try
            {
                SelectedItems.Clear();
                if (item != null)
                    SelectedItems.Add(item);
            }
            finally { selecting = false; }
        }

        void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (selecting)
                return;
            selecting = true;
            try
            {
                if (SelectedItems.Count == 0)
                    SelectedItem = null;
                else if (SelectedItem == null || !SelectedItems.Contains(SelectedItem))
                    SelectedItem = SelectedItems[0];
            }
            finally { selecting = false; }
        }
    }

    public class GridControl : DataControlBase
    {
    }

    public class TreeListControl : DataControlBase
    {
    }
}
