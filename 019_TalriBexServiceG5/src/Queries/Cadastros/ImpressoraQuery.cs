/*
 * Builds the Impressora select as a plain SqlSelect with no joins, reading only Impressora itself.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Impressoras;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class ImpressoraQuery : Query<Impressora>
    {
        public override SqlSelect<Impressora> SqlQuery()
        {
            return new SqlSelect<Impressora>();
        }
    }
}
