/*
 * One row of the perdas/ganhos report for a NumeroTanque and fuel on a date. It holds the two
 * Estoque figures and the resulting PerdasGanhos amount and percentage as stored values.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class ResumoPerdasGanhosItemDto
    {
        [DataMember]
        public decimal EstoqueEscritural { get; set; }

        [DataMember]
        public decimal EstoqueFechamento { get; set; }

        /// <summary>
        /// The sign decides where the value goes: ResumoPerdasGanhosDto adds negative values to
        /// TotalPerdas and zero or positive ones to TotalGanhos.
        /// </summary>
        [DataMember]
        public decimal PerdasGanhos { get; set; }

        [DataMember]
        public decimal PercentualPerdaGanho { get; set; }

        [DataMember]
        public string DescricaoCombustivel { get ; set ; } = string.Empty;

        [DataMember]
        public string NumeroTanque { get; set; } = string.Empty;

        [DataMember]
        public DateTime Data { get; set; }
    }
}
