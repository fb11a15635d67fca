/*
 * Builds the Jornada SELECT, joining JornadaPeriodo twice: once on JornadaAberturaId and once on
 * JornadaFechamentoId, so that both periods attach to the same row.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Jornadas;

namespace TalriBex.ServiceG5.Queries
{
    public class JornadaQuery
    {
        public static SqlSelect<Jornada> Jornada =>
            new SqlSelect<Jornada>()
                .LeftJoin<Jornada, JornadaPeriodo>((jo, joAbertura) => jo.JornadaAberturaId == joAbertura.Id)
                .LeftJoin<Jornada, JornadaPeriodo>((jo, joFechamento) => jo.JornadaFechamentoId == joFechamento.Id);
    }
}
