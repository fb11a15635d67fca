// Stand-in for the XAML namespace of the DevExpress WPF 15.2 rich-text editor: http://schemas.devexpress.com/winfx/2008/xaml/richedit.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/richedit", "DevExpress.Xpf.RichEdit")]
