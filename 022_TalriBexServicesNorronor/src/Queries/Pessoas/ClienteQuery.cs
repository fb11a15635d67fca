/*
 * Builds the SqlSelect whose CommandText PessoaService runs on the Firebird context to read
 * TCliente rows; a new instance is made on each call.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.Pessoas
{
    using TalriBex.ServicesNorronor.Objects.Pessoas;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class ClienteQuery : Query<TCliente>
    {
        public override SqlSelect<TCliente> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TCliente>(comando);
        }

    }
}
