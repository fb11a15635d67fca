/*
 * Adds seven ICommand dependency properties on top of the NavegarCommand inherited from
 * CustomUserControl, so that a view model can pass balance, printer and MFe commands into the
 * control through bindings. The control's own content can then bind buttons to them. Each
 * registration uses metadata with BindsTwoWayByDefault set and no default value, so every command
 * is null until a binding or setter supplies one.
 */
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.UserControls
{
    public class CustomPerifericoUserControl : CustomUserControl
    {
        /// <summary>
        /// Each CLR property only wraps GetValue and SetValue. Bindings and styles write the
        /// dependency property directly and bypass these wrappers, so logic added inside a wrapper
        /// would not run for them.
        /// </summary>
        public ICommand TestarBalancaCommand
        {
            get { return (ICommand)GetValue(TestarBalancaCommandProperty); }
            set { SetValue(TestarBalancaCommandProperty, value); }
        }

        public ICommand TestarImpressoraNaoFiscalCommand
        {
            get { return (ICommand)GetValue(TestarImpressoraNaoFiscalCommandProperty); }
            set { SetValue(TestarImpressoraNaoFiscalCommandProperty, value); }
        }

        public ICommand AssociarAssinaturaMFeCommand
        {
            get { return (ICommand)GetValue(AssociarAssinaturaMFeCommandProperty); }
            set { SetValue(AssociarAssinaturaMFeCommandProperty, value); }
        }

        public ICommand AtivarMFeCommand
        {
            get { return (ICommand)GetValue(AtivarMFeCommandProperty); }
            set { SetValue(AtivarMFeCommandProperty, value); }
        }
        public ICommand BloquearMFeCommand
        {
            get { return (ICommand)GetValue(BloquearMFeCommandProperty); }
            set { SetValue(BloquearMFeCommandProperty, value); }
        }
        public ICommand DesbloquearMFeCommand
        {
            get { return (ICommand)GetValue(DesbloquearMFeCommandProperty); }
            set { SetValue(DesbloquearMFeCommandProperty, value); }
        }

        public ICommand ConsultarStatusMFeCommand
        {
            get { return (ICommand)GetValue(ConsultarStatusMFeCommandProperty); }
            set { SetValue(ConsultarStatusMFeCommandProperty, value); }
        }

        /// <summary>
        /// The registered name must equal the wrapper property's name for XAML and bindings to
        /// resolve it, so renaming one without the other breaks the binding.
        /// </summary>
        public static readonly DependencyProperty TestarBalancaCommandProperty =
            DependencyProperty.Register("TestarBalancaCommand", typeof(ICommand),
                typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        /// <summary>
        /// Because the metadata makes bindings two-way by default, a value set on the control is
        /// pushed back to the bound source unless a Mode is written.
        /// </summary>
        public static readonly DependencyProperty TestarImpressoraNaoFiscalCommandProperty =
            DependencyProperty.Register("TestarImpressoraNaoFiscalCommand", typeof(ICommand),
                typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty AssociarAssinaturaMFeCommandProperty =
            DependencyProperty.Register("AssociarAssinaturaMFeCommand", typeof(ICommand),
                typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        /// <summary>
        /// The owner type is CustomPerifericoUserControl, so these properties exist only on this
        /// control and its subclasses, not on the base class.
        /// </summary>
        public static readonly DependencyProperty AtivarMFeCommandProperty =
            DependencyProperty.Register("AtivarMFeCommand", typeof(ICommand),
            typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty BloquearMFeCommandProperty =
            DependencyProperty.Register("BloquearMFeCommand", typeof(ICommand),
            typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty DesbloquearMFeCommandProperty =
            DependencyProperty.Register("DesbloquearMFeCommand", typeof(ICommand),
            typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });

        /// <summary>
        /// Like the others, this property has no change callback, so setting it triggers nothing in
        /// the control itself.
        /// </summary>
        public static readonly DependencyProperty ConsultarStatusMFeCommandProperty =
            DependencyProperty.Register("ConsultarStatusMFeCommand", typeof(ICommand),
            typeof(CustomPerifericoUserControl), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });
    }
}
