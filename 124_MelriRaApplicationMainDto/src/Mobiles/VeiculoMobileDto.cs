/*
 * Carries vehicle data for the mobile app: owner name and tax identifiers, plate, odometer,
 * consumer unit, hour meter and a note. With DataContract, DataContractSerializer writes only
 * members marked DataMember, and every property here carries that mark.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class VeiculoMobileDto
    {
        [DataMember]
        public string RazaoSocial { get; set; } = string.Empty;
        [DataMember]
        public string InscricaoEstadual { get; set; } = string.Empty;
        [DataMember]
        public string Cnpj { get; set; } = string.Empty;
        [DataMember]
        public string Cpf { get; set; } = string.Empty;
        [DataMember]
        public string Placa { get; set; } = string.Empty;
        /// <summary>
        /// Quilometragem and Horimetro default to 0 and hold whole numbers only.
        /// </summary>
        [DataMember]
        public int Quilometragem { get; set; }
        [DataMember]
        public string UnidadeConsumidora { get; set; } = string.Empty;
        [DataMember]
        public int Horimetro { get; set; }
        [DataMember]
        public string Observacao { get; set; } = string.Empty;
    }
}
