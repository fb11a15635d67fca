/*
 * Holds one order's report row: number, description, issue date, status text, total seconds and
 * its step entries. The total is shown as hours:minutes:seconds using the same format as
 * RelatorioEtapaDto.
 */
using System;
using System.Collections.Generic;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class RelatorioOrdemDto
    {
        public long Numero { get; set; }
        
        /// <summary>
        /// Has no initializer, so it stays null until set, unlike Etapas.
        /// </summary>
        private string _descricao;

        public string Descricao 
        { 
            get => _descricao; 
            set => _descricao = value; 
        }

        public DateTime DataEmissao { get; set; }

        private string _situacao;

        public string Situacao 
        { 
            get => _situacao; 
            set => _situacao = value; 
        }

        public int TempoSegundos { get; set; }
        
        /// <summary>
        /// Formatted only from TempoSegundos and not summed from Etapas, so the total and the step
        /// times must be filled separately.
        /// </summary>
        public string TempoTotal => FormatarTempo(TempoSegundos);

        /// <summary>
        /// Defaults to an empty array, so an unset report still enumerates safely.
        /// </summary>
        private IEnumerable<RelatorioEtapaDto> _etapas = Array.Empty<RelatorioEtapaDto>();

        public IEnumerable<RelatorioEtapaDto> Etapas 
        { 
            get => _etapas; 
            set => _etapas = value; 
        }

        private string FormatarTempo(int totalSegundos)
        {
            var timespan = TimeSpan.FromSeconds(totalSegundos);
            return $"{(int)timespan.TotalHours:00}:{timespan.Minutes:00}:{timespan.Seconds:00}";
        }
    }
}
