/*
 * Holds the movement-history and contracts tabs of a selected client, with the contracts classes
 * placed beside the movement-history ones. Each Aba class only passes its tab title and subtitle,
 * along with the wrapped view model, to its base. Each list view model exposes the list it was
 * built with as Itens once projected and always reports itself valid.
 */
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class HistoricoMovimentacaoAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public HistoricoMovimentacaoAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Movimentações", "Histórico de lançamentos", viewModel)
        {
        }
    }

    public class ContratosAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public ContratosAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Contratos", "Histórico de contratos", viewModel)
        {
        }
    }

    /// <summary>
    /// Holds contract-management records; its DTO type is written with its full namespace because
    /// no using directive in this file brings it in.
    /// </summary>
    public class ContratosViewModel : ViewModelDtoBase<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.GestaoContratos.GestaoContratoDto>>
    {
        public IEnumerable<MelriRa.Application.Main.Dto.Financeiros.GestaoContratos.GestaoContratoDto> Itens { get; set; }

        public ContratosViewModel(IEnumerable<MelriRa.Application.Main.Dto.Financeiros.GestaoContratos.GestaoContratoDto> dto)
            : base(dto)
        {
            
        }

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

    /// <summary>
    /// Holds the person's movement history records, passed in at construction.
    /// </summary>
    public class HistoricoMovimentacaoViewModel : ViewModelDtoBase<IEnumerable<HistoricoMovimentacaoPessoaDto>>
    {
        public IEnumerable<HistoricoMovimentacaoPessoaDto> Itens { get; set; }

        public HistoricoMovimentacaoViewModel(IEnumerable<HistoricoMovimentacaoPessoaDto> dto)
            : base(dto)
        { }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // Itens stays null until this runs.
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
}
