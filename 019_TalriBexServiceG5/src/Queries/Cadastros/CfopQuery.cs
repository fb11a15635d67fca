/*
 * Builds the Cfop select as a bare SqlSelect with no joins, reading only Cfop itself.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class CfopQuery : Query<Cfop>
    {
        public override SqlSelect<Cfop> SqlQuery()
        {
            return new SqlSelect<Cfop>();
        }
    }
}
