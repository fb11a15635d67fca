// Stand-in for the XAML namespaces of DevExpress WPF 15.2 that this assembly serves:
// http://schemas.devexpress.com/winfx/2008/xaml/core and http://schemas.devexpress.com/winfx/2008/xaml/editors.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Settings")]
