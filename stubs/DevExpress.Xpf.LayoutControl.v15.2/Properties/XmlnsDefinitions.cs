// Stand-in for the XAML namespace of the DevExpress WPF 15.2 layout control:
// http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]
