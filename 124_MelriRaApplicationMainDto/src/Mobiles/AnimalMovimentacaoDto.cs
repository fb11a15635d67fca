/*
 * Names an animal by reference and name, together with its service, for movement records sent to
 * mobile clients.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class AnimalMovimentacaoDto
    {
        [DataMember]
        public string AnimalReferencia { get; set; } = string.Empty;

        [DataMember]
        public string AnimalNome { get; set; } = string.Empty;

        [DataMember]
        public string Atendimento { get; set; } = string.Empty;
    }
}
