/*
 * Turns a movement item into stock data on an ItemDocumentoProduto, choosing the stock setter from
 * the item's TipoItemMovimentacao. Serial and grade items fall back to the plain setter when they
 * carry no detail rows, while lote items always go through the lote setter. The private helpers
 * reshape the detail rows into the forms the setters take: serial codes as strings, and grade and
 * lote rows as ExpandoObject records built field by field. Every setter call passes zero as its
 * second and third arguments.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class EstoqueProjection
    {
        public static void CriarEstoque(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItem item, DateTime dataHoraMovimentacao, Boolean movimentacaoCancelada)
        {
            // Any type other than SERIAL, GRADE or LOTE reaches the default branch and is stored
            // with the plain setter.
            switch (item.TipoItemMovimentacao)
            {
                case TipoItemMovimentacao.SERIAL:
                    // An item typed SERIAL with no serial rows is stored as a plain quantity, so
                    // SetarEstoqueSerial never gets an empty code list.
                    if (item.MovimentacoesItemSerial.Any())
                    {
                        itemDocumentoAuxiliarProduto.SetarEstoqueSerial(item.Quantidade, 0, 0,
                            CriaItensEstoqueSerial(item.MovimentacoesItemSerial), dataHoraMovimentacao, movimentacaoCancelada);
                    }
                    else
                        itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade, 0, 0, dataHoraMovimentacao, movimentacaoCancelada);
                    break;
                case TipoItemMovimentacao.GRADE:
                    if (item.MovimentacoesItemGrade.Any())
                    {
                        itemDocumentoAuxiliarProduto.SetarEstoqueGrade(item.Quantidade, 0, 0,
                            CriarItensEstoqueGrade(item.MovimentacoesItemGrade), dataHoraMovimentacao, movimentacaoCancelada);
                    }
                    else
                        itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade, 0, 0, dataHoraMovimentacao, movimentacaoCancelada);
                    break;
                case TipoItemMovimentacao.LOTE:
                        // There is no Any check here, so an empty lote list still goes to
                        // SetarEstoqueLoteNormal, with the extra true argument.
                        itemDocumentoAuxiliarProduto.SetarEstoqueLoteNormal(item.Quantidade, 0, 0, true,
                            CriarItensEstoqueLote(item.MovimentacoesItemLote), dataHoraMovimentacao, movimentacaoCancelada);
                    break;
                default:
                    itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade, 0, 0, dataHoraMovimentacao, movimentacaoCancelada);
                    break;
            }
        }

        private static IEnumerable<String> CriaItensEstoqueSerial(IEnumerable<MovimentacaoItemSerial> seriais)
        {
            // Select is deferred, so the codes are read from the serial rows only when the
            // returned sequence is enumerated.
            return seriais.Select(s => s.Codigo);
        }

        private static IEnumerable<dynamic> CriarItensEstoqueGrade(IEnumerable<MovimentacaoItemGrade> grades)
        {
            // Each grade row becomes an ExpandoObject whose members are bound at runtime, so the
            // compiler does not catch a renamed key here. Minimum and maximum quantities are
            // always 0m.
            var retorno = new List<ExpandoObject>();

            foreach (var i in grades)
            {
                dynamic itemGrade = new ExpandoObject();
                itemGrade.CodigoBarras = i.Barras;
                itemGrade.Linha = i.DescricaoLinha;
                itemGrade.Coluna = i.DescricaoColuna;
                itemGrade.Quantidade = i.Quantidade;
                itemGrade.QuantidadeMinima = 0m;
                itemGrade.QuantidadeMaxima = 0m;

                retorno.Add(itemGrade);
            }

            return retorno;
        }

        private static IEnumerable<dynamic> CriarItensEstoqueLote(IEnumerable<MovimentacaoItemLote> lotes)
        {
            var retorno = new List<ExpandoObject>();

            foreach (var i in lotes)
            {
                dynamic itemGrade = new ExpandoObject();
                itemGrade.Numero = i.Numero;
                itemGrade.DataFabricacao = i.DataFabricacao;
                itemGrade.DataValidade = i.DataValidade;
                // The key's word order differs from the source property PrecoTabeladoOuMaximo, and
                // both names are used as they stand.
                itemGrade.PrecoMaximoOuTabelado = i.PrecoTabeladoOuMaximo;
                itemGrade.Quantidade = i.Quantidade;
                itemGrade.QuantidadeMaxima = 0m;
                itemGrade.QuantidadeMinima = 0m;

                retorno.Add(itemGrade);
            }
            return retorno;
        }
    }
}
