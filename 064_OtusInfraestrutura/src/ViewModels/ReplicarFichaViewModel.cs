/*
 * Screen-level view model for replicating a payment or receipt parcel. It reads the parcel from
 * the navigation parameters and, on the first navigation, builds a ReplicarFormulario around it.
 * The form receives the injected services, the parcel and a close delegate that points back at
 * this view.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using System;

namespace Otus.Infraestrutura.ViewModels
{
    public class ReplicarFichaViewModel : FichaBase<PagamentoRecebimentoDto, ReplicarViewModel>
    {
        #region Declarações

        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        private readonly IBoletoProxyService _boletoProxyService;

        private PagamentoRecebimentoDto _parcela;
        private Action _fecharView;
        #endregion

        #region Construtores

        public ReplicarFichaViewModel(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base("Replicar parcelas")
        {
            _service = service;
            _notificacao = notificacao;
            _boletoProxyService = boletoProxyService;
        }

        #endregion

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {

            // The as cast leaves _parcela null when the entry is not a PagamentoRecebimentoDto.
            _parcela = navigationParameters["Parcela"] as PagamentoRecebimentoDto;

            // Only the first navigation builds the form, so a later parcel is stored here while
            // the existing form keeps the one it was created with.
            if (Formulario == null)
            {
                CriarFormulario();
            }

            DisableConfirmOnClose();
        }

        protected override void CriarFormulario()
        {
            // FecharViewAction hands the form a delegate bound to this instance, so the inner view
            // model can close this view.
            Formulario = new ReplicarFormulario(_service, _notificacao, _boletoProxyService, _parcela, FecharViewAction());
        }

        public Action FecharViewAction()
        {
            return FecharView;
        }

    }
}
