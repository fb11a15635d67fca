using System;

namespace MelriRa.Infrastructure.Crosscutting.Model.Industrias
{
    /// <summary>
    /// A length of time both as decimal hours (2.5 is two and a half hours) and as hours, minutes
    /// and seconds; hours are not folded into days.
    /// </summary>
    public class CalculoTempo
    {
        /// <summary>
        /// Splits decimal hours, rounded to the second: 1.2575 gives 1 h 15 min 27 s.
        /// </summary>
        public CalculoTempo(decimal tempoDecimal)
        {
            var segundos = (long)Math.Round(tempoDecimal * 3600m);
            Hora = (int)(segundos / 3600);
            Minuto = (int)(segundos % 3600 / 60);
            Segundo = (int)(segundos % 60);
        }

        public CalculoTempo(int hora, int minuto, int segundo)
        {
            Hora = hora;
            Minuto = minuto;
            Segundo = segundo;
        }

        public int Hora { get; }

        public int Minuto { get; }

        public int Segundo { get; }

        public decimal TempoDecimal => Hora + Minuto / 60m + Segundo / 3600m;

        public TimeSpan Tempo => new TimeSpan(Hora, Minuto, Segundo);

        /// <summary>
        /// "hh:mm:ss", with as many hour digits as needed.
        /// </summary>
        public string TempoString => $"{Hora:00}:{Minuto:00}:{Segundo:00}";
    }
}
