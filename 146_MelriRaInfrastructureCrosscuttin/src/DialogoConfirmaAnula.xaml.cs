using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Interaction logic for DialogoConfirmaAnula.xaml
    /// </summary>
    public partial class DialogoConfirmaAnula
    {
        private readonly bool _bloquearEnter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogoConfirmaAnula"/> Class.
        /// </summary>
        /// <param name="datacontext">Data context</param>
        /// <param name="bloquearEnter">Bloquear enter</param>
        public DialogoConfirmaAnula(Interfaces.IDialogo datacontext, bool bloquearEnter = false)
        {
            try
            {
                _bloquearEnter = bloquearEnter;

                InitializeComponent();

                if (Owner != null)
                {
                    Owner = Application.Current.MainWindow;
                }

                // The view model closes the window through this delegate, and that close still
                // runs OnClosing.
                datacontext.Close = Close;

                Loaded += WinLoaded;

                DataContext = datacontext;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On preview KeyDown event
        /// </summary>
        /// <param name="e">Key event args</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (!_bloquearEnter)
            {
                return;
            }

            // Key.Return and Key.Enter name the same key value.
            if (e.Key == Key.Return || e.Key == Key.Enter)
            {
                // Marking the key handled in the preview pass keeps Enter from reaching the
                // focused control or any default button, so the dialog cannot be confirmed by
                // Enter.
                e.Handled = true;
            }
        }

        private void WinLoaded(object sender, RoutedEventArgs e)
        {
            ((Interfaces.IDialogo)DataContext).ControlarFoco();
        }

        /// <summary>
        /// On closing event
        /// </summary>
        /// <param name="e">Cancel event args</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only Alt+F4 is blocked while PermiteFechar is false. Closing through the view
            // model's Close action, or any other way, still goes ahead, because the keyboard state
            // is read at the moment of closing.
            if (!((Interfaces.IDialogo)DataContext).PermiteFechar && Keyboard.IsKeyDown(Key.F4) && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                e.Cancel = true;
            }

            Loaded -= WinLoaded;

            base.OnClosing(e);
        }
    }
}
