/*
 * Summarizes a movement for mobile lists by type, company reference, number, issue time, person,
 * total, status and user, each sent as a data member.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class MovimentacaoSimplificadaMobileDto
    {
        [DataMember]
        public string Id { get; set; } = string.Empty;

        [DataMember]
        public string Tipo { get; set; } = string.Empty;

        [DataMember]
        public string EmpresaReferencia { get; set; } = string.Empty;

        [DataMember]
        public string Numero { get; set; } = string.Empty;

        /// <summary>
        /// Date and time travel as text, so their format is whatever the producer writes.
        /// </summary>
        [DataMember]
        public string DataHoraEmissao { get; set; } = string.Empty;

        [DataMember]
        public string PessoaNome { get; set; } = string.Empty;

        [DataMember]
        public decimal Total { get; set; }

        [DataMember]
        public string Situacao { get; set; } = string.Empty;

        [DataMember]
        public string NomeUsuario { get; set; } = string.Empty;
    }
}
