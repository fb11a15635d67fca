using System;
using System.Collections.Generic;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Function
{
    /// <summary>
    /// Reference numbers for instalments, requests and tickets. Each number comes from the clock
    /// (ticks) and is always greater than the one given before, so a batch holds distinct,
    /// ascending numbers.
    /// </summary>
    public static class Referencia
    {
        private static readonly object Trava = new object();
        private static long _ultima;

        public static IEnumerable<long> GerarSequencia(int quantidade)
        {
            var sequencia = new List<long>(Math.Max(quantidade, 0));
            lock (Trava)
            {
                for (var i = 0; i < quantidade; i++)
                {
                    _ultima = Math.Max(_ultima + 1, DateTime.Now.Ticks);
                    sequencia.Add(_ultima);
                }
            }
            return sequencia;
        }

        public static string GerarReferenciaTicketConsumo()
        {
            foreach (var referencia in GerarSequencia(1))
                return referencia.ToString(CultureInfo.InvariantCulture);
            return string.Empty;
        }
    }
}
