// Stand-in for DevExpress.Xpf.Editors.TextEdit (DevExpress WPF 15.2): a text editor whose Text and EditValue
// follow each other, with the input mask it is given. Applying the mask while typing is a renderer's job.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType
    {
        None,
        Simple,
        RegEx,
        Numeric
    }

    public class TextEdit : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(TextEdit),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TextEdit)d).OnTextChanged((string)e.NewValue)));

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            nameof(Mask), typeof(string), typeof(TextEdit), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register(
            nameof(MaskType), typeof(MaskType), typeof(TextEdit), new PropertyMetadata(MaskType.None));

        public static readonly DependencyProperty MaskUseAsDisplayFormatProperty = DependencyProperty.Register(
            nameof(MaskUseAsDisplayFormat), typeof(bool), typeof(TextEdit), new PropertyMetadata(false));

        bool textFromEditValue, editValueFromText;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public MaskType MaskType
        {
            get { return (MaskType)GetValue(MaskTypeProperty); }
            set { SetValue(MaskTypeProperty, value); }
        }

        public bool MaskUseAsDisplayFormat
        {
            get { return (bool)GetValue(MaskUseAsDisplayFormatProperty); }
            set { SetValue(MaskUseAsDisplayFormatProperty, value); }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!editValueFromText)
            {
                textFromEditValue = true;
                try { Text = newValue?.ToString() ?? string.Empty; }
                finally { textFromEditValue = false; }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        void OnTextChanged(string text)
        {
            if (textFromEditValue)
                return;
            editValueFromText = true;
            try { EditValue = ConvertText(text); }
            finally { editValueFromText = false; }
        }

        /// <summary>The edit value that typed text stands for.</summary>
        protected virtual object ConvertText(string text) => text;
    }
}
