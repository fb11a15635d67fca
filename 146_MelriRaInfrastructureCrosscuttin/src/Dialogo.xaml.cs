using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Window of every dialog that has none of its own: the message, the fields of its kind and
    /// the answer buttons.
    /// </summary>
    public partial class Dialogo
    {
        private readonly bool _bloquearEnter;

        public Dialogo(IDialogo datacontext, bool bloquearEnter = false)
        {
            _bloquearEnter = bloquearEnter;
            InitializeComponent();
            Owner = Application.Current?.MainWindow != this ? Application.Current?.MainWindow : null;

            // The view model closes the window through this delegate.
            datacontext.Close = Close;
            Loaded += (sender, e) => datacontext.ControlarFoco();
            DataContext = datacontext;
        }

        /// <summary>
        /// With bloquearEnter, Enter reaches neither the fields nor the default button.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (_bloquearEnter && e.Key == Key.Enter)
                e.Handled = true;
        }

        /// <summary>
        /// Alt+F4 is refused while the dialog does not allow closing; the answer buttons still
        /// close it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!((IDialogo)DataContext).PermiteFechar && Keyboard.IsKeyDown(Key.F4) && Keyboard.Modifiers == ModifierKeys.Alt)
                e.Cancel = true;

            base.OnClosing(e);
        }

        /// <summary>
        /// A password box cannot be bound, so its text is copied to the view model as typed.
        /// </summary>
        private void SenhaAlterada(object sender, RoutedEventArgs e)
        {
            ((PermissaoAcessoDialogoDataContext)DataContext).Senha = ((PasswordBox)sender).Password;
        }
    }
}
