/*
 * Implements Query<Paises> with a newly created SqlSelect<Paises> and no clauses of its own.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class PaisesQuery : Query<Paises>
    {
        public override SqlSelect<Paises> SqlQuery()
        {
            var query = new SqlSelect<Paises>("");
            return query;
        }
    }
}
