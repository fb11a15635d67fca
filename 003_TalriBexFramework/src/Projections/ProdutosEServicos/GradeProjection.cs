/*
 * Projects grade stock items into IItemEstoqueGrade domain objects, each carrying row, column,
 * barcode and quantity, plus its serial items when the item's stock is serial-tracked. The public
 * collection method maps each item through the private per-item method.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using TalriBex.Framework.Projections.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using Serial = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Serial;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class GradeProjection
    {
        private static IItemEstoqueGrade Morfar(ItemGrade itemGrade)
        {
            // Row and column are projected before the Null check, then reused for both the barcode
            // and the item itself.
            var linha = LinhaColunaProjection.Morfar(itemGrade.Linha);
            var coluna = LinhaColunaProjection.Morfar(itemGrade.Coluna);

            if (!itemGrade.Is<ItemGradeNull>())
            {
                return FluentFactory<ItemEstoqueGradeFactory>
                    .Init()
                    .SetarBarras(CodigoBarrasEx.Criar(itemGrade.CodigoBarras, linha, coluna))
                    .SetarLinha(linha)
                    .SetarColuna(coluna)
                    .SetarQuantidade(itemGrade.Estoque.Quantidade)
                    .SetarUsaSerial(itemGrade.Estoque.Is<Serial>())
                    .SetarSeriais((itemGrade.Estoque as Serial)?.Itens.MorfarCollection())
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<IItemEstoqueGrade> MorfarCollection(this IEnumerable<ItemGrade> itensGrades)
        {
            if (!itensGrades.Is<IEnumerable<ItemGradeNull>>())
            {
                // Select is lazy, so items are projected only when the result is enumerated, and
                // again on every enumeration. Null items become null entries.
                return itensGrades.Select(Morfar);
            }

            return null;
        }
    }
}
