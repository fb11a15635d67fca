/*
 * Carries only a movement's Id and Situcao, matching the member names in
 * MovimentacaoCompletaMobileDto.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class MovimentacaoStatusMobileDto
    {
        [DataMember] public string Id { get; set; } = string.Empty;
        [DataMember] public string Situcao { get; set; } = string.Empty;
    }
}
