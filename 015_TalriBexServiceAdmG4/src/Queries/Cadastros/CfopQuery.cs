/*
 * Returns a SqlSelect<Cfop> for the Cfop object through the Query<T> contract, with no joins or
 * filters added here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class CfopQuery : Query<Cfop>
    {
        public override SqlSelect<Cfop> SqlQuery()
        {
            var query = new SqlSelect<Cfop>("");
            return query;
        }
    }
}
