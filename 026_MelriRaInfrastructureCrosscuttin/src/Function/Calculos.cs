using System;

namespace MelriRa.Infrastructure.Crosscutting.Function
{
    /// <summary>
    /// Sums the screens and reports share: an age from a birth date, a total with a percentage
    /// added or taken off.
    /// </summary>
    public static class Calculos
    {
        /// <summary>
        /// The age on the current day from the birth date, in years ("2 anos"), or in months for
        /// less than a year ("5 meses"), or in days for less than a month ("12 dias").
        /// </summary>
        public static string CalcularIdade(DateTime dataNascimento)
        {
            var hoje = DateTime.Today;
            var meses = (hoje.Year - dataNascimento.Year) * 12 + hoje.Month - dataNascimento.Month;
            if (hoje.Day < dataNascimento.Day)
                meses--;

            if (meses >= 12)
                return meses / 12 == 1 ? "1 ano" : $"{meses / 12} anos";
            if (meses >= 1)
                return meses == 1 ? "1 mês" : $"{meses} meses";

            var dias = (hoje - dataNascimento.Date).Days;
            return dias == 1 ? "1 dia" : $"{dias} dias";
        }

        /// <summary>
        /// The total with the percentage added (100 with 10 gives 110).
        /// </summary>
        public static decimal CalcularAcrescimo(decimal total, decimal percentual) => total + total * percentual / 100;

        /// <summary>
        /// The total with the percentage taken off (100 with 10 gives 90).
        /// </summary>
        public static decimal CalcularDesconto(decimal total, decimal percentual) => total - total * percentual / 100;
    }
}
