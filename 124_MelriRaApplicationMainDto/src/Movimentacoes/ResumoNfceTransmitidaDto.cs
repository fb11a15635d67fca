/*
 * Holds the reference, number, series, emission time, status, amount and history text of a
 * transmitted NFCe.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ResumoNfceTransmitidaDto
    {
        public string MovimentacaoReferencia { get; set; } = string.Empty;
        public long Numero { get; set; } = default(long);
        public string Serie { get; set; } = string.Empty;
        /// <summary>
        /// default(DateTime) is the same value as DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraEmissao { get; set; } = default(DateTime);
        public string Situacao { get; set; } = string.Empty;
        public decimal Valor { get; set; } = default(decimal);
        public string Historico { get; set; } = string.Empty;
    }
}
