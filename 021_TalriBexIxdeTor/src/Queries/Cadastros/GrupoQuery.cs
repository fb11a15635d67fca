/*
 * Supplies the SqlSelect for Grupo rows. GrupoService runs its CommandText through QueryManyAsync
 * before filtering.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class GrupoQuery : Query<Grupo>
    {
        public override SqlSelect<Grupo> SqlQuery()
        {
            return new SqlSelect<Grupo>("");
        }
    }
}
