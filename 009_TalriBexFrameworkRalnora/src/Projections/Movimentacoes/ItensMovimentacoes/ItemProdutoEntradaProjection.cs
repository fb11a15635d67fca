/*
 * Builds an entry product item from a MovimentacaoItem. The constructor takes quantity, price,
 * discount, expenses, freight, insurance, totals, date, product id, NCM, CFOP and CEST. The Base
 * extensions then apply stock, product history, PIS, COFINS, IPI and ICMS in turn to the same
 * object.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Types;
using System;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaProjection
    {
        public static ItemDocumentoEntradaProduto CriarItemProdutoEntrada(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // An item without its own date (DateTime.MinValue) takes the movement date, and a
            // missing ICMS record gives a null CEST.
            var itemProduto = new ItemDocumentoEntradaProduto(item.Quantidade, 3, item.Preco, 3, 0M, item.DescontoCalculado, 0M, item.OutrasDespesas, item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, string.Empty, item.Historico.IdProdutoServico, item.Historico.CodigoNcm, 0, ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.CodigoCfop, string.Empty, item.ItemIcms?.Cest);
            itemProduto.CriarEstoque(item, dataHoraMovimentacao, movimentacaoCancelada);
            itemProduto.ProjetarHistoricoProdutoServico(item);
            itemProduto.ProjetarItemPis(item.ItemPis);
            itemProduto.ProjetarItemCofins(item.ItemCofins);
            itemProduto.ProjetarItemItemIpiProduto(item.ItemIpi, origemMovimentacao);
            itemProduto.ProjetarItemPercentualProduto(item, origemMovimentacao, ufCodigoIbgePessoa);
            return itemProduto;
        }

        /// <summary>
        /// Items from EcfNfceItem or CtrlFacilItem are never marked cancelled; every other origin
        /// keeps the item's own flag. Example: origin CtrlFacilItem with Cancelado true yields
        /// false.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            var origemMovimentacao = (OrigemMovimentacao)origem;

            if (origemMovimentacao == OrigemMovimentacao.EcfNfceItem ||
                origemMovimentacao == OrigemMovimentacao.CtrlFacilItem)
            {
                return false;
            }

            return itemCancelado;
        }
    }
}
