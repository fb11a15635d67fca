/*
 * Binds the e-mail window to its IDialogo context, which closes the window through the Close
 * delegate it receives and sets focus on load.
 */
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Window of the e-mail dialog: recipient, subject, text and attachments.
    /// </summary>
    public partial class DialogoEmail
    {
        private readonly bool _bloquearEnter;

        public DialogoEmail(IDialogo datacontext, bool bloquearEnter = false)
        {
            _bloquearEnter = bloquearEnter;
            InitializeComponent();
            // A window cannot own itself, so Owner stays null when this dialog is the main window.
            Owner = Application.Current?.MainWindow != this ? Application.Current?.MainWindow : null;

            datacontext.Close = Close;
            Loaded += (sender, e) => datacontext.ControlarFoco();
            DataContext = datacontext;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Marked handled, Enter never reaches the fields.
            if (_bloquearEnter && e.Key == Key.Enter)
                e.Handled = true;
        }
    }
}
