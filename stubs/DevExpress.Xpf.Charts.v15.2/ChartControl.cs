// Stand-in for DevExpress.Xpf.Charts.ChartControl, ChartPrintOptions and PrintSizeMode (DevExpress WPF 15.2): a
// chart holds how it is sized when printed. Drawing and printing it are a renderer's job.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public enum PrintSizeMode
    {
        None,
        Stretch
    }

    public class ChartPrintOptions
    {
        public PrintSizeMode SizeMode { get; set; }
    }

    public class ChartControl : Control
    {
        public static readonly DependencyProperty PrintOptionsProperty = DependencyProperty.Register(
            nameof(PrintOptions), typeof(ChartPrintOptions), typeof(ChartControl), new PropertyMetadata(null));

        public ChartPrintOptions PrintOptions
        {
            get { return (ChartPrintOptions)GetValue(PrintOptionsProperty); }
            set { SetValue(PrintOptionsProperty, value); }
        }
    }
}
