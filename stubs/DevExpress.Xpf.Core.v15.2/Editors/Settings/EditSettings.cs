// Stand-in for DevExpress.Xpf.Editors.Settings.BaseEditSettings and DateEditSettings (DevExpress WPF 15.2): the
// settings of the editor a grid column shows its cells in. The renderer reads them.
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : DependencyObject
    {
        public static readonly DependencyProperty HorizontalContentAlignmentProperty = DependencyProperty.Register(
            nameof(HorizontalContentAlignment), typeof(HorizontalAlignment), typeof(BaseEditSettings), new PropertyMetadata(HorizontalAlignment.Left));

        public static readonly DependencyProperty VerticalContentAlignmentProperty = DependencyProperty.Register(
            nameof(VerticalContentAlignment), typeof(VerticalAlignment), typeof(BaseEditSettings), new PropertyMetadata(VerticalAlignment.Top));

        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        public VerticalAlignment VerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalContentAlignmentProperty); }
            set { SetValue(VerticalContentAlignmentProperty, value); }
        }
    }

    public class DateEditSettings : BaseEditSettings
    {
    }
}
