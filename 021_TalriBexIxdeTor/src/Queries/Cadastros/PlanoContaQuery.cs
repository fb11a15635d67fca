/*
 * Supplies the SqlSelect typed to Conta. Conta is taken from the Framework PagamentosRecebimentos
 * objects, not from the local Objects namespace.
 */
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class PlanoContaQuery : Query<Conta>
    {
        public override SqlSelect<Conta> SqlQuery()
        {
            return new SqlSelect<Conta>("");
        }
    }
}
