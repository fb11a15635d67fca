/*
 * Holds a stage name and its time in seconds, shown as hours:minutes:seconds.
 */
namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {

    public class RelatorioTotalEtapaDto {
        private string _nome;

        public string Nome {
            get => _nome;
            set => _nome = value;
        }
        public int TempoSegundos { get; set; }
        public string Tempo => FormatarTempo(TempoSegundos);

        private string FormatarTempo(int totalSegundos) {
            var tempo = System.TimeSpan.FromSeconds(totalSegundos);
            // 3725 seconds gives "01:02:05"; hours pad to two digits but can grow past 99.
            return string.Format("{0:00}:{1:00}:{2:00}", (int)tempo.TotalHours, tempo.Minutes, tempo.Seconds);
        }
    }
}
