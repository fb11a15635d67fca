/*
 * Base view model with helpers for restoring keyboard focus, delaying work and running actions
 * with exception reporting. The async helpers sleep on a pool thread and run their continuation on
 * the caller's synchronization context, so they must be started from a thread that has one, such
 * as the UI thread.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;

using MelriRa.Infrastructure.Crosscutting.ViewModel;
using DevExpress.Mvvm;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using DevExpress.Xpf.Core;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Utils;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    [Serializable]
    public class UpdateViewBindableBase : BindableBase
    {
        protected void RecuperarFoco() =>
            ThreadPrincipal.Executar(() =>
            {
                var elemento = FocusHelper.GetFocusedElement();
                Keyboard.ClearFocus();

                // When nothing is focused, or only the window itself, focus moves to the next
                // element from the main window instead.
                if (elemento == null || elemento is System.Windows.Window)
                {
                    elemento = System.Windows.Application.Current.MainWindow;
                    var tr = new TraversalRequest(FocusNavigationDirection.Next);
                    (elemento as System.Windows.FrameworkElement).MoveFocus(tr);
                    return;
                }

                elemento.Focus();
            });

        protected void RecuperarFocoAsync()
        {
            Task.Factory.StartNew(() => { System.Threading.Thread.Sleep(100); }).ContinueWith(task => RecuperarFoco(), System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected void ProcessMessages()
        {
            DispatcherHelper.DoEvents();
        }

        protected void DormirAsync(int milisegundos, Action<object> callback)
        {
            // The callback receives the completed delay Task as its object argument.
            Task.Factory.StartNew(() => { System.Threading.Thread.Sleep(milisegundos); })
                .ContinueWith(callback,
                System.Threading.CancellationToken.None,  TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected void DormirSync(int milisegundos, Action acao)
        {
            // Blocks the calling thread for the whole delay and then runs acao on that same
            // thread.
            System.Threading.Thread.Sleep(milisegundos);
            acao();
        }

        protected static void Tratar(Action action)
        {
            try
            {
                // Exceptions are passed to HelperException.ShowLastException and not rethrown, so
                // the caller carries on.
                action();
            }
            catch (Exception err)
            {
                HelperException.ShowLastException(err, "", false, false);
            }
        }
    }
}
