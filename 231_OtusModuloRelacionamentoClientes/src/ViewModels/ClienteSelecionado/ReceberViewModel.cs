/*
 * Backs the accounts-receivable tab of a selected client in the same way as the payables pair. The
 * view model exposes the installment history list it was constructed with as Itens on projection
 * and is always valid, and the tab class supplies the title and subtitle.
 */
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;


namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class ReceberViewModel : ViewModelDtoBase<IEnumerable<HistoricoParcelaDto>>
    {
        public IEnumerable<HistoricoParcelaDto> Itens { get; set; }

        public ReceberViewModel(IEnumerable<HistoricoParcelaDto> dto)
            : base(dto)
        {
            
        }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // Itens remains null until this projection runs.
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

    public class ReceberAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public ReceberAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Receber", "Lançamentos contas a receber", viewModel)
        {
        }
    }
}
