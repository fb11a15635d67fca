/*
 * Builds the ContaMovimentacao select as a plain SqlSelect without joins, so only
 * ContaMovimentacao data is read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class ContaMovimentacaoQuery : Query<ContaMovimentacao>
    {
        public override SqlSelect<ContaMovimentacao> SqlQuery()
        {
            return new SqlSelect<ContaMovimentacao>();
        }
    }
}
