// Stand-in for DevExpress.Xpf.Grid.GridColumn, its collection, FixedStyle and GridColumnWidth (DevExpress WPF
// 15.2): a column shows one property (FieldName) of the rows, with the header, width, visibility and editing
// rights it is given. A width is a number of pixels or a star share ("2*") of the free width.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum FixedStyle
    {
        None,
        Left,
        Right
    }

    [TypeConverter(typeof(GridColumnWidthConverter))]
    public struct GridColumnWidth
    {
        public GridColumnWidth(double value, bool isStar = false)
        {
            Value = value;
            IsStar = isStar;
        }

        public double Value { get; }
        public bool IsStar { get; }

        public static implicit operator GridColumnWidth(double pixels) => new GridColumnWidth(pixels);

        public override string ToString() =>
            IsStar ? Value.ToString(CultureInfo.InvariantCulture) + "*" : Value.ToString(CultureInfo.InvariantCulture);

        public static GridColumnWidth Parse(string text)
        {
            text = text.Trim();
            if (!text.EndsWith("*"))
                return new GridColumnWidth(double.Parse(text, CultureInfo.InvariantCulture));
            var share = text.Substring(0, text.Length - 1);
            return new GridColumnWidth(share.Length == 0 ? 1 : double.Parse(share, CultureInfo.InvariantCulture), true);
        }
    }

    public class GridColumnWidthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string text ? GridColumnWidth.Parse(text) : base.ConvertFrom(context, culture, value);
    }

    public class GridColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(
            nameof(FieldName), typeof(string), typeof(GridColumn), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(GridColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
            nameof(Width), typeof(GridColumnWidth), typeof(GridColumn), new PropertyMetadata(new GridColumnWidth(double.NaN)));

        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            nameof(Visible), typeof(bool), typeof(GridColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowInColumnChooserProperty = DependencyProperty.Register(
            nameof(ShowInColumnChooser), typeof(bool), typeof(GridColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(
            nameof(AllowEditing), typeof(DefaultBoolean), typeof(GridColumn), new PropertyMetadata(DefaultBoolean.Default));

        public static readonly DependencyProperty AllowResizingProperty = DependencyProperty.Register(
            nameof(AllowResizing), typeof(DefaultBoolean), typeof(GridColumn), new PropertyMetadata(DefaultBoolean.Default));

        public static readonly DependencyProperty FixedProperty = DependencyProperty.Register(
            nameof(Fixed), typeof(FixedStyle), typeof(GridColumn), new PropertyMetadata(FixedStyle.None));

        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(
            nameof(EditSettings), typeof(BaseEditSettings), typeof(GridColumn), new PropertyMetadata(null));

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public GridColumnWidth Width
        {
            get { return (GridColumnWidth)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public bool ShowInColumnChooser
        {
            get { return (bool)GetValue(ShowInColumnChooserProperty); }
            set { SetValue(ShowInColumnChooserProperty, value); }
        }

        public DefaultBoolean AllowEditing
        {
            get { return (DefaultBoolean)GetValue(AllowEditingProperty); }
            set { SetValue(AllowEditingProperty, value); }
        }

        public DefaultBoolean AllowResizing
        {
            get { return (DefaultBoolean)GetValue(AllowResizingProperty); }
            set { SetValue(AllowResizingProperty, value); }
        }

        public FixedStyle Fixed
        {
            get { return (FixedStyle)GetValue(FixedProperty); }
            set { SetValue(FixedProperty, value); }
        }

        public BaseEditSettings EditSettings
        {
            get { return (BaseEditSettings)GetValue(EditSettingsProperty); }
            set { SetValue(EditSettingsProperty, value); }
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        /// <summary>The first column that shows the field, or null when no column does.</summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(column => column.FieldName == fieldName);
    }
}
