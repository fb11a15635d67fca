// Stand-in for DevExpress.Xpf.LayoutControl.LayoutControl, LayoutGroup and LayoutItem (DevExpress WPF 15.2): a
// layout group stacks its children in its orientation under an optional header, and a layout item shows one
// control with a label beside or above it. Drawing headers, group boxes and labels is a renderer's job.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public enum LayoutGroupView
    {
        Group,
        GroupBox,
        Tabs
    }

    public enum LayoutItemLabelPosition
    {
        Left,
        Top
    }

    public class LayoutGroup : StackPanel
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(LayoutGroup), new PropertyMetadata(null));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(LayoutGroupView), typeof(LayoutGroup), new PropertyMetadata(LayoutGroupView.Group));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public LayoutGroupView View
        {
            get { return (LayoutGroupView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }
    }

    public class LayoutControl : LayoutGroup
    {
    }

    public class LayoutItem : ContentControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            nameof(Label), typeof(object), typeof(LayoutItem), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelPositionProperty = DependencyProperty.Register(
            nameof(LabelPosition), typeof(LayoutItemLabelPosition), typeof(LayoutItem), new PropertyMetadata(LayoutItemLabelPosition.Left));

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public LayoutItemLabelPosition LabelPosition
        {
            get { return (LayoutItemLabelPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }
    }
}
