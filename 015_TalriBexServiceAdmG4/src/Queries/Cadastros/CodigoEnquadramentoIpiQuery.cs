/*
 * Gives the Codigos_Enquadramento_Ipi lookup its typed query: a new SqlSelect for that type on
 * each call, with no join or condition attached.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class CodigoEnquadramentoIpiQuery : Query<Codigos_Enquadramento_Ipi>
    {
        public override SqlSelect<Codigos_Enquadramento_Ipi> SqlQuery()
        {
            var query = new SqlSelect<Codigos_Enquadramento_Ipi>("");
            return query;
        }
    }
}
