/*
 * Builds the select for TributacaoIpi using left joins only. A setup is still returned when its
 * enquadramento code, entrada, saida or either CstIpi has no matching row, and those columns come
 * back null.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class TributacaoIpiQuery : Query<TributacaoIpi>
    {
        public override SqlSelect<TributacaoIpi> SqlQuery()
        {
            // CstIpi is joined twice, once from entrada and once from saida, because each side has
            // its own CstIpiId.
            return new SqlSelect<TributacaoIpi>()
                .LeftJoin<TributacaoIpi, CodigoEnquadramentoIpi>((tr, codEnqIpi) => tr.CodigoEnquadramentoIpiId == codEnqIpi.Id)
                .LeftJoin<TributacaoIpi, TributacaoIpiEntrada>((tr, trEntrada) => tr.TributacaoIpiEntradaId == trEntrada.Id)
                .LeftJoin<TributacaoIpiEntrada, CstIpi>((trEntrada, cstEntrada) => trEntrada.CstIpiId == cstEntrada.Id)
                .LeftJoin<TributacaoIpi, TributacaoIpiSaida>((tr, trSaida) => tr.TributacaoIpiSaidaId == trSaida.Id)
                .LeftJoin<TributacaoIpiSaida, CstIpi>((trSaida, cstSaida) => trSaida.CstIpiId == cstSaida.Id);
        }
    }
}
