/*
 * Builds the employee select with a left join on Id_Funcionario to the commission table. An
 * employee without a commission row is still returned.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class FuncionarioQuery : Query<Tb_Funcionario>
    {
        public override SqlSelect<Tb_Funcionario> SqlQuery()
        {
            var sqlBuilder = new SqlSelect<Tb_Funcionario>("");
            return sqlBuilder.LeftJoin<Tb_Funcionario, Tb_Func_Comissao>((tb, tbComissao) => tb.Id_Funcionario == tbComissao.Id_Funcionario);
        }
    }
}
