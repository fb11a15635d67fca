// Stand-in for the XAML namespace of DevExpress MVVM 15.2: http://schemas.devexpress.com/winfx/2008/xaml/mvvm
// maps to the behaviours under DevExpress.Mvvm.UI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI.Interactivity")]
