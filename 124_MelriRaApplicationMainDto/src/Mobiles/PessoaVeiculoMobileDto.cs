/*
 * Holds a person's vehicle Placa, Antt and Uf for mobile clients; the properties are virtual so a
 * subclass can replace them.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    [KnownType(typeof(PessoaVeiculoMobileDtoNull))]
    public class PessoaVeiculoMobileDto
    {
        [DataMember]
        public virtual string Placa { get; set; } = string.Empty;

        [DataMember]
        public virtual string Antt { get; set; } = string.Empty;

        [DataMember]
        public virtual string Uf { get; set; } = string.Empty;
    }
}
