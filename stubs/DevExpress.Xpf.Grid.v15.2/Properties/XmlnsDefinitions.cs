// Stand-in for the XAML namespace of the DevExpress WPF 15.2 grid: http://schemas.devexpress.com/winfx/2008/xaml/grid.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
