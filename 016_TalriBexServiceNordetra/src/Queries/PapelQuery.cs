/*
 * Builds the employee role select with an inner join on Id_Papel to the role-type table. Roles
 * with no matching type row are left out.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class PapelQuery : Query<Tb_Func_Papel>
    {
        public override SqlSelect<Tb_Func_Papel> SqlQuery()
        {
            var sqlBuilder = new SqlSelect<Tb_Func_Papel>("");
            return sqlBuilder.InnerJoin<Tb_Func_Papel, Tb_Func_Papel_Tipo_Sis>((tb, tbPapel) => tb.Id_Papel == tbPapel.Id_Papel);
        }
    }
}
