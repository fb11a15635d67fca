using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace MelriRa.Infrastructure.Crosscutting.Style.Grids
{
    /// <summary>
    /// Turns a color, or a solid brush, into a brush of that color with the Opacity that each
    /// subclass fixes.
    /// </summary>
    public abstract class OpacidadeCorConverter : IValueConverter
    {
        public abstract double Opacity { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cor = value is SolidColorBrush pincel ? pincel.Color : (Color)value;
            return new SolidColorBrush(cor) { Opacity = Opacity };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
