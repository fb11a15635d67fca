/*
 * Defines the query for Tb_Cartao_Administradora rows; PessoaService passes its SqlQuery
 * CommandText to QueryManyAsync when it loads card administrators.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class AdministradoraCartaoQuery : Query<Tb_Cartao_Administradora>
{
    public override SqlSelect<Tb_Cartao_Administradora> SqlQuery()
    {
        return new SqlSelect<Tb_Cartao_Administradora>("");
    }
}
