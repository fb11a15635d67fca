/*
 * Query<Composicao> implementation that returns a new SqlSelect<Composicao>, with no join to a
 * parent item added here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class ComponenteQuery : Query<Composicao>
    {
        public override SqlSelect<Composicao> SqlQuery()
        {
            var query = new SqlSelect<Composicao>("");
            return query;
        }
    }
}
