/*
 * Financial Receber query that returns a fresh SqlSelect<Receber> through Query<T>, adding nothing
 * beyond the constructor.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Financeiros
{
    public class ReceberQuery : Query<Receber>
    {
        public override SqlSelect<Receber> SqlQuery()
        {
            var query = new SqlSelect<Receber>("");
            return query;
        }
    }
}
