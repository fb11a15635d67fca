/*
 * Summarises one collaborator's recorded time: name and reference, a list of orders, totals per
 * stage, and an overall total in seconds shown as hours:minutes:seconds.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {

    public class RelatorioTempoColaboradorDto {
        /// <summary>
        /// Name and reference start null, unlike the two sequences, which the constructor sets to
        /// empty.
        /// </summary>
        private string _colaborador;
        private string _colaboradorReferencia;
        private IEnumerable<RelatorioOrdemDto> _ordens;
        private IEnumerable<RelatorioTotalEtapaDto> _totaisPorEtapa;

        public RelatorioTempoColaboradorDto() {
            _ordens = Enumerable.Empty<RelatorioOrdemDto>();
            _totaisPorEtapa = Enumerable.Empty<RelatorioTotalEtapaDto>();
        }

        public string Colaborador {
            get => _colaborador;
            set => _colaborador = value;
        }
        public string ColaboradorReferencia {
            get => _colaboradorReferencia;
            set => _colaboradorReferencia = value;
        }
        public IEnumerable<RelatorioOrdemDto> Ordens {
            get => _ordens;
            set => _ordens = value;
        }
        /// <summary>
        /// Total is computed from this on each read, so only the seconds need to be set.
        /// </summary>
        public int TotalSegundos { get; set; }
        public string Total => FormatarTempo(TotalSegundos);
        public IEnumerable<RelatorioTotalEtapaDto> TotaisPorEtapa {
            get => _totaisPorEtapa;
            set => _totaisPorEtapa = value;
        }

        private string FormatarTempo(int totalSegundos) {
            var tempo = System.TimeSpan.FromSeconds(totalSegundos);
            // Hours come from TotalHours cast to int, so they do not wrap at 24: 90061 seconds
            // gives "25:01:01".
            return string.Format("{0:00}:{1:00}:{2:00}", (int)tempo.TotalHours, tempo.Minutes, tempo.Seconds);
        }
    }
}
