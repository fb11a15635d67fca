/*
 * Shows a notification message and drives an animation state for it. When a navigation parameter
 * arrives, the handler reads "mensagem" into Mensagem, flips EstadoDaAnimacao, and after a
 * five-second background wait sets it to "Finalizar".
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public class DialogoNotificacaoViewModel : NavigationBase
    {
        public DialogoNotificacaoViewModel() : base("")
        {
            ParametroInformado += OnParametroInformado;
            KeepAlive = true;
        }

        private void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // Yields null when the "mensagem" value is not a string.
            Mensagem = navigationParameters["mensagem"] as string;
            IniciarAnimacao();
        }

        private void IniciarAnimacao()
        {
            // Flipping the value ensures a change notification even on repeated calls, e.g.
            // "Iniciar" becomes "Finalizar" and anything else becomes "Iniciar".
            EstadoDaAnimacao = EstadoDaAnimacao == "Iniciar" ? "Finalizar" : "Iniciar";
            // The wait runs on a thread-pool thread, so the UI thread is not blocked.
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep(5000);
            }).ContinueWith(task => { EstadoDaAnimacao = "Finalizar"; });
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }
            set { SetProperty(() => EstadoDaAnimacao, value); }
        }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }
    }
}
