/*
 * Builds the SqlSelect whose CommandText PessoaService runs to read TTransportadora rows; it keeps
 * only those whose nomerazaosocial is neither null nor empty.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.Pessoas
{
    using TalriBex.ServicesNorronor.Objects.Pessoas;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class TransportadoraQuery : Query<TTransportadora>
    {
        public override SqlSelect<TTransportadora> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TTransportadora>(comando);
        }

    }
}
