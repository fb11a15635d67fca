/*
 * Adds a bindable PesquisarCommand to CustomUserControl for a search action. Like the base
 * property, it binds two-way by default and is null until set.
 */
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.UserControls
{
    public class CustomPesquisarUserControl : CustomUserControl
    {
        public ICommand PesquisarCommand
        {
            get { return (ICommand)GetValue(PesquisarCommandProperty); }
            set { SetValue(PesquisarCommandProperty, value); }
        }

        public static readonly DependencyProperty PesquisarCommandProperty =
            DependencyProperty.Register("PesquisarCommand", typeof(ICommand),
            typeof(CustomPesquisarUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });
    }
}
