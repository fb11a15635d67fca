/*
 * Grade stock: Normal quantities plus a set of ItemGrade entries. ValidarGrade enforces unique
 * barcodes among them by clearing repeats in place. GradeNull is the empty null-object form, with
 * zero quantities and no items.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque
{
    public class GradeNull : Grade
    {
        public GradeNull() : base(
            0m, 0m, 0m,
            Enumerable.Empty<ItemGradeNull>())
        {
        }
    }

    public class Grade : Normal
    {
        public Grade(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima,
            IEnumerable<ItemGrade> itens, string id = "") : base(quantidade, quantidadeMaxima, quantidadeMinima, id)
        {
            Itens = itens;
        }

        /// <summary>
        /// Keeps the first item for each non-empty barcode and blanks the barcode on later items
        /// that repeat it. Example: items "123", "123", "456" give "123", "", "456".
        /// </summary>
        public void ValidarGrade()
        {
            // Items with empty barcodes are left out. The list is built with ToList before the
            // loop, so clearing barcodes doesn't change the grouping being iterated. GroupBy keeps
            // source order inside each group, so the first occurrence is seen first.
            var listaItensDuplicados =
                Itens.Where(i => !string.IsNullOrEmpty(i.CodigoBarras)).GroupBy(i => i.CodigoBarras).Where(i => i.Count() > 1)
                    .SelectMany(x => x)
                    .ToList();

            var listaCodigosBarrasRetirados = new List<string>();

            foreach (var item in listaItensDuplicados)
            {
                if (listaCodigosBarrasRetirados.Contains(item.CodigoBarras))
                {
                    // The barcode was already seen, so this later duplicate loses its barcode.
                    item.SetarCodigoBarras(string.Empty);
                }
                else
                {
                    listaCodigosBarrasRetirados.Add(item.CodigoBarras);
                }
            }
        }

        public IEnumerable<ItemGrade> Itens { get; }
    }
}
