/*
 * Builds the Bico select as a bare SqlSelect with no joins, so only Bico's own data is read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Bicos;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class BicoQuery : Query<Bico>
    {
        public override SqlSelect<Bico> SqlQuery()
        {
            return new SqlSelect<Bico>();
        }
    }
}
