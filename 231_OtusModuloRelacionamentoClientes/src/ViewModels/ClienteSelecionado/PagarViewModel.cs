/*
 * Backs the accounts-payable tab of a selected client. The view model exposes the installment
 * history list it was built with as Itens when projected and is always valid. The tab class
 * supplies the tab title and subtitle.
 */
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class PagarViewModel : ViewModelDtoBase<IEnumerable<HistoricoParcelaDto>>
    {
        public IEnumerable<HistoricoParcelaDto> Itens { get; set; }

        /// <summary>
        /// Shares the installment history DTO type with the receivables view model; the caller
        /// decides which entries it receives.
        /// </summary>
        public PagarViewModel(IEnumerable<HistoricoParcelaDto> dto)
            : base(dto)
        { }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            Itens = Dto;
        }
        #endregion

        #region Overrides of ViewModelDtoBase

        public override bool Valido
        {
            get { return true; }
        }

        #endregion
    }

    public class PagarAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public PagarAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Pagar", "Lançamentos contas a pagar", viewModel)
        {
        }
    }
}
