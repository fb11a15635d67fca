/*
 * Holds one payment installment: whether it is paid up front, its number, amount and due date.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ParcelaPagamentoMdfeDto
    {
        public bool AVista { get; set; }
        public int Numero { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// An unset due date reads as DateTime.MinValue rather than today, so callers can detect it
        /// by comparing with that value.
        /// </summary>
        public DateTime Vencimento { get; set; } = DateTime.MinValue;
    }
}
