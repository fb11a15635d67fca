/*
 * Returns a new SqlSelect<Grupos_Novos> through Query<T>, adding no join or filter in this class.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class GrupoQuery : Query<Grupos_Novos>
    {
        public override SqlSelect<Grupos_Novos> SqlQuery()
        {
            var query = new SqlSelect<Grupos_Novos>("");
            return query;
        }
    }
}
