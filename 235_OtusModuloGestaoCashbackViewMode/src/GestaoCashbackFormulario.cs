/*
 * Builds the cashback management form as three tabs: credits, debits and transfer. The constructor
 * receives the print service and one delegate per operation, and it wires each delegate into the
 * view model that triggers it. Each content view model is wrapped in a tab view model, which
 * supplies the tab's title. Only the credit and debit view models are kept in fields.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoCashback.ViewModels;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class GestaoCashbackFormulario : Formulario
    {
        #region Atributos

        private CreditoCashbackViewModel _creditoCashbackViewModel;
        private CreditoCashbackAbaViewModel _creditoCashbackAbaViewModel;
        private DebitoCashbackViewModel _debitoCashbackViewModel;
        private DebitoCashbackAbaViewModel _debitoCashbackAbaViewModel;
        #endregion

        #region Construtores

        public GestaoCashbackFormulario(IImpressaoRelatorioService impressaoRelatorioService, Action<DateTime, DateTime> obterCreditosCashback, Action<DateTime, DateTime> obterDebitosCashback, Action<TransferenciaCashbackDto> transferirCashback)
        {
            // Tab creation goes through ThreadPrincipal.Executar, and positioning on the first tab
            // is requested only after that call.
            ThreadPrincipal.Executar(() =>
            {
                ProjetarAbas(impressaoRelatorioService, obterCreditosCashback, obterDebitosCashback, transferirCashback);
            });
            PosicionarNaPrimeiraAba();
        }

        #endregion

        #region Métodos

        private void ProjetarAbas(IImpressaoRelatorioService impressaoRelatorioService, Action<DateTime, DateTime> obterCreditosCashback, Action<DateTime, DateTime> obterDebitosCashback, Action<TransferenciaCashbackDto> transferirCashback)
        {
            _creditoCashbackViewModel = new CreditoCashbackViewModel(obterCreditosCashback, impressaoRelatorioService);
            _creditoCashbackAbaViewModel = new CreditoCashbackAbaViewModel(_creditoCashbackViewModel);
            _debitoCashbackViewModel = new DebitoCashbackViewModel(obterDebitosCashback, impressaoRelatorioService);
            _debitoCashbackAbaViewModel = new DebitoCashbackAbaViewModel(_debitoCashbackViewModel);

            // The tabs are passed in credit, debit and transfer order. The transfer tab and its
            // view model are created inline, so this form keeps no reference to them.
            AdicionarProjetarAbas(_creditoCashbackAbaViewModel, _debitoCashbackAbaViewModel, new TransferenciaCashbackAbaViewModel(new TransferenciaCashbackViewModel(transferirCashback)));
        }

        #endregion
    }
}
