/*
 * Reads Profissao rows on their own: SqlQuery builds a select over Profissao with no joins.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Profissoes;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class ProfissaoQuery : Query<Profissao>
    {
        public override SqlSelect<Profissao> SqlQuery()
            => new SqlSelect<Profissao>("");
    }
}
