/*
 * Builds the items of an entry grid being updated. Edited entries whose Estoque.Id exists in the
 * company product's grid become ItemGradeEntradaViewModel with their own Estoque, while the rest
 * become ItemGradeEntradaCadastroViewModel placed after them.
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
    public class GradeEntradaAtualizarViewModel : GradeEntradaViewModel
    {

        public GradeEntradaAtualizarViewModel(EstoqueGradeDto estoque,
            EstoqueGradeDto estoqueProdutoEmpresa, System.Action adicionarItemGrade)
            : base(estoque, estoqueProdutoEmpresa, adicionarItemGrade)
        {
        }

        /// <summary>
        /// Criar os itens da grade
        /// </summary>
        protected override IEnumerable<ItemGradeViewModelBase> CriarItensGrade()
        {
            // Reads Estoque.Id on both sides, so every grid entry must carry an Estoque; these
            // matched items keep the order of Dto.Grades.
            var itens = Dto.Grades.Where(x => EstoqueProdutoEmpresa.Grades.Any(i => i.Estoque.Id == x.Estoque.Id)).Select(
                gradeDto => new ItemGradeEntradaViewModel(gradeDto, gradeDto.Estoque)).Cast<ItemGradeViewModelBase>().ToListEmptyWhenNull();
            // The complement of the filter above: ids 4,5 against company id 5 give entrada(5)
            // first, then cadastro(4).
            var itensRestantes =
                Dto.Grades.Where(x => EstoqueProdutoEmpresa.Grades.All(i => i.Estoque.Id != x.Estoque.Id));
            itens.AddRange(itensRestantes.Select(gradeDto => new ItemGradeEntradaCadastroViewModel(gradeDto)).ToListEmptyWhenNull());

            return itens;
        }
    }
}
