/*
 * Builds the FatorConversao select as a plain SqlSelect without joins, so only FatorConversao data
 * is read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.FatoresConversao;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class FatorConversaoQuery : Query<FatorConversao>
    {
        public override SqlSelect<FatorConversao> SqlQuery()
        {
            return new SqlSelect<FatorConversao>();
        }
    }
}
