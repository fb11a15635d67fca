/*
 * Builds the PagarReceber select with left joins only, so entries lacking species, history or
 * boleto still return; a boleto with three HistoricoBoleto rows repeats its entry three times.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Boletos;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class PagarReceberQuery : Query<PagarReceber>
    {
        public override SqlSelect<PagarReceber> SqlQuery()
        {
            return new SqlSelect<PagarReceber>()
                .LeftJoin<PagarReceber, EspeciePagamento>((pa, espPagamento1) => pa.EspeciePagamentoId == espPagamento1.Id)
                .LeftJoin<PagarReceber, HistoricoPagarReceber>((pa, histPa) => pa.HistoricoPagarReceberId == histPa.Id)
                .LeftJoin<HistoricoPagarReceber, EspeciePagamento>((histPa, espPagamento2) => histPa.EspeciePagamentoId == espPagamento2.Id)
                .LeftJoin<PagarReceber, Boleto>((pa, boleto) => pa.BoletoId == boleto.Id)
                .LeftJoin<Boleto, HistoricoBoleto>((boleto, histBoleto) => boleto.Id == histBoleto.BoletoId);
        }
    }
}
