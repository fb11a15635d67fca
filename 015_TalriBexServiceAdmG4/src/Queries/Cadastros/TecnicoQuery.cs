/*
 * Supplies the typed select for Tecnico: a new SqlSelect<Tecnico> without joins or conditions,
 * built on each call.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class TecnicoQuery : Query<Tecnico>
    {
        public override SqlSelect<Tecnico> SqlQuery()
        {
            var query = new SqlSelect<Tecnico>("");
            return query;
        }
    }
}
