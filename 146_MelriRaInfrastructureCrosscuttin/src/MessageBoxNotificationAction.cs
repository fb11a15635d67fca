/*
 * Answers a Prism interaction request with a yes/no dialog. It writes Confirmed from whether the
 * user chose Yes, then calls the callback so the requester continues.
 */
using System.Windows;
using Prism.Interactivity.InteractionRequest;
using System.Windows.Interactivity;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class MessageBoxNotificationAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;

            if(args == null) return;

            // Direct cast: a context that is not a Confirmation throws InvalidCastException.
            var confirm = (Prism.Interactivity.InteractionRequest.Confirmation)args.Context;

            MessageBoxResult messageBoxResult = DialogoFactory.MostrarDialogoSimNao(confirm.Content.ToString());

            confirm.Confirmed = messageBoxResult == MessageBoxResult.Yes;

            args.Callback();
        }
    }
}
