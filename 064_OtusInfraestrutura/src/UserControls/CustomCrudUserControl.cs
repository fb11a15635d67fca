/*
 * Gives CustomUserControl five ICommand properties for save, cancel, add, update and remove, so a
 * view built on it can expose CRUD actions that a view model binds to. Each is a WPF dependency
 * property registered as two-way by default. A binding that gives no Mode therefore also writes
 * back to its source. The CLR properties only forward to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.UserControls
{
    public class CustomCrudUserControl : CustomUserControl
    {
        /// <summary>
        /// Registered under the name "GravarCommand"; the string must match the CLR property name
        /// for XAML bindings to resolve it.
        /// </summary>
        public static readonly DependencyProperty GravarCommandProperty =
            DependencyProperty.Register("GravarCommand", typeof(ICommand), typeof(CustomCrudUserControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });


        public static readonly DependencyProperty CancelarCommandProperty =
            DependencyProperty.Register("CancelarCommand", typeof(ICommand), typeof(CustomCrudUserControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty AdicionarCommandProperty =
            DependencyProperty.Register("AdicionarCommand", typeof(ICommand), typeof(CustomCrudUserControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty AtualizarCommandProperty =
            DependencyProperty.Register("AtualizarCommand", typeof(ICommand), typeof(CustomCrudUserControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty RemoverCommandProperty =
            DependencyProperty.Register("RemoverCommand", typeof(ICommand), typeof(CustomCrudUserControl), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        /// <summary>
        /// WPF bindings and XAML set the dependency property directly without calling this wrapper,
        /// so any logic added here would be skipped; use property metadata callbacks instead.
        /// </summary>
        public ICommand GravarCommand
        {
            get
            {
                return (ICommand)GetValue(GravarCommandProperty);
            }
            set
            {
                SetValue(GravarCommandProperty, value);
            }
        }

        /// <summary>
        /// Same forwarding pattern as GravarCommand, backed by CancelarCommandProperty.
        /// </summary>
        public ICommand CancelarCommand
        {
            get
            {
                return (ICommand)GetValue(CancelarCommandProperty);
            }
            set
            {
                SetValue(CancelarCommandProperty, value);
            }
        }

        /// <summary>
        /// Backed by AdicionarCommandProperty; reads and writes go straight to the dependency
        /// property.
        /// </summary>
        public ICommand AdicionarCommand
        {
            get
            {
                return (ICommand)GetValue(AdicionarCommandProperty);
            }
            set
            {
                SetValue(AdicionarCommandProperty, value);
            }
        }

        /// <summary>
        /// Backed by AtualizarCommandProperty; reads and writes go straight to the dependency
        /// property.
        /// </summary>
        public ICommand AtualizarCommand
        {
            get
            {
                return (ICommand)GetValue(AtualizarCommandProperty);
            }
            set
            {
                SetValue(AtualizarCommandProperty, value);
            }
        }

        /// <summary>
        /// Backed by RemoverCommandProperty; reads and writes go straight to the dependency
        /// property.
        /// </summary>
        public ICommand RemoverCommand
        {
            get
            {
                return (ICommand)GetValue(RemoverCommandProperty);
            }
            set
            {
                SetValue(RemoverCommandProperty, value);
            }
        }
    }
}
