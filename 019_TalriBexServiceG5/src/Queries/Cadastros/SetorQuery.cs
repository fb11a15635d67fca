/*
 * Reads Setor rows on their own: SqlQuery builds a select over Setor with no joins.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Setores;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class SetorQuery : Query<Setor>
    {
        public override SqlSelect<Setor> SqlQuery()
            => new SqlSelect<Setor>("");
    }
}
