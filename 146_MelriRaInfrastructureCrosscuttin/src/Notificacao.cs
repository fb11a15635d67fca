/*
 * Shows a message by clearing the notification region's journal and navigating that region to
 * DialogoNotificacaoView, passing the text as "mensagem" and a null "cor".
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class Notificacao : NavigationBase, INotificacao
    {
        private readonly IRegionManager _regionManager;

        public Notificacao(IRegionManager _regionManager) : base()
        {
            this._regionManager = _regionManager;
        }

        public void MostrarNotificacao(string mensagem)
        {
            var parameters = new NavigationParameters
            {
                {"mensagem", mensagem},
                {"cor", null}
            };

            // With the journal cleared, the region has no earlier notification to go back to.
            _regionManager.Regions[Regioes.NotificacaoRegion].NavigationService.Journal.Clear();

            _regionManager.Regions[Regioes.NotificacaoRegion].RequestNavigate("DialogoNotificacaoView", parameters);
        }
    }
}
