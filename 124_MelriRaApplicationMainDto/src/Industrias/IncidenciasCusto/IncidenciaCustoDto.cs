/*
 * Entity carrying only a description. KnownType lets serializers resolve the
 * IncidenciaCustoDtoNull subtype.
 */
namespace MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto
{
    using System.Runtime.Serialization;

    [KnownType(typeof(IncidenciaCustoDtoNull))]
    public class IncidenciaCustoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
