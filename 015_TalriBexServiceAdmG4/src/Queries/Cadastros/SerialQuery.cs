/*
 * Provides Seriais with its SqlSelect builder; each SqlQuery call creates a new instance with
 * nothing joined or filtered.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class SerialQuery : Query<Seriais>
    {
        public override SqlSelect<Seriais> SqlQuery()
        {
            var query = new SqlSelect<Seriais>("");
            return query;
        }
    }
}
