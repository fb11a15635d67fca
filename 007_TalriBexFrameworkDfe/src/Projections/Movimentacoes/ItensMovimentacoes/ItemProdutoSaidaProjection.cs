/*
 * Builds an outgoing product item from a MovimentacaoItem and fills its stock and tax parts in one
 * pass. The constructor takes quantities, prices, discounts, totals and Historico fields. Fmu
 * movements then get an Ecf tributacao. Last, the shared stock, Historico, Pis, Cofins, Ipi and
 * Icms projections run in turn on the same item, which is then returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators.Utils;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoSaidaProjection
    {
        public static ItemDocumentoSaidaProduto CriarItemProdutoSaida(this MovimentacaoItem item, int origemMovimentacao,
            DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // The item's own DataHora is used unless it equals DateTime.MinValue; in that case
            // dataHoraMovimentacao fills in. percentualDesconto and percentualOutrasDespesas are
            // fixed at zero.
            var itemSaida = new ItemDocumentoSaidaProduto(
                item.Quantidade, 3,
                item.Preco, 3,
                percentualDesconto: decimal.Zero,
                item.DescontoCalculado,
                percentualOutrasDespesas: decimal.Zero,
                item.OutrasDespesas, item.Frete, item.Seguro,
                item.Total,
                item.TotalBruto,
                item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                item.Observacao,
                item.Historico.IdProdutoServico,
                item.Historico.CodigoNcm, 0,
                item.Cancelado,
                item.Cfop,
                item.Observacao,
                item.Historico.Cest,
                item.IndicadorEscalaRelevante,
                item.CnpjFabricante,
                item.CodigoBeneficioFiscal);

            // Only Fmu origins read item.Icms here, so such items need a non-null Icms. The
            // tributacao comes from the company regime cast to TipoRegimeTributario, together with
            // the Icms CodigoSituacaoTributaria.
            if (origemMovimentacao == (int)TipoMovimentacao.Fmu)
            {
                var tributacao = (TributacaoEcfValidator.ValidarTributacaoEcf((TipoRegimeTributario)InformacaoPadrao.RegimeTributarioEmpresaSelecionada,
                    item.Icms.CodigoSituacaoTributaria));

                itemSaida.SetarTributacaoEcf(tributacao, item.Icms.PercentualIcms);
            }

            // Stock uses the movement time rather than the item's DataHora, together with the
            // cancellation flag.
            itemSaida.CriarEstoque(item, dataHoraMovimentacao, movimentacaoCancelada);
            itemSaida.ProjetarHistoricoProdutoServico(item);
            itemSaida.ProjetarItemPis(item.Pis);
            itemSaida.ProjetarItemCofins(item.Cofins);
            itemSaida.ProjetarItemItemIpiProduto(item.Ipi, origemMovimentacao);
            itemSaida.ProjetarItemPercentualProduto(item, origemMovimentacao, ufCodigoIbgePessoa);
            return itemSaida;
        }
    }
}
