/*
 * Selects ClFiscal joined to IcmNorma on equal Codigo. IcmNorma is the type ClFiscal carries in
 * Percentuais, and the inner join excludes classifications that have no matching row.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class TributacaoEstadualQuery : Query<ClFiscal>
    {
        public override SqlSelect<ClFiscal> SqlQuery()
        {
            var query = new SqlSelect<ClFiscal>("")
                .InnerJoin<ClFiscal, IcmNorma>((cl, icms) => cl.Codigo == icms.Codigo);
            return query;
        }
    }
}
