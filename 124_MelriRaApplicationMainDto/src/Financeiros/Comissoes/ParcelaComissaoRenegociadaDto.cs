/*
 * Holds one renegotiated commission installment: its reference, due date, installment amount,
 * commission amount and ordering position.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.Comissoes
{
    public class ParcelaComissaoRenegociadaDto
    {
        public string ParcelaReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to DateTime.MinValue rather than being nullable.
        /// </summary>
        public DateTime DataVencimento { get; set; } = DateTime.MinValue;
        public decimal ValorParcela { get; set; }
        public decimal ValorComissao { get; set; }
        public int Ordem { get; set; }
    }
}
