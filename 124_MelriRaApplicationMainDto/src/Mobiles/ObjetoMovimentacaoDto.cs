/*
 * Records an object within a movement: its reference and description, the reported defect, the
 * diagnosis and the warranty status.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class ObjetoMovimentacaoDto
    {
        [DataMember]
        public string ObjetoReferencia { get; set; } = string.Empty;

        [DataMember]
        public string ObjetoDescricao { get; set; } = string.Empty;

        [DataMember]
        public string Defeito { get; set; } = string.Empty;

        [DataMember]
        public string Diagnostico { get; set; } = string.Empty;

        [DataMember]
        public bool ComGarantia { get; set; }

        /// <summary>
        /// Kept as text that starts empty, and not tied to the ComGarantia flag.
        /// </summary>
        [DataMember]
        public string DataGarantia { get; set; } = string.Empty;
    }
}
