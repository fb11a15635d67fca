/*
 * Builds an outgoing service item from a MovimentacaoItem, then sets its Iss, Historico, Pis and
 * Cofins in that order. Unlike the incoming service projection, it accepts a missing Issqn. In
 * that case the municipality code becomes 0 and a default Iss is created.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Conversor;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoSaidaProjection
    {
        public static ItemDocumentoSaidaServico CriarItemServicoSaida(this MovimentacaoItem item, int origemMovimentacao,
            DateTime dataHoraMovimentacao)
        {
            // Besides the Issqn fallback, DataHora uses dataHoraMovimentacao when the item's value
            // equals DateTime.MinValue. Both percentage fields and one later decimal slot are
            // fixed at zero.
            var retorno = new ItemDocumentoSaidaServico(item.Quantidade, 3, item.Preco, 3,
                percentualDesconto: decimal.Zero,
                item.DescontoCalculado,
                percentualOutrasDespesas: decimal.Zero,
                item.OutrasDespesas, item.Frete, item.Seguro,
                item.Total,
                item.TotalBruto,
                item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                item.Observacao,
                item.Issqn?.CodigoMunicipioOcorrencia ?? 0,
                item.Historico.IdProdutoServico,
                item.Historico.CodigoNcm,
                item.Cancelado,
                item.Observacao,
                0, // Outras Informações
                item.Cfop,
                decimal.Zero, // Codigo ipi depreciado
                item.IndicadorEscalaRelevante,
                item.CnpjFabricante,
                item.CodigoBeneficioFiscal);
            // A null Issqn leads to CriarIssPadrao. Otherwise SetarIss copies IdProdutoServico
            // from Historico plus the Issqn Percentual, PercentualBaseCalculo, ValorBaseCalculo
            // and Valor.
            if (item.Issqn != null)
            {
                retorno.SetarIss(item.Historico.IdProdutoServico, item.Issqn.Percentual, item.Issqn.PercentualBaseCalculo, item.Issqn.ValorBaseCalculo,
                    item.Issqn.Valor);
            }
            else
            {
                retorno.CriarIssPadrao();
            }

            retorno.ProjetarHistoricoProdutoServico(item);
            retorno.ProjetarItemPis(item.Pis);
            retorno.ProjetarItemCofins(item.Cofins);
            return retorno;
        }
    }
}
