/*
 * Carries server backup settings: directories, scheduled times, retention days and two switches.
 * The collections start as empty sequences and the flag as a BoleanoDtoNull, so with NullGuard
 * rejecting null, callers can enumerate Diretorios and Horarios without null checks.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [NullGuard.NullGuard(NullGuard.ValidationFlags.Arguments | NullGuard.ValidationFlags.NonPublic | NullGuard.ValidationFlags.Properties
                            | NullGuard.ValidationFlags.Returns | NullGuard.ValidationFlags.NonPublicProperties | NullGuard.ValidationFlags.PublicProperties)]
    public class BackupServidorDto
    {
        private IEnumerable<string> _diretorios = Enumerable.Empty<string>();
        private IEnumerable<HorarioBackupDto> _horarios = Enumerable.Empty<HorarioBackupDto>();
        private BoleanoDto _backupArquivosDfe = new BoleanoDtoNull();
        public IEnumerable<string> Diretorios
        {
            get => _diretorios;
            set => _diretorios = value;
        }

        public IEnumerable<HorarioBackupDto> Horarios
        {
            get => _horarios;
            set => _horarios = value;

        }


        /// <summary>
        /// Plain int and bool need no null-object seed; unset objects get 15 days and true.
        /// </summary>
        public int DiasManterBackup { get; set; } = 15;

        public bool GerarBackupIniciarServidor { get; set; } = true;

        /// <summary>
        /// Each HorarioBackupDto holds its own BackupArquivosDfe bool, separate from this one.
        /// </summary>
        public BoleanoDto BackupArquivosDfe
        {
            get => _backupArquivosDfe;
            set => _backupArquivosDfe = value;

        }
    }
}
