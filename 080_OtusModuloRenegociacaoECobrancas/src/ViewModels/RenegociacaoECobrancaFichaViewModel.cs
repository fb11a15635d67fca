/*
 * Renegotiation and collections ficha. It keeps the injected service, notifier and boleto proxy,
 * and builds its form from them when navigation parameters arrive.
 */
using MelriRa.Infrastructure.Crosscutting.Constant.Navegacao.Parameters;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoECobrancaFichaViewModel : FichaBase<RenegociacaoECobranca, CobrancaViewModel>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        private readonly IBoletoProxyService _boletoProxyService;
        public RenegociacaoECobrancaFichaViewModel(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base("Renegociação e cobranças")
        {
            _service = @service;
            _notificacao = notificacao;
            _boletoProxyService = boletoProxyService;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // An existing form, with its tabs and selection state, is kept when the screen
            // receives parameters again, so later navigations reuse it.
            if (Formulario == null)
                CriarFormulario();
        }

        protected override void CriarFormulario()
        {
            // The three dependencies go straight to the form, which hands them on to its tab view
            // models.
            Formulario = new RenegociacaoECobrancaFormulario(_service, _notificacao, _boletoProxyService);
        }
    }
}
