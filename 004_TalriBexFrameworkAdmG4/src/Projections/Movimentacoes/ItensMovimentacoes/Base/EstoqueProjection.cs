/*
 * Chooses how an item's stock is set on a product document item, based on the runtime type of the
 * item's Estoque. Serial stock sends the serial codes. Grade stock sends one dynamic row per grade
 * cell. Any other stock uses the plain setter. In all three cases the quantity, the movement time
 * and the cancel flag are forwarded, with zero for the second and third decimals.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class EstoqueProjection
    {
        public static void CriarEstoque(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItem item, DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            // The checks run in order: serial first, then grade. Anything that is neither falls
            // through to SetarEstoqueNormal.
            if (item.Estoque.Is<QuantidadeSerial>())
            {
                itemDocumentoAuxiliarProduto.SetarEstoqueSerial(item.Quantidade,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                CriaItensEstoqueSerial(item.Estoque.To<QuantidadeSerial>().Itens),
                                                                dataHoraMovimentacao,
                                                                movimentacaoCancelada);

            }
            else if (item.Estoque.Is<QuantidadeGrade>())
            {
                itemDocumentoAuxiliarProduto.SetarEstoqueGrade(item.Quantidade,
                                                               decimal.Zero,
                                                               decimal.Zero,
                                                               CriarItensEstoqueGrade(item.Estoque.To<QuantidadeGrade>().Itens),
                                                               dataHoraMovimentacao,
                                                               movimentacaoCancelada);
            }
            else
            {
                itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                dataHoraMovimentacao,
                                                                movimentacaoCancelada);
            }
        }

        /// <summary>
        /// ToList materializes the codes, so the setter receives a finished list of Codigo strings
        /// in input order, not a deferred query.
        /// </summary>
        private static IEnumerable<string> CriaItensEstoqueSerial(IEnumerable<ItemQuantidadeSerial> seriais) =>
            seriais.Select(s => s.Codigo).ToList();

        /// <summary>
        /// Each grade becomes an ExpandoObject. The consumer then reads its fields by name:
        /// CodigoBarras, Linha, Coluna, Quantidade, QuantidadeMinima and QuantidadeMaxima.
        /// </summary>
        private static IEnumerable<object> CriarItensEstoqueGrade(IEnumerable<ItemQuantidadeGrade> grades)
        {
            var gradesDynamic = new List<ExpandoObject>();

            foreach (var grade in grades)
            {
                dynamic itemGrade = new ExpandoObject();
                // The barcode is always empty, and the minimum and maximum are always zero. Only
                // the line, the column and the quantity come from the grade.
                itemGrade.CodigoBarras = string.Empty;
                // Linha and Coluna carry the Descricao text of the grade's line and column, not
                // their identifiers.
                itemGrade.Linha = grade.Linha.Descricao;
                itemGrade.Coluna = grade.Coluna.Descricao;
                itemGrade.Quantidade = grade.Estoque.Quantidade;
                itemGrade.QuantidadeMinima = 0.0M;
                itemGrade.QuantidadeMaxima = 0.0M;

                gradesDynamic.Add(itemGrade);
            }

            return gradesDynamic;
        }
    }
}
