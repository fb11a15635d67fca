/*
 * Backs the accumulated-product-movements tab of a selected client. The tab class passes its title
 * and subtitle to its base. The view model exposes the accumulated history list it was built with
 * as Itens on projection and always reports itself valid.
 */
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class MovimentacaoAcumuladaProdutoAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public MovimentacaoAcumuladaProdutoAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Produtos", "Movimentações acumuladas", viewModel)
        {
        }

    }

    public class MovimentacaoAcumuladaProdutoViewModel : ViewModelDtoBase<IEnumerable<HistoricoAcumuladoProdutoDto>>
    {
        public IEnumerable<HistoricoAcumuladoProdutoDto> Itens { get; set; }

        public MovimentacaoAcumuladaProdutoViewModel(IEnumerable<HistoricoAcumuladoProdutoDto> dto)
            : base(dto)
        {
            
        }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // Itens is null until this projection runs.
            Itens = Dto;
        }
        #endregion

        #region Overrides of ViewModelDtoBase

        /// <summary>
        /// Returns true regardless of the data, including an empty list.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }

        #endregion
    }
}
