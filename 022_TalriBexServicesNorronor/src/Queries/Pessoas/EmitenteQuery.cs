/*
 * Builds the SqlSelect whose CommandText EmitenteService passes to the Firebird context's
 * QueryAsync, which returns a single TEmitente.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.Pessoas
{
    using TalriBex.ServicesNorronor.Objects.Pessoas;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class EmitenteQuery : Query<TEmitente>
    {
        public override SqlSelect<TEmitente> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TEmitente>(comando);
        }

    }
}
