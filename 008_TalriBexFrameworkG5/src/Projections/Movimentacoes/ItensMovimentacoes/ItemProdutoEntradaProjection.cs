/*
 * Produces the general ItemDocumentoEntradaProduto for an entry movement item. It fills the item
 * from quantity, price, totals, NCM, CFOP and CEST. Then it applies the stock, product history,
 * PIS, COFINS, IPI and percentage projections to it in that order and returns it.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaProjection
    {
        public static ItemDocumentoEntradaProduto CriarItemProdutoEntrada(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var icms = totalizacao.MovimentacaoItemIcms;

            // Zero decimal places default to 3, and a MinValue DataHora falls back to the
            // movement's date. icms?.Cest passes a null CEST when the totalizacao has no ICMS
            // record, instead of throwing.
            var itemProdutosEntrada = new ItemDocumentoEntradaProduto(
                 item.Quantidade,
                 item.DecimaisQuantidade == 0 ? 3 : item.DecimaisQuantidade,
                 item.Preco,
                 item.DecimaisPrecoUnitario == 0 ? 3 : item.DecimaisPrecoUnitario,
                 totalizacao.DescontoDigitado,
                 totalizacao.DescontoCalculado,
                 0m,
                 totalizacao.OutrasDespesas,
                 totalizacao.Frete,
                 totalizacao.Seguro,
                 totalizacao.Total,
                 totalizacao.TotalBruto,
                 item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                 item.Observacao,
                 item.ProdutoEServicoId,
                 historico.CodigoNcm,
                 item.FatorConversaoId,
                 ValidarItemCancelado(origemMovimentacao, item.Cancelado),
                 item.Cfop.Codigo,
                 item.ObservacaoDigitada,
                 icms?.Cest);

            // Each projection gets the already built item plus the source data it reads. The IPI
            // and percentage projections also take the origin, and the percentage projection also
            // takes the person's IBGE state code.
            EstoqueProjection.CriarEstoque(itemProdutosEntrada, item, dataHoraMovimentacao, movimentacaoCancelada);
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemProdutosEntrada, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemProdutosEntrada, item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemProdutosEntrada, item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemProdutosEntrada, item.MovimentacaoItemTotalizacao.MovimentacaoItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemProdutosEntrada, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemProdutosEntrada;
        }

        /// <summary>
        /// Lmc, Pdv and Servico origins never yield a canceled item, which is the widest set of the
        /// entry projections. For example, origin Servico with Cancelado.Sim gives false, while an
        /// unlisted origin with Cancelado.Sim gives true.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var isVenda = (OrigemMovimentacao)origem;

            if (isVenda == OrigemMovimentacao.Lmc || isVenda == OrigemMovimentacao.Pdv || isVenda == OrigemMovimentacao.Servico)
            {
                return false;
            }

            return itemCancelado == Cancelado.Sim;
        }
    }
}
