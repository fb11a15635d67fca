// Stand-in for DevExpress.Xpf.Editors.PopupBaseEdit, ComboBoxEdit and DateEdit (DevExpress WPF 15.2). The combo box
// keeps its selected item, selected index and edit value in step: the edit value is the selected item's
// ValueMember property (the item itself when ValueMember is empty), and an edit value that matches an item's
// value selects that item. Drawing the popup is a renderer's job.
using System.Collections;
using System.ComponentModel;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class PopupBaseEdit : ButtonEdit
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
            nameof(IsPopupOpen), typeof(bool), typeof(PopupBaseEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }
    }

    public class DateEdit : PopupBaseEdit
    {
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(ComboBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d).SelectByValue(((ComboBoxEdit)d).EditValue)));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            nameof(DisplayMember), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(
            nameof(ValueMember), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBoxEdit)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            nameof(SelectedIndex), typeof(int), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBoxEdit)d).OnSelectedIndexChanged((int)e.NewValue)));

        public static readonly RoutedEvent SelectedIndexChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedIndexChanged), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComboBoxEdit));

        bool selecting;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// DisplayMember is only stored in this stub, and nothing reads it. In DevExpress the
        /// editor shows the selected item's DisplayMember property as its text.
        /// </summary>
        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        public string ValueMember
        {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public event RoutedEventHandler SelectedIndexChanged
        {
            add { AddHandler(SelectedIndexChangedEvent, value); }
            remove { RemoveHandler(SelectedIndexChangedEvent, value); }
        }

        void OnSelectedItemChanged(object item)
        {
            if (selecting)
                return;
            selecting = true;
            try
            {
                EditValue = ValueOf(item);
                SelectedIndex = IndexOf(item);
            }
            finally { selecting = false; }
        }

        void OnSelectedIndexChanged(int index)
        {
            if (!selecting)
            {
                selecting = true;
                try
                {
                    var item = ItemAt(index);
                    SelectedItem = item;
                    EditValue = ValueOf(item);
                }
                finally { selecting = false; }
            }
            RaiseEvent(new RoutedEventArgs(SelectedIndexChangedEvent, this));
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            base.OnEditValueChanged(oldValue, newValue);
            if (!selecting)
                SelectByValue(newValue);
        }

        /// <summary>Selects the first item whose value equals the given one; with no such item the selection stays.</summary>
        void SelectByValue(object value)
        {
            // In this stub a null edit value returns here and leaves the current selection in
            // place. In DevExpress, setting EditValue to null clears the selection, so
            // SelectedItem becomes null and SelectedIndex becomes -1.
            if (ItemsSource == null || value == null)
                return;
            foreach (var item in ItemsSource)
                if (Equals(ValueOf(item), value))
                {
                    SelectedItem = item;
                    return;
                }
        }

        object ValueOf(object item)
        {
            if (item == null || string.IsNullOrEmpty(ValueMember))
                return item;
            return TypeDescriptor.GetProperties(item)[ValueMember]?.GetValue(item);
        }

        int IndexOf(object item)
        {
            var index = 0;
            if (ItemsSource != null && item != null)
                foreach (var candidate in ItemsSource)
                {
                    if (Equals(candidate, item))
                        return index;
                    index++;
                }
            return -1;
        }

        object ItemAt(int index)
        {
            if (ItemsSource == null || index < 0)
                return null;
            foreach (var item in ItemsSource)
                if (index-- == 0)
                    return item;
            return null;
        }
    }
}
