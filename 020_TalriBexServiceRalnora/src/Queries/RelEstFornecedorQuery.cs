/*
 * Implements Query<T> for Rel_Est_Fornecedor; each SqlQuery call returns a new
 * SqlSelect<Rel_Est_Fornecedor> built from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class RelEstFornecedorQuery : Query<Rel_Est_Fornecedor>
    {
        public override SqlSelect<Rel_Est_Fornecedor> SqlQuery()
        {
            return new SqlSelect<Rel_Est_Fornecedor>("");
        }
    }
}
