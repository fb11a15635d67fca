/*
 * Card-entry form that notifies its caller when the user abandons it, using the callback from the
 * "AbandonouAlteracoesCallback" navigation parameter. While FecharView runs that callback,
 * _podeNavegar is false, so navigation confirmations requested meanwhile are dropped.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCartaoFichaViewModel: FichaBaseCallBack<CartaoDto, InclusaoCartaoViewModel>
    {
        private bool _podeNavegar = true;
        private Action _abandonouAlteracaoesCallback;

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            _abandonouAlteracaoesCallback = navigationParameters["AbandonouAlteracoesCallback"] as Action;
        }

        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Returning without calling continuationCallback leaves that navigation request
            // unanswered.
            if (!_podeNavegar)
                return;
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        public override void FecharView()
        {
            _podeNavegar = false;
            _abandonouAlteracaoesCallback();
            _podeNavegar = true;
            base.FecharView();
        }
    }
}
