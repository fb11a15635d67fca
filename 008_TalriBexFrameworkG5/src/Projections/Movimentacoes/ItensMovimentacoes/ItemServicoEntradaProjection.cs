/*
 * Builds an incoming-document service item from a MovimentacaoItem. Base quantities, prices,
 * totals and dates go into the constructor, and then ISS, service history, PIS and COFINS are
 * applied to the same instance in that order. Unlike the outgoing builders, it sets no stock,
 * seller or technician. Its cancellation rule looks only at the Ordem origin.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoEntradaProjection
    {
        public static ItemDocumentoEntradaServico CriarItemServicoEntrada(this MovimentacaoItem item, int origemMovimentacao, System.DateTime dataHoraMovimentacao)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var issqn = totalizacao.MovimentacaoItemIssqn;

            // As in the outgoing builders, zero decimals become 3 and a MinValue DataHora is
            // replaced by the movement date; a null ISSQN record yields municipality code 0
            // instead of throwing.
            var itemServicoEntrada = new ItemDocumentoEntradaServico(item.Quantidade,
                item.DecimaisQuantidade == 0 ? 3 : item.DecimaisQuantidade, item.Preco,
                item.DecimaisPrecoUnitario == 0 ? 3 : item.DecimaisPrecoUnitario, totalizacao.DescontoDigitado,
                totalizacao.DescontoCalculado, decimal.Zero, totalizacao.OutrasDespesas, totalizacao.Frete,
                totalizacao.Seguro, totalizacao.Total, totalizacao.TotalBruto,
                (item.DataHora != System.DateTime.MinValue ? item.DataHora : dataHoraMovimentacao), item.Observacao,
                issqn?.CodigoMunicipioOcorrencia ?? 0, item.ProdutoEServicoId, historico.CodigoNcm,
                ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.ObservacaoDigitada,
                item.MovimentacaoItemTabelaPreco?.IdTabelaPreco ?? 0, item.Cfop.Codigo, TipoIndicadorEscalaRelevante.NaoInformado,
                 string.Empty, string.Empty);

            // Default ISS is used both when no ISSQN record exists and when it is marked
            // NaoIncidenteIss; only other tax types copy rate, base percentage, base value and
            // amount from the record.
            if (issqn == null || issqn.TipoTributario == TributacaoIssqn.NaoIncidenteIss)
                itemServicoEntrada.CriarIssPadrao();
            else
            {

                itemServicoEntrada.SetarIss(item.ProdutoEServicoId, issqn.Percentual, issqn.PercentualBaseCalculo,
                   issqn.ValorBaseCalculo, issqn.Valor);
            }

            itemServicoEntrada.ProjetarHistoricoProdutoServico(item);
            itemServicoEntrada.ProjetarItemPis(item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            itemServicoEntrada.ProjetarItemCofins(item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);

            return itemServicoEntrada;
        }

        /// <summary>
        /// Items from the Ordem origin are never flagged as cancelled; any other origin reports
        /// true only for Cancelado.Sim.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            if (origem == (int)OrigemMovimentacao.Ordem)
                return false;

            return itemCancelado == Cancelado.Sim;
        }
    }
}
