/*
 * Gives PessoaService a new SqlSelect typed to Fornecedor on each call; the service runs its
 * CommandText to load suppliers.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class FornecedorQuery : Query<Fornecedor>
    {
        public override SqlSelect<Fornecedor> SqlQuery()
        {
            return new SqlSelect<Fornecedor>("");
        }
    }
}
