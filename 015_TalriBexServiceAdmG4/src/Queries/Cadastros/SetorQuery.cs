/*
 * Returns a bare SqlSelect<Setores> as the Query<T> implementation for Setores, constructed anew
 * on each call.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class SetorQuery : Query<Setores>
    {
        public override SqlSelect<Setores> SqlQuery()
        {
            var query = new SqlSelect<Setores>("");
            return query;
        }
    }
}
