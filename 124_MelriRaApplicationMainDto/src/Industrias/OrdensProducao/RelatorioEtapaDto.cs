/*
 * Pairs a step name with its duration in seconds and exposes that duration as
 * hours:minutes:seconds text, formatted again on every read.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class RelatorioEtapaDto
    {
        private string _nome;

        public string Nome 
        { 
            get => _nome; 
            set => _nome = value; 
        }

        public int TempoSegundos { get; set; }
        
        public string Tempo => FormatarTempo(TempoSegundos);

        private string FormatarTempo(int totalSegundos)
        {
            var timespan = TimeSpan.FromSeconds(totalSegundos);
            // Hours come from truncated TotalHours, so they can pass 24: 3725 s gives "01:02:05"
            // and 90000 s gives "25:00:00".
            return $"{(int)timespan.TotalHours:00}:{timespan.Minutes:00}:{timespan.Seconds:00}";
        }
    }
}
