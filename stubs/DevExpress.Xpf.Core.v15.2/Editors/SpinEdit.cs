// Stand-in for DevExpress.Xpf.Editors.SpinEdit (DevExpress WPF 15.2): a numeric editor whose Value and EditValue
// follow each other and whose value is kept at or above MinValue. The spin buttons are a renderer's job.
using System;
using System.Globalization;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class SpinEdit : TextEdit
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(decimal), typeof(SpinEdit),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((SpinEdit)d).OnValueChanged((decimal)e.NewValue), (d, v) => ((SpinEdit)d).Limit((decimal)v)));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue), typeof(decimal?), typeof(SpinEdit),
            new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        bool valueFromEditValue;

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal? MinValue
        {
            get { return (decimal?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        decimal Limit(decimal value) => MinValue.HasValue && value < MinValue.Value ? MinValue.Value : value;

        void OnValueChanged(decimal value)
        {
            if (!valueFromEditValue)
                EditValue = value;
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (TryConvert(newValue, out var value))
            {
                valueFromEditValue = true;
                try { Value = value; }
                finally { valueFromEditValue = false; }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        protected override object ConvertText(string text) =>
            TryConvert(text, out var value) ? (object)value : text;

        static bool TryConvert(object source, out decimal value)
        {
            value = 0m;
            if (source is string text)
                return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value);
            if (!(source is IConvertible))
                return false;
            try
            {
                value = Convert.ToDecimal(source, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }
}
