/*
 * Hosts the record screen for a digital-wallet transaction and ties its closing to navigation.
 * When navigation parameters arrive, the screen keeps the AbandonouAlteracoesCallback action.
 * FecharView clears _podeNavegar, runs that callback, restores the flag and only then closes
 * through the base class.
 */
namespace Otus.Infraestrutura.ViewModels
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Prism.Commands;
    using Prism.Regions;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class InclusaoCarteiraDigitalFichaViewModel : FichaBaseCallBack<TransacaoCarteiraDigitalDto, InclusaoCarteiraDigitalViewModel>
    {
        #region Construtores

        public InclusaoCarteiraDigitalFichaViewModel() { }

        #endregion

        #region Métodos

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The cast gives null when the parameter is missing or not an Action, and FecharView
            // invokes the field without a null check.
            _abandonouAlteracaoesCallback = navigationParameters["AbandonouAlteracoesCallback"] as System.Action;
        }

        public override void ConfirmNavigationRequest(NavigationContext navigationContext, System.Action<bool> continuationCallback)
        {
            // While FecharView's callback runs, navigation requests return here without calling
            // continuationCallback.
            if (!_podeNavegar)
            {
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
