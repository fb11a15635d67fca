/*
 * Builds an incoming service item from a MovimentacaoItem. The constructor takes quantities,
 * prices, totals, the Issqn CodigoMunicipioOcorrencia and Historico fields. SetarIss, then
 * Historico, Pis and Cofins are applied in that order. No stock, Ipi or Icms projection runs for
 * this item type.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesMunicipais;
using System;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoEntradaProjection
    {
        public static ItemDocumentoEntradaServico CriarItemServicoEntrada(this MovimentacaoItem item, int origemMovimentacao,
            DateTime dataHoraMovimentacao)
        {
            // item.Issqn is read without a null check here and in SetarIss below, so every
            // incoming service item needs one. DataHora falls back to dataHoraMovimentacao when it
            // equals DateTime.MinValue.
            var retorno = new ItemDocumentoEntradaServico(item.Quantidade, 3, item.Preco, 3,
                percentualDesconto: decimal.Zero,
                item.DescontoCalculado,
                percentualOutrasDespesas: decimal.Zero,
                item.OutrasDespesas, item.Frete, item.Seguro,
                item.Total,
                item.TotalBruto,
                item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                item.Observacao,
                item.Issqn.CodigoMunicipioOcorrencia,
                item.Historico.IdProdutoServico,
                item.Historico.CodigoNcm,
                item.Cancelado,
                item.Observacao,
                0, // outrasInformacoes codigo informacao
                item.Cfop,
                item.IndicadorEscalaRelevante,
                item.CnpjFabricante,
                item.CodigoBeneficioFiscal);

            // The Iss entry pairs the IdProdutoServico from Historico with the Issqn Percentual,
            // PercentualBaseCalculo, ValorBaseCalculo and Valor.
            retorno.SetarIss(item.Historico.IdProdutoServico, item.Issqn.Percentual, item.Issqn.PercentualBaseCalculo,
                item.Issqn.ValorBaseCalculo,
                item.Issqn.Valor);

            retorno.ProjetarHistoricoProdutoServico(item);
            retorno.ProjetarItemPis(item.Pis);
            retorno.ProjetarItemCofins(item.Cofins);
            return retorno;
        }
    }
}
