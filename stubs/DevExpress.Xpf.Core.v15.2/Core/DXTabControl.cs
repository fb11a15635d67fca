// Stand-in for DevExpress.Xpf.Core.DXTabControl and DXTabItem (DevExpress WPF 15.2): a selector of tab items.
// Items that are not tab items get a DXTabItem container that shows them through ItemHeaderTemplate and
// ItemContentTemplate. Drawing the tabs is a renderer's job.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Utils;

namespace DevExpress.Xpf.Core
{
    public class DXTabControl : Selector
    {
        public static readonly DependencyProperty ItemHeaderTemplateProperty = DependencyProperty.Register(
            nameof(ItemHeaderTemplate), typeof(DataTemplate), typeof(DXTabControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ItemContentTemplateProperty = DependencyProperty.Register(
            nameof(ItemContentTemplate), typeof(DataTemplate), typeof(DXTabControl), new PropertyMetadata(null));

        public DataTemplate ItemHeaderTemplate
        {
            get { return (DataTemplate)GetValue(ItemHeaderTemplateProperty); }
            set { SetValue(ItemHeaderTemplateProperty, value); }
        }

        public DataTemplate ItemContentTemplate
        {
            get { return (DataTemplate)GetValue(ItemContentTemplateProperty); }
            set { SetValue(ItemContentTemplateProperty, value); }
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is DXTabItem;

        protected override DependencyObject GetContainerForItemOverride() => new DXTabItem();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is DXTabItem tabItem && !ReferenceEquals(tabItem, item))
            {
                tabItem.Header = item;
                tabItem.HeaderTemplate = ItemHeaderTemplate;
                tabItem.ContentTemplate = ItemContentTemplate;
            }
        }
    }

    public class DXTabItem : HeaderedContentControl
    {
        public static readonly DependencyProperty AllowHideProperty = DependencyProperty.Register(
            nameof(AllowHide), typeof(DefaultBoolean), typeof(DXTabItem), new PropertyMetadata(DefaultBoolean.Default));

        public DefaultBoolean AllowHide
        {
            get { return (DefaultBoolean)GetValue(AllowHideProperty); }
            set { SetValue(AllowHideProperty, value); }
        }
    }
}
