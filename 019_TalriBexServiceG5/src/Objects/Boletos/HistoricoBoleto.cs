/*
 * One history entry for a Boleto: return codes and reasons as strings, dates, and decimal amounts,
 * tied back by BoletoId.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Boletos
{
    public class HistoricoBoleto
    {
        public int Id { get; set; }
        public string OcorrenciaRetorno { get; set; }
        public string MotivoRetorno { get; set; }
        public string MotivoRejeicao { get; set; }
        /// <summary>
        /// DataOcorrenciaRetorno is non-nullable and always holds a value; DataRecebimento and
        /// DataCredito below may be null.
        /// </summary>
        public DateTime DataOcorrenciaRetorno { get; set; }
        public DateTime? DataRecebimento { get; set; }
        public DateTime? DataCredito { get; set; }
        public decimal ValorDespesaCobranca { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal ValorOutrosCreditos { get; set; }
        public decimal ValorMoraMulta { get; set; }
        public decimal ValorCredito { get; set; }
        public int BoletoId { get; set; }
    }
}
