/*
 * Builds the client select with left joins on Id_Cliente to the individual, company and additional
 * tables. Because the joins are left joins, a client missing any of those rows is still returned.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class ClienteQuery : Query<Tb_Cliente>
    {
        public override SqlSelect<Tb_Cliente> SqlQuery()
        {
            var sqlBuilder = new SqlSelect<Tb_Cliente>("");
            return sqlBuilder.LeftJoin<Tb_Cliente, Tb_Cli_Pf>((tb, tbPf) => tb.Id_Cliente == tbPf.Id_Cliente)
                .LeftJoin<Tb_Cliente, Tb_Cli_Pj>((tb, tbPj) => tb.Id_Cliente == tbPj.Id_Cliente).LeftJoin<Tb_Cliente, Tb_Cli_Adicional>((tb, tbAdicional) => tb.Id_Cliente == tbAdicional.Id_Cliente);
        }
    }
}
