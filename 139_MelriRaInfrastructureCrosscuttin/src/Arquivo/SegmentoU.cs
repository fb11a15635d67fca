using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// Segment U of a CNAB 240 return: the amounts of the movement (interest and fine, discount,
    /// rebate, paid, credited) and the dates of the occurrence and of the credit.
    /// </summary>
    public class SegmentoU
    {
        public SegmentoU(string linha)
        {
            JurosMultaEncargos = Utils.LerValor(linha.Substring(17, 15));
            ValorDesconto = Utils.LerValor(linha.Substring(32, 15));
            ValorAbatimento = Utils.LerValor(linha.Substring(47, 15));
            ValorPagoPeloSacado = Utils.LerValor(linha.Substring(77, 15));
            ValorLiquidoCreditado = Utils.LerValor(linha.Substring(92, 15));
            DataOcorrencia = Utils.LerData(linha.Substring(137, 8));
            DataCredito = Utils.LerData(linha.Substring(145, 8));
        }

        public decimal JurosMultaEncargos { get; }
        public decimal ValorDesconto { get; }
        public decimal ValorAbatimento { get; }
        public decimal ValorPagoPeloSacado { get; }
        public decimal ValorLiquidoCreditado { get; }
        public DateTime DataOcorrencia { get; }
        public DateTime DataCredito { get; }
    }
}
