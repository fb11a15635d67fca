/*
 * Builds the Kit select with an inner join to KitItem by KitId, so kits with no items are excluded
 * and each item adds a row.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Kits;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class KitQuery : Query<Kit>
    {
        public override SqlSelect<Kit> SqlQuery()
        {
            return new SqlSelect<Kit>()
                .InnerJoin<Kit, KitItem>((ki, kiItem) => ki.Id == kiItem.KitId);
        }
    }
}
