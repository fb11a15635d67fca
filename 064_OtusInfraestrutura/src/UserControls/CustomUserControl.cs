/*
 * Base UserControl exposing a bindable NavegarCommand, which two subclasses inherit. Its metadata
 * makes bindings two-way unless a Mode is given, and the value is null until set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Infraestrutura.UserControls
{
    public class CustomUserControl : UserControl
    {
        public ICommand NavegarCommand
        {
            get { return (ICommand)GetValue(NavegarCommandProperty); }
            set { SetValue(NavegarCommandProperty, value); }
        }

        public static readonly DependencyProperty NavegarCommandProperty =
            DependencyProperty.Register("NavegarCommand", typeof(ICommand),
            typeof(CustomUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });
    }
}
