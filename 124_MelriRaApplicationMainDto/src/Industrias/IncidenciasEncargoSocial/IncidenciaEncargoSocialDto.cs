/*
 * Entity holding only a description. KnownType registers IncidenciaEncargoSocialDtoNull so
 * serializers can read that subtype.
 */
namespace MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial
{
    using System.Runtime.Serialization;

    [KnownType(typeof(IncidenciaEncargoSocialDtoNull))]
    public class IncidenciaEncargoSocialDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
