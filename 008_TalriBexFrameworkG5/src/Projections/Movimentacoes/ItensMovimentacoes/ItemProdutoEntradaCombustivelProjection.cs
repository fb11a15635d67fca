/*
 * Turns a fuel purchase movement item into an ItemDocumentoEntradaProdutoCombustivel. The item's
 * quantity, price, totals, NCM, CFOP and CEST fill the constructor, and each LMC purchase record
 * adds a tank entry. The stock, product history, PIS, COFINS, IPI and percentage projections then
 * run on that same object before it is returned. The cancel flag comes from the movement origin as
 * well as from the item.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaCombustivelProjection
    {
        /// <summary>
        /// The totalizacao, its ICMS record, historico and Cfop are read without null checks, so a
        /// fuel entry item must carry all of them.
        /// </summary>
        public static ItemDocumentoEntradaProdutoCombustivel CriarItemProdutoEntradaCombustivel(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var icms = totalizacao.MovimentacaoItemIcms;

            // A decimal-places value of 0 counts as unset and becomes 3, so 0 gives 3 and 2 stays
            // 2. An item DataHora of DateTime.MinValue falls back to the movement's date and time.
            // A fixed 0m is passed right after DescontoCalculado.
            var itemProdutosEntradaCombustivel = new ItemDocumentoEntradaProdutoCombustivel(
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
                 icms.Cest);

            // Each LMC purchase record adds one AdicionarTanqueCombustivel call with its TanqueId
            // and Quantidade. An empty collection adds none, and a null one would throw in
            // foreach.
            foreach (var itens in item.MovimentacoesItemLmcCompra)
            {
                itemProdutosEntradaCombustivel.AdicionarTanqueCombustivel(
                    itens.TanqueId,
                    itens.Quantidade);
            }

            EstoqueProjection.CriarEstoque(itemProdutosEntradaCombustivel, item, dataHoraMovimentacao, movimentacaoCancelada);
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemProdutosEntradaCombustivel, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemProdutosEntradaCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemProdutosEntradaCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemProdutosEntradaCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemProdutosEntradaCombustivel, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemProdutosEntradaCombustivel;
        }

        /// <summary>
        /// Lmc and Pdv origins never report the item as canceled, whatever its own flag says. Any
        /// other origin returns true only for Cancelado.Sim. The int is cast to the enum, so the
        /// match is by numeric value.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var isVenda = (OrigemMovimentacao)origem;

            if (isVenda == OrigemMovimentacao.Lmc || isVenda == OrigemMovimentacao.Pdv)
            {
                return false;
            }

            return itemCancelado == Cancelado.Sim;
        }
    }
}
