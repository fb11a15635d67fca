/*
 * Returns a new SqlSelect<Vendedor> from SqlQuery, the Query<T> member, with no join or condition
 * set here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class VendedorQuery : Query<Vendedor>
    {
        public override SqlSelect<Vendedor> SqlQuery()
        {
            var query = new SqlSelect<Vendedor>("");
            return query;
        }
    }
}
