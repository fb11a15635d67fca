// Stand-in for the XAML namespace of the DevExpress WPF 15.2 scheduler: http://schemas.devexpress.com/winfx/2008/xaml/scheduler.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/scheduler", "DevExpress.Xpf.Scheduler")]
