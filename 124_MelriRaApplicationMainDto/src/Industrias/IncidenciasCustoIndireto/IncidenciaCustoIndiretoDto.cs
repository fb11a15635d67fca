/*
 * Entity holding only a description. KnownType registers IncidenciaCustoIndiretoDtoNull so
 * serializers can read that subtype.
 */
namespace MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto
{
    using System.Runtime.Serialization;

    [KnownType(typeof(IncidenciaCustoIndiretoDtoNull))]
    public class IncidenciaCustoIndiretoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
