// Stand-in for DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter and ObjectToDoubleConverter (DevExpress WPF
// 15.2): turn an editor value (a number, or text in the current culture) into a number, 0 when it is none.
using System;
using System.Globalization;

namespace DevExpress.Xpf.Editors.Helpers
{
    public static class ObjectToDecimalConverter
    {
        public static decimal TryConvertToDecimal(object value)
        {
            if (value is string text)
                return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var parsed) ? parsed : 0m;
            try
            {
                return value is IConvertible ? Convert.ToDecimal(value, CultureInfo.CurrentCulture) : 0m;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return 0m;
            }
        }
    }

    public static class ObjectToDoubleConverter
    {
        public static double TryConvertToDouble(object value)
        {
            if (value is string text)
                return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var parsed) ? parsed : 0d;
            try
            {
                return value is IConvertible ? Convert.ToDouble(value, CultureInfo.CurrentCulture) : 0d;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return 0d;
            }
        }
    }
}
