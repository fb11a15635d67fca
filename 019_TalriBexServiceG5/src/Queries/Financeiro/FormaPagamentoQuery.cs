/*
 * Builds the FormaPagamento select as a plain SqlSelect without joins, so only FormaPagamento data
 * is read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.FormasPagamento;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class FormaPagamentoQuery : Query<FormaPagamento>
    {
        public override SqlSelect<FormaPagamento> SqlQuery()
        {
            return new SqlSelect<FormaPagamento>();
        }
    }
}
