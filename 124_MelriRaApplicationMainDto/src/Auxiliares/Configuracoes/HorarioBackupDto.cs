/*
 * Plain schedule entry without NullGuard; Dia defaults to -1, Hora and Minuto to 0.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class HorarioBackupDto
    {
        public int Hora { get; set; }

        public int Minuto { get; set; }

        public int Dia { get; set; } = -1;

        public bool BackupArquivosDfe { get; set; }
    }
}
