/*
 * Selects TributacaoFederal alone with no joins, so TributacaoIpiId and TributacaoPisCofinsId come
 * back as bare ids.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class TributacaoFederalQuery : Query<TributacaoFederal>
    {
        public override SqlSelect<TributacaoFederal> SqlQuery()
        {
            return new SqlSelect<TributacaoFederal>();
        }
    }
}
