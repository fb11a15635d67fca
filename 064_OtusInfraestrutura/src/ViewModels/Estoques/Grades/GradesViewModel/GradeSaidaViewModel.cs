/*
 * Builds the items of an exit grid from the company product's grid, pairing each entry with the
 * stock of the edited Dto's grade that has the same barcode.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Resource.ModuloGeral;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel
{
    public class GradeSaidaViewModel : GradeViewModelBase
    {
         private readonly EstoqueGradeDto _estoqueProdutoEmpresa;

        public GradeSaidaViewModel(EstoqueGradeDto estoque,
                                EstoqueGradeDto estoqueProdutoEmpresa)
            : base(estoque)
        {
            _estoqueProdutoEmpresa = estoqueProdutoEmpresa;
        }

        /// <summary>
        /// Criar os itens da grade
        /// </summary>
        protected override IEnumerable<ItemGradeViewModelBase> CriarItensGrade()
        {
            var grades = new List<ItemGradeViewModelBase>();

            // Produces exactly one item per company grid entry, in the same order.
            foreach (var grade in _estoqueProdutoEmpresa.Grades)
            {
                // The first Dto grade with an equal CodigoBarras supplies the stock; with no match
                // estoque is null and the item is still added, e.g. company barcodes A,B and Dto
                // only A give (A, stock of A) and (B, null).
                var estoque = Dto.Grades.FirstOrDefault(x => x.CodigoBarras == grade.CodigoBarras)?.Estoque;
                grades.Add(new ItemGradeSaidaViewModel(grade, estoque));
            }

            return grades.ToListEmptyWhenNull();
        }
    }
}
