/*
 * Typed query for For_Estoque rows that returns a fresh SqlSelect<For_Estoque>; the CodEstoque
 * normalization happens in the object's setter, not here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class ForEstoqueQuery : Query<For_Estoque>
    {
        public override SqlSelect<For_Estoque> SqlQuery()
        {
            var query = new SqlSelect<For_Estoque>("");
            return query;
        }
    }
}
