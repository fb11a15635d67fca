// Stand-in for Prism 6's XAML namespaces (Prism.Wpf): "http://prismlibrary.com/" and the older
// "http://www.codeplex.com/prism" name the region manager and the view model locator.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://www.codeplex.com/prism", "Prism.Regions")]
[assembly: XmlnsDefinition("http://www.codeplex.com/prism", "Prism.Mvvm")]
