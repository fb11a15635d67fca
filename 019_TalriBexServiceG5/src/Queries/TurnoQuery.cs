/*
 * Exposes the Turno select as a static property, not a Query subclass, rebuilt on every read and
 * left-joining TurnoAbertura and TurnoFechamento so turns lacking a closing still return.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Turnos;

namespace TalriBex.ServiceG5.Queries
{
    public class TurnoQuery
    {
        public static SqlSelect<Turno> Turno =>
            new SqlSelect<Turno>()
                .LeftJoin<Turno, TurnoAbertura>((tu, tuAbertura) => tu.TurnoAberturaId == tuAbertura.Id)
                .LeftJoin<Turno, TurnoFechamento>((tu, tuFechamento) => tu.Id == tuFechamento.TurnoId);
    }
}
