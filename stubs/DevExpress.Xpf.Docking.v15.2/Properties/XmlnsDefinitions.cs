// Stand-in for the XAML namespace of DevExpress WPF 15.2 docking: http://schemas.devexpress.com/winfx/2008/xaml/docking.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]
