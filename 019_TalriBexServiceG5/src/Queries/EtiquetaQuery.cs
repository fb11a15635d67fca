/*
 * Builds the label query, attaching CampoEtiqueta rows by matching Etiqueta.Id to their
 * EtiquetaId.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Etiquetas;

namespace TalriBex.ServiceG5.Queries
{
    public class EtiquetaQuery
    {
        public static SqlSelect<Etiqueta> Etiqueta => new SqlSelect<Etiqueta>().LeftJoin<Etiqueta, CampoEtiqueta>((et, campoEt) => et.Id == campoEt.EtiquetaId);
    }
}
