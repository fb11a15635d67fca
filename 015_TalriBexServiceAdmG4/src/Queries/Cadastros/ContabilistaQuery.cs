/*
 * Returns a new SqlSelect<Contabilista> each time SqlQuery is called, so callers can extend it
 * without affecting later calls.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class ContabilistaQuery : Query<Contabilista>
    {
        public override SqlSelect<Contabilista> SqlQuery()
        {
            var query = new SqlSelect<Contabilista>("");
            return query;
        }
    }
}
