/*
 * Builds the item list for a stock-adjustment grid being updated. Entries of the edited stock
 * whose Estoque.Id also occurs in the company product's grid become ItemGradeEntradaViewModel
 * bound to that Estoque, and every other entry becomes an ItemGradeEntradaCadastroViewModel.
 */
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

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel
{
    public class GradeAjusteEstoqueAtualizarViewModel : GradeAjusteEstoqueViewModel
    {
        public GradeAjusteEstoqueAtualizarViewModel(EstoqueGradeDto estoque,
            EstoqueGradeDto estoqueProdutoEmpresa, System.Action adicionarItemGrade)
            : base(estoque, estoqueProdutoEmpresa, adicionarItemGrade)
        {
        }

        /// <summary>
        /// Criar os itens da grade
        /// </summary>
        protected override IEnumerable<ItemGradeViewModelBase> CriarItensGrade()
        {
            // Every grid entry on both sides needs a non-null Estoque here, because Id is read
            // from it; matched items keep Dto.Grades order.
            var itens = Dto.Grades.Where(x => EstoqueProdutoEmpresa.Grades.Any(i => i.Estoque.Id == x.Estoque.Id)).Select(
                gradeDto => new ItemGradeEntradaViewModel(gradeDto, gradeDto.Estoque)).Cast<ItemGradeViewModelBase>().ToListEmptyWhenNull();
            // All with != is the exact complement of Any with ==, so each entry goes into one
            // group only: Dto ids 1,2,3 against company id 2 give entrada(2), then cadastro(1),
            // cadastro(3).
            var itensRestantes =
                Dto.Grades.Where(x => EstoqueProdutoEmpresa.Grades.All(i => i.Estoque.Id != x.Estoque.Id));
            itens.AddRange(itensRestantes.Select(gradeDto => new ItemGradeEntradaCadastroViewModel(gradeDto)).ToListEmptyWhenNull());

            return itens;
        }
    }
}
