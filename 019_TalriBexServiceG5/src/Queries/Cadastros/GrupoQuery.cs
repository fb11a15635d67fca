/*
 * Builds the Grupo select with an inner join to SubGrupo, so groups lacking subgroups drop out and
 * one with three subgroups fills three rows.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Grupos;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class GrupoQuery : Query<Grupo>
    {
        public override SqlSelect<Grupo> SqlQuery()
        {
            return new SqlSelect<Grupo>()
                .InnerJoin<Grupo, SubGrupo>((gr, subGr) => gr.Id == subGr.GrupoId);
        }
    }
}
