using System;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Fills an instruction's description: R$ with the amount, DDMMAA with the date, NN and XX
    /// with the days; and tells a protest instruction by its description.
    /// </summary>
    internal static class InstrucaoTexto
    {
        private static readonly CultureInfo Brasil = new CultureInfo("pt-BR");

        public static string Preencher(string descricao, decimal valor, DateTime? data, int dias)
        {
            return (descricao ?? string.Empty)
                .Replace("R$", valor.ToString("c2", Brasil))
                .Replace("DDMMAA", data.HasValue ? data.Value.ToString("dd/MM/yyyy") : string.Empty)
                .Replace("NN", dias.ToString())
                .Replace("XX", dias.ToString());
        }

        public static bool EhProtesto(string descricao) => (descricao ?? string.Empty).IndexOf("protest", StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
