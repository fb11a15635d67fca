using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using DevExpress.Mvvm;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel
{
    /// <summary>
    /// Entry counterpart of the adjustment base. It merges added rows and columns into the dto
    /// after the base update.
    /// </summary>
    public abstract class GradeEntradaViewModel : GradeViewModelBase
    {
        protected readonly EstoqueGradeDto EstoqueProdutoEmpresa;

        protected GradeEntradaViewModel(EstoqueGradeDto estoque,
            EstoqueGradeDto estoqueProdutoEmpresa, System.Action adicionarItemGrade)
            : base(estoque)
        {
            EstoqueProdutoEmpresa = estoqueProdutoEmpresa;
            // The caller's action runs with no can-execute condition.
            AdicionarItemGradeCommand = new DelegateCommand(adicionarItemGrade);
        }

        /// <summary>
        /// Lista de LinhasColunas atualizado pelo estoque
        /// </summary>
        public IEnumerable<LinhaColunaDto> LinhasColunasDtoAtualizado { get; set; }

        /// <summary>
        /// Command responsável por atualizar o estoque da grade atual
        /// </summary>
        public ICommand AdicionarItemGradeCommand { get; set; }

        /// <summary>
        /// Método responsável por atualizar as dimensoes da Grade do estoque, ou seja linhas e colunas
        /// </summary>
        /// <param name="linhasColunas">Linhas e colunas atualizadas</param>
        public void AtualizarLinhasColunas(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // Stored for AtualizarDto and pushed only to items that implement IItemGradeEntrada.
            LinhasColunasDtoAtualizado = linhasColunas;
            foreach (var itemGrade in ItensGrade.Itens.OfType<IItemGradeEntrada>())
            {
                itemGrade.SetarLinhaColuna(linhasColunas);
            }
        }

        /// <summary>
        /// Atualiza as linhas e coluna do dto da Grade
        /// </summary>
        /// <typeparam name="T">Tipo</typeparam>
        /// <param name="dto">Dto da grade</param>
        public override void AtualizarDto<T>(ref T dto)
        {
            // Base first, then the added rows and columns are appended to what it wrote.
            base.AtualizarDto(ref dto);
            // Null means nothing was added during editing, so the dto is left as the base set it.
            if (HelperObject.IsNull(LinhasColunasDtoAtualizado))
                return;

            // A null list becomes empty. Appending does not de-duplicate, so repeated calls
            // duplicate entries.
            var linhasColunasEstoque = HelperObject.To<EstoqueGradeDto>(dto).LinhasColunas.ToListEmptyWhenNull();
            linhasColunasEstoque.AddRange(LinhasColunasDtoAtualizado);

            HelperObject.To<EstoqueGradeDto>(dto).LinhasColunas = linhasColunasEstoque;
        }
    }
}
