using System;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.ViewModel
{
    /// <summary>
    /// Runs work on the interface thread, the one that owns the application's windows.
    /// </summary>
    public static class ThreadPrincipal
    {
        /// <summary>
        /// Waits for the action on the application's dispatcher. Without an application (a
        /// service or a test), or when called on that thread, it runs right here.
        /// </summary>
        public static void Executar(Action acao)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                acao();
                return;
            }

            dispatcher.Invoke(acao);
        }
    }
}
