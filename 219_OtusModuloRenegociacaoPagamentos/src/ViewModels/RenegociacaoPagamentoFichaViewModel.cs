/*
 * Ficha view model for payment renegotiation: it keeps the injected service and notification
 * objects and, when a navigation parameter arrives, builds the form from them.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.RenegociacaoPagamentos.ViewModels
{
    public class RenegociacaoPagamentoFichaViewModel : FichaBase<RenegociacaoPagamento, RenegociacaoPagamentosViewModel>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;

        public RenegociacaoPagamentoFichaViewModel(IWService service, INotificacao notificacao)
            : base("Renegociação de pagamentos")
        {
            _service = service;
            _notificacao = notificacao;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Only the first parameter creates the form; later navigations keep the existing form
            // and its tab state.
            if (Formulario == null)
                CriarFormulario();
        }

        protected override void CriarFormulario()
        {
            Formulario = new RenegociacaoPagamentoFormulario(_service, _notificacao);
        }
    }
}
