// Stand-in for DevExpress.Xpf.Editors.BaseEdit (DevExpress WPF 15.2), the base of the editors: the edited value
// (two-way by default, raising EditValueChanged), read-only state and style settings. Drawing is a renderer's job.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
            : base(BaseEdit.EditValueChangedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(BaseEdit), new PropertyMetadata(false));

        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register(
            nameof(StyleSettings), typeof(BaseEditStyleSettings), typeof(BaseEdit), new PropertyMetadata(null));

        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(EditValueChanged), RoutingStrategy.Direct, typeof(EditValueChangedEventHandler), typeof(BaseEdit));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public BaseEditStyleSettings StyleSettings
        {
            get { return (BaseEditStyleSettings)GetValue(StyleSettingsProperty); }
            set { SetValue(StyleSettingsProperty, value); }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            RaiseEvent(new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    /// <summary>Settings that choose how an editor looks; the renderer reads them.</summary>
    public class BaseEditStyleSettings : DependencyObject
    {
    }

    public class CheckEditStyleSettings : BaseEditStyleSettings
    {
    }
}
