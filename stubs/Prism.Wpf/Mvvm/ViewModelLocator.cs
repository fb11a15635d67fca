// Stand-in for Prism 6's Prism.Mvvm.ViewModelLocator (Prism.Wpf): in XAML, AutoWireViewModel="True"
// gives the view the view model that ViewModelLocationProvider finds and builds for it.
using System.ComponentModel;
using System.Windows;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, AoMudarAutoWire));

        public static bool? GetAutoWireViewModel(DependencyObject obj)
        {
            return (bool?)obj.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value)
        {
            obj.SetValue(AutoWireViewModelProperty, value);
        }

        private static void AoMudarAutoWire(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || (bool?)e.NewValue != true)
            {
                return;
            }
            // The cast throws for a view that is not a FrameworkElement; Prism sets DataContext
            // only on a FrameworkElement and otherwise does nothing.
            ViewModelLocationProvider.AutoWireViewModelChanged(d, (view, viewModel) => ((FrameworkElement)view).DataContext = viewModel);
        }
    }
}
