/*
 * Implements Query<Cidades> by handing back a fresh SqlSelect<Cidades> on every call, with no
 * clauses added here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class CidadesQuery : Query<Cidades>
    {
        public override SqlSelect<Cidades> SqlQuery()
        {
            var query = new SqlSelect<Cidades>("");
            return query;
        }
    }
}
