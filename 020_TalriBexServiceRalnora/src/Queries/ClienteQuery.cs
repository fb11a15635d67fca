/*
 * Gives PessoaService a new SqlSelect typed to Cliente on each call; the service runs its
 * CommandText to load clients.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class ClienteQuery : Query<Cliente>
    {
        public override SqlSelect<Cliente> SqlQuery()
        {
            return new SqlSelect<Cliente>("");
        }
    }
}
