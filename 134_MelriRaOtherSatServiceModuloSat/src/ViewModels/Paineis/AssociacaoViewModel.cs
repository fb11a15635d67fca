/*
 * Lets the user link a company's signature to the SAT device. The company list is refilled from
 * each HabilitacaoSatResponse event. AssociarCommand then builds a SatAssociarAssinatura from the
 * selected company and sends it through ISatService. The outcome, or any exception message, is
 * shown in a confirmation dialog.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Other.SatService.Infraestrutura;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Other.SatService.Infraestrutura.Events;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class AssociacaoViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// Prefixed to the selected company's Cnpj to build CnpjValue in Associar.
        /// </summary>
        private const string CnpjSoftwareHouse = "00000000000000";
        private readonly ISatService _satService;

        public Lista<DadosEmpresasHabilitacaoSat> DadosEmpresas { get; set; } = new Lista<DadosEmpresasHabilitacaoSat>();

        public AssociacaoViewModel(ISatService satService, IEventPublisher eventPublisher)
        {
            _satService = satService;
            // Valid comes from ViewModelValidationBase, so the command is enabled only while
            // validation passes.
            AssociarCommand = new DelegateCommand(Associar, Valid);

            // Each response replaces the whole list rather than merging with it.
            // RaisePropertyChanged makes the bound view reload the list.
            eventPublisher.GetEvent<HabilitacaoSatResponse>(response =>
            {
                DadosEmpresas.Limpar();
                DadosEmpresas.Adicionar(response.DadosEmpresas);
                RaisePropertyChanged(() => DadosEmpresas);
            });
        }

        private void Associar()
        {
            try
            {
                // A missing service or a missing Sat both raise the SatNaoConfigurado message. The
                // catch below then shows it as a dialog.
                if (_satService?.Sat == null)
                {
                    throw new Exception(new SatNaoConfigurado().Mensagem);
                }
                var sat = _satService.Sat;
                // If no company is selected, ItemSelecionado access throws. That exception is
                // caught below and its message is shown.
                var dadosSat = new SatAssociarAssinatura
                {
                    AssinaturaCnpjs = DadosEmpresas.ItemSelecionado.AssinaturaSat,
                    CnpjValue = CnpjSoftwareHouse + DadosEmpresas.ItemSelecionado.Cnpj
                };
                var associarAssinatura = sat.AssociarAssinatura(dadosSat);
                DialogoFactory.MostrarDialogoConfirma(associarAssinatura.MensagemDeOperacaoConcluidaComSucesso);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        public void ProjectedAsViewModel()
        {
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public ICommand AssociarCommand { get; set; }
    }

}
