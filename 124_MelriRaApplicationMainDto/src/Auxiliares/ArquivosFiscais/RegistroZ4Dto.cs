/*
 * Holds the values of one Z4 record: a date range that defaults to DateTime.MinValue, a CPF or
 * CNPJ, and a total.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class RegistroZ4Dto
    {
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
        public string CpfCnpj { get; set; } = string.Empty;
        public decimal Total { get; set; }
    }
}
