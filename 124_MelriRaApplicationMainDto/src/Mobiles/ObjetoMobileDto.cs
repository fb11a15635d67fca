/*
 * Describes an object for mobile clients by description, plate or serial and owning person
 * reference, on top of the shared mobile entity base.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class ObjetoMobileDto : EntityMobileDto
    {
        [DataMember]
        public string Descricao { get; set; } = string.Empty;

        [DataMember]
        public string PlacaSerial { get; set; } = string.Empty;

        [DataMember]
        public string PessoaReferencia { get; set; } = string.Empty;
    }
}
