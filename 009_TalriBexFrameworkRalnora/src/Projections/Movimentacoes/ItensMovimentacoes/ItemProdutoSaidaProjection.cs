/*
 * Builds an exit product item the same way as the entry projection, with the same constructor
 * arguments and the same order of stock, history, PIS, COFINS, IPI and ICMS steps; only the
 * cancelled-item rule differs.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Types;
using System;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoSaidaProjection
    {
        public static ItemDocumentoSaidaProduto CriarItemProdutoSaida(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // Date and CEST fall back as in the entry item: a MinValue date takes the movement
            // date, and no ICMS record gives a null CEST.
            var itemProduto = new ItemDocumentoSaidaProduto(item.Quantidade, 3, item.Preco, 3, 0M, item.DescontoCalculado, 0M, item.OutrasDespesas, item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, string.Empty, item.Historico.IdProdutoServico, item.Historico.CodigoNcm, 0, ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.CodigoCfop, string.Empty, item.ItemIcms?.Cest);
            itemProduto.CriarEstoque(item, dataHoraMovimentacao, movimentacaoCancelada);
            itemProduto.ProjetarHistoricoProdutoServico(item);
            itemProduto.ProjetarItemPis(item.ItemPis);
            itemProduto.ProjetarItemCofins(item.ItemCofins);
            itemProduto.ProjetarItemItemIpiProduto(item.ItemIpi, origemMovimentacao);
            itemProduto.ProjetarItemPercentualProduto(item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemProduto;
        }

        /// <summary>
        /// Here WebPedido and WebPedidoTecnico are the origins that force false; other origins,
        /// including EcfNfceItem, keep the item's Cancelado value. Example: WebPedido with
        /// Cancelado true yields false.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            var origemMovimentacao = (OrigemMovimentacao)origem;

            if (origemMovimentacao == OrigemMovimentacao.WebPedido ||
                origemMovimentacao == OrigemMovimentacao.WebPedidoTecnico)
            {
                return false;
            }

            return itemCancelado;
        }
    }
}
