/*
 * Builds an outgoing-document service item from a MovimentacaoItem in the same sequence as the
 * incoming service builder: constructor with base values, then ISS, history, PIS and COFINS,
 * followed by a final technician projection. It differs from that builder in two ways: it also
 * passes the history's LimiteDesconto to the constructor, and it applies the same ECF cancellation
 * rule as the product builder.
 */
using System.Linq;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using TipoCadastroDaPessoa = TalriBex.ServiceG5.Types.TipoCadastroDaPessoa;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoSaidaProjection
    {
        /// <summary>
        /// Totalization, history and Cfop must be non-null because they are read directly; the
        /// ISSQN record, price table and person list may be null.
        /// </summary>
        public static ItemDocumentoSaidaServico CriarItemServicoSaida(this MovimentacaoItem item, int origemMovimentacao, System.DateTime dataHoraMovimentacao)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var issqn = totalizacao.MovimentacaoItemIssqn;

            // Decimal places of 0 become 3 (DecimaisPrecoUnitario 0 becomes 3, 4 stays 4); a
            // missing ISSQN record gives municipality 0 and a missing price table gives id 0.
            var itemServicoSaida = new ItemDocumentoSaidaServico(item.Quantidade,
                item.DecimaisQuantidade == 0 ? 3 : item.DecimaisQuantidade, item.Preco,
                item.DecimaisPrecoUnitario == 0 ? 3 : item.DecimaisPrecoUnitario, totalizacao.DescontoDigitado,
                totalizacao.DescontoCalculado, decimal.Zero, totalizacao.OutrasDespesas, totalizacao.Frete,
                totalizacao.Seguro, totalizacao.Total, totalizacao.TotalBruto,
                (item.DataHora != System.DateTime.MinValue ? item.DataHora : dataHoraMovimentacao), item.Observacao,
                issqn?.CodigoMunicipioOcorrencia ?? 0, item.ProdutoEServicoId, historico.CodigoNcm,
                ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.ObservacaoDigitada,
                item.MovimentacaoItemTabelaPreco?.IdTabelaPreco ?? 0, item.Cfop.Codigo, historico.LimiteDesconto,
                TipoIndicadorEscalaRelevante.NaoInformado, string.Empty, string.Empty);

            // With no ISSQN record or a non-incident type, default ISS is created; otherwise the
            // record's rate, base percentage, base value and amount are copied.
            if (issqn == null || issqn.TipoTributario == TributacaoIssqn.NaoIncidenteIss)
                itemServicoSaida.CriarIssPadrao();
            else
                itemServicoSaida.SetarIss(item.ProdutoEServicoId, issqn.Percentual, issqn.PercentualBaseCalculo,
                    issqn.ValorBaseCalculo, issqn.Valor);

            itemServicoSaida.ProjetarHistoricoProdutoServico(item);
            itemServicoSaida.ProjetarItemPis(item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            itemServicoSaida.ProjetarItemCofins(item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            // Passes the first person of type Tecnico, or null when none exists or the list itself
            // is null.
            itemServicoSaida.ProjetarTecnico(item.MovimentacoesItemPessoa?.FirstOrDefault(i =>i.Tipo == TipoCadastroDaPessoa.Tecnico));

            return itemServicoSaida;
        }

        /// <summary>
        /// VendaEcf and Ecf origins never report a cancelled item, even with Cancelado.Sim; other
        /// origins report true only for Cancelado.Sim.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var origemMov = (OrigemMovimentacao)origem;

            if (origemMov == OrigemMovimentacao.VendaEcf || origemMov == OrigemMovimentacao.Ecf)
                return false;

            return itemCancelado == Cancelado.Sim;
        }
    }
}
