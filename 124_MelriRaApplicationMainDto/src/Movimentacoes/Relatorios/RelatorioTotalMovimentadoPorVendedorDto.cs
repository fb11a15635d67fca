/*
 * Report row per seller, holding the seller's id and name as text with two decimal amounts,
 * Acumulado and Total.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class RelatorioTotalMovimentadoPorVendedorDto
    {
        /// <summary>
        /// Has no default, so unlike most strings in these DTOs it starts as null.
        /// </summary>
        [DataMember]
        public string VendedorId { get; set; }

        [DataMember]
        public string VendedorNome { get; set; }

        [DataMember]
        public decimal Acumulado { get; set; }

        [DataMember]
        public decimal Total { get; set; }
    }
}
