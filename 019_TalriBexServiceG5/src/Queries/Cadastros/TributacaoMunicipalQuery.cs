/*
 * Selects TributacaoMunicipal inner-joined to CstIss, so any setup whose CstIssId matches no
 * CstIss row is left out of the result.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class TributacaoMunicipalQuery : Query<TributacaoMunicipal>
    {
        public override SqlSelect<TributacaoMunicipal> SqlQuery()
        {
            return new SqlSelect<TributacaoMunicipal>()
                .InnerJoin<TributacaoMunicipal, CstIss>((tr, cIss) => tr.CstIssId == cIss.Id);
        }
    }
}
