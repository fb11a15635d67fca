/*
 * Hosts the Shipay digital-wallet transaction screen. On receiving navigation parameters it stores
 * the AbandonouAlteracoesCallback action and may pass a person and an amount to the selected tab's
 * view model. FecharView clears _podeNavegar, runs the stored callback, restores the flag and then
 * closes, so navigation requests made during the callback are dropped.
 */
namespace Otus.Infraestrutura.ViewModels
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Prism.Commands;
    using Prism.Regions;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class InclusaoCarteiraDigitalShipayFichaViewModel : FichaBaseCallBack<TransacaoCarteiraDigitalDto, InclusaoCarteiraDigitalShipayViewModel>
    {
        #region Construtores

        public InclusaoCarteiraDigitalShipayFichaViewModel() { }

        #endregion

        #region Métodos

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            _abandonouAlteracaoesCallback = navigationParameters["AbandonouAlteracoesCallback"] as System.Action;
            var pessoa = navigationParameters["Pessoa"] as PessoaDto;
            // A missing or non-decimal "Valor" falls back to 0.
            var valor = navigationParameters["Valor"] as decimal? ?? 0;
            // The person is forwarded only when it is not null and IsExactlyObject<PessoaDto>
            // holds for it; otherwise the tab is left as it was.
            if (pessoa.IsNotNull() && pessoa.IsExactlyObject<PessoaDto>())
            {
                var _formulario = Formulario as InclusaoCarteiraDigitalShipayFormulario;
                
                // The selected tab's view model receives the person, the amount and the base
                // class's CallBack.
                _formulario.ViewModelAbaSelecionada.To<InclusaoCarteiraDigitalShipayViewModel>()
                    .SetarPessoaEValor(pessoa, valor, CallBack);
            }
        }

        public override void ConfirmNavigationRequest(NavigationContext navigationContext, System.Action<bool> continuationCallback)
        {
            if (!_podeNavegar)
            {
                // Returning without calling continuationCallback leaves the request unanswered
                // while FecharView's callback runs.
                return;
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        public override void FecharView()
        {
            _podeNavegar = false;
            _abandonouAlteracaoesCallback();
            _podeNavegar = true;
            base.FecharView();
        }

        private bool _podeNavegar = true;

        private System.Action _abandonouAlteracaoesCallback;

        #endregion
    }
}
