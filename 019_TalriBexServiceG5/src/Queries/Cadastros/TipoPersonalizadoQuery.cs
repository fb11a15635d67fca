/*
 * Reads CampoPersonalizado definitions on their own, with no joins and no Modulo filter, unlike
 * the custom-field joins in the entity queries.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class TipoPersonalizadoQuery : Query<CampoPersonalizado>
    {
        public override SqlSelect<CampoPersonalizado> SqlQuery()
            => new SqlSelect<CampoPersonalizado>("");
    }
}
