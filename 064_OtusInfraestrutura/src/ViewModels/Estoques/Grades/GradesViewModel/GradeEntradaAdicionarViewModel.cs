/*
 * Builds the items of an entry grid for adding stock, taking them from the company product's grid
 * rather than from the edited Dto's own grades.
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

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel
{
    public class GradeEntradaAdicionarViewModel : GradeEntradaViewModel
    {
        public GradeEntradaAdicionarViewModel(EstoqueGradeDto estoque,
            EstoqueGradeDto estoqueProdutoEmpresa, System.Action adicionarItemGrade)
            : base(estoque, estoqueProdutoEmpresa, adicionarItemGrade)
        {
        }

        /// <summary>
        /// Criar os itens da grade
        /// </summary>
        protected override IEnumerable<ItemGradeViewModelBase> CriarItensGrade()
        {
            // One ItemGradeEntradaViewModel per company grid entry, with a null second argument,
            // so count and order follow EstoqueProdutoEmpresa.Grades, and an empty company grid
            // gives no items.
            return EstoqueProdutoEmpresa.Grades.Select(
                gradeDto => new ItemGradeEntradaViewModel(gradeDto, null)).ToListEmptyWhenNull();
        }
    }
}
