/*
 * Builds the Comissao select as a bare SqlSelect with no joins, reading only Comissao itself.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Comissoes;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class ComissaoQuery : Query<Comissao>
    {
        public override SqlSelect<Comissao> SqlQuery()
        {
            return new SqlSelect<Comissao>();
        }
    }
}
