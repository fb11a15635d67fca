/*
 * Builds the outgoing fuel item from a sale movement item: an
 * ItemDocumentoSaidaProdutoCombustivel, returned as ItemDocumentoSaidaProduto. It adds BicoId and
 * both encerrantes from the first LMC sale record's Abastecimento and the price table id to the
 * common values. For ECF-origin movements it also sets the ECF taxation from the selected
 * company's regime and the item's ICMS CodigoCsosnCst and Percentual. The stock, history, PIS,
 * COFINS, IPI, percentage and vendedor projections then run on the same object.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoSaidaCombustivelProjection
    {
        public static ItemDocumentoSaidaProduto CriarItemProdutoCombustivelSaida(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;

            var icms = totalizacao.MovimentacaoItemIcms;
            // Only the first LMC sale record is used. When there is none, abastecimento is null,
            // and BicoId, EncerranteInicial and EncerranteFinal all become 0 below.
            var abastecimento = item.MovimentacoesItemLmcVenda.FirstOrDefault()?.Abastecimento;

            // In the slot where entry items pass FatorConversaoId, this passes IdTabelaPreco, or 0
            // when there is no MovimentacaoItemTabelaPreco. TotalBruto is passed a second time as
            // the last argument.
            var itemProdutosSaidaNaoCombustivel = new ItemDocumentoSaidaProdutoCombustivel(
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
                 item.MovimentacaoItemTabelaPreco?.IdTabelaPreco ?? 0,
                 ValidarItemCancelado(origemMovimentacao, item.Cancelado),
                 item.Cfop.Codigo,
                 item.ObservacaoDigitada,
                 icms.Cest,
                 abastecimento?.BicoId ?? 0,
                 abastecimento?.EncerranteInicial ?? 0,
                 abastecimento?.EncerranteFinal ?? 0,
                 totalizacao.TotalBruto);

            // The origin is matched against
            // Framework.Models.Enums.Movimentacoes.OrigemMovimentacao here, while
            // ValidarItemCancelado casts to the ServiceG5.Types enum. Both act on the same int
            // value.
            if (origemMovimentacao == (int)Framework.Models.Enums.Movimentacoes.OrigemMovimentacao.ECF)
            {
                // The regime comes from InformacaoPadrao's selected company rather than from the
                // movement. It is cast to TipoRegimeTributario and checked together with the
                // item's CodigoCsosnCst.
                var regimeTributario = InformacaoPadrao.RegimeTributarioEmpresaSelecionada;
                var tributacaoEcf = Framework.Models.Cadastros.TributacoesEstaduais.Validators.TributacaoEcfValidator.ValidarTributacaoEcf((TipoRegimeTributario)regimeTributario, item.MovimentacaoItemTotalizacao.MovimentacaoItemIcms.CodigoCsosnCst);
                var percentualAliquota = item.MovimentacaoItemTotalizacao.MovimentacaoItemIcms.Percentual;

                itemProdutosSaidaNaoCombustivel.SetarTributacaoEcf(tributacaoEcf, percentualAliquota);
            }

            EstoqueProjection.CriarEstoque(itemProdutosSaidaNaoCombustivel, item, dataHoraMovimentacao, movimentacaoCancelada);
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemProdutosSaidaNaoCombustivel, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemProdutosSaidaNaoCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemProdutosSaidaNaoCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemProdutosSaidaNaoCombustivel, item.MovimentacaoItemTotalizacao.MovimentacaoItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemProdutosSaidaNaoCombustivel, item, origemMovimentacao, ufCodigoIbgePessoa);
            // The vendedor is the first item person whose Tipo is Vendedor. If
            // MovimentacoesItemPessoa is null or holds none, null is passed to ProjetarVendedor.
            ItemVendedorProjection.ProjetarVendedor(itemProdutosSaidaNaoCombustivel, item.MovimentacoesItemPessoa?.FirstOrDefault(i => i.Tipo == TipoCadastroDaPessoa.Vendedor));

            return itemProdutosSaidaNaoCombustivel;
        }

        /// <summary>
        /// LmcVenda and PdvVenda origins never report the item as canceled. Every other origin
        /// reports it as canceled only for Cancelado.Sim.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var isVenda = (OrigemMovimentacao)origem;

            if (isVenda == OrigemMovimentacao.LmcVenda || isVenda == OrigemMovimentacao.PdvVenda)
            {
                return false;
            }

            return itemCancelado == Cancelado.Sim;
        }
    }
}
