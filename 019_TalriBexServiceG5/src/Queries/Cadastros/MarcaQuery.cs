/*
 * Builds the Marca select as a bare SqlSelect with no joins, reading only Marca itself.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Marcas;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class MarcaQuery : Query<Marca>
    {
        public override SqlSelect<Marca> SqlQuery()
        {
            return new SqlSelect<Marca>();
        }
    }
}
