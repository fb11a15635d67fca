using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperWindow
    {
        /// <summary>
        /// Brings the application's main window back to the front, after another program (such as
        /// a card payment manager) took the focus.
        /// </summary>
        public static void RestaurarFoco()
        {
            var aplicacao = Application.Current;
            aplicacao?.Dispatcher.Invoke(() =>
            {
                var janela = aplicacao.MainWindow;
                if (janela == null)
                    return;
                if (janela.WindowState == WindowState.Minimized)
                    janela.WindowState = WindowState.Normal;
                janela.Activate();
            });
        }
    }
}
