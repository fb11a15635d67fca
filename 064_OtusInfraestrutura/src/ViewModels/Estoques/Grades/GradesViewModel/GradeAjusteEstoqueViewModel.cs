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
    /// Shared base for adjustment grids. It holds the company product's stock and merges rows and
    /// columns added during editing into the saved dto.
    /// </summary>
    public abstract class GradeAjusteEstoqueViewModel : GradeViewModelBase
    {
        protected readonly EstoqueGradeDto EstoqueProdutoEmpresa;

        protected GradeAjusteEstoqueViewModel(EstoqueGradeDto estoque,
                    EstoqueGradeDto estoqueProdutoEmpresa, System.Action adicionarItemGrade)
            : base(estoque)
        {
            EstoqueProdutoEmpresa = estoqueProdutoEmpresa;
            // The command runs the action the caller supplies, with no can-execute check, so it is
            // always enabled.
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
            // Keep the list so AtualizarDto can append it later. Only entry items receive it now;
            // other item types are left untouched.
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
            // The base copy runs first, so the appended rows and columns are added on top of its
            // result and not overwritten by it.
            base.AtualizarDto(ref dto);
            // Null means no update has been made through AtualizarLinhasColunas, so the dto's rows
            // and columns stay as the base left them.
            if (HelperObject.IsNull(LinhasColunasDtoAtualizado))
                return;

            // A null list becomes empty. The new entries are appended and not de-duplicated, so
            // calling this twice adds them twice.
            var linhasColunasEstoque = HelperObject.To<EstoqueGradeDto>(dto).LinhasColunas.ToListEmptyWhenNull();
            linhasColunasEstoque.AddRange(LinhasColunasDtoAtualizado);

            HelperObject.To<EstoqueGradeDto>(dto).LinhasColunas = linhasColunasEstoque;
        }
    }
}
