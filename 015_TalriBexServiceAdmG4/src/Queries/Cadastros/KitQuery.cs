/*
 * Builds the Kits query joined to IteKits, pairing each kit's Codigo with the Kit column of its
 * item rows; as an inner join, a kit with no items is left out.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Kit;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class KitQuery : Query<Kits>
    {
        public override SqlSelect<Kits> SqlQuery()
        {
            var query = new SqlSelect<Kits>("")
                .InnerJoin<Kits, IteKits>((ki, iteKi) => ki.Codigo == iteKi.Kit);
            return query;
        }
    }
}
