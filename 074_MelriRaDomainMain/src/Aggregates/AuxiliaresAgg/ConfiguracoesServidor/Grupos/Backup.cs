/*
 * Holds the server's backup settings group: target directories, scheduled times, days to keep
 * backups, whether to back up when the server starts, and a DFe-files option. When the MongoDB
 * driver deserializes it, stored fields with no matching property go into ExtraElements, and
 * EndInit turns the single "Horario" and "Diretorio" fields into the Horarios and Diretorios
 * lists. ObterConfiguracaoBackup then flattens the group into a ConfiguracaoBackup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class Backup : GrupoConfiguracaoServidor, ISupportInitialize
    {
        public Backup(IEnumerable<string> diretorios, IEnumerable<HorarioBackup> horarios, int diasManterBackup,
            bool gerarBackupIniciarServidor, BackupArquivosDfe backupArquivosDfe)
        {
            // Only backupArquivosDfe is checked for null; ObterConfiguracaoBackup reads its Valor
            // without a check.
            AssertionConcern.AssertArgumentNotNull(backupArquivosDfe,
                string.Format(Messages.exception_NaoPodeSerNulo, "BackupArquivosDfe", GetType().Name));

            Diretorios = diretorios;
            Horarios = horarios;
            DiasManterBackup = diasManterBackup;
            // The flag is wrapped in a BackupIniciarServidor object, and ObterConfiguracaoBackup
            // unwraps it.
            BackupIniciarServidor = new BackupIniciarServidor(gerarBackupIniciarServidor);
            BackupArquivosDfe = backupArquivosDfe;
        }

        /// <summary>
        /// Leaves every property null or zero until they are set through the protected setters or
        /// by deserialization.
        /// </summary>
        public Backup()
        {
        }

        public virtual IEnumerable<string> Diretorios { get; protected set; }

        public virtual int DiasManterBackup { get; protected set; }

        public virtual IEnumerable<HorarioBackup> Horarios { get; protected set; }

        public virtual BackupIniciarServidor BackupIniciarServidor { get; protected set; }

        public virtual BackupArquivosDfe BackupArquivosDfe { get; protected set; }

        /// <summary>
        /// The driver fills this with stored fields that match no property, so it stays null when
        /// there are none.
        /// </summary>
        [BsonExtraElements]
        public virtual IDictionary<string, object> ExtraElements { get; set; }

        public virtual void BeginInit()
        {
        }

        /// <summary>
        /// The driver calls this after deserializing. "ManterBackup" is dropped, and the other keys
        /// are removed once read, so saving again does not write them back.
        /// </summary>
        public virtual void EndInit()
        {
            if (ExtraElements == null) return;

            ExtraElements.Remove("ManterBackup");

            object horario;
            // The stored value is cast to DateTime and only its hour and minute are kept, so
            // 22:30:15 becomes a 22h30 HorarioBackup. The list is only replaced when it is null or
            // empty.
            if (ExtraElements.TryGetValue("Horario", out horario))
            {
                var data = (System.DateTime) horario;

                ExtraElements.Remove("Horario");

                if (Horarios == null || !Horarios.Any())
                {
                    Horarios = new List<HorarioBackup>
                    {
                        FluentFactory<HorarioBackupFactory>.Init().SetarHora(data.TimeOfDay.Hours).SetarMinuto(data.TimeOfDay.Minutes).Criar()
                    };
                }
            }

            object diretorio;
            if (ExtraElements.TryGetValue("Diretorio", out diretorio))
            {
                var caminho = (string) diretorio;

                ExtraElements.Remove("Diretorio");

                // Like "Horario", the single path is only used when Diretorios is null or empty.
                if (Diretorios == null || !Diretorios.Any())
                    Diretorios = new List<string> {caminho};
            }
        }

        public virtual ConfiguracaoBackup ObterConfiguracaoBackup()
        {
            // Both BackupIniciarServidor and BackupArquivosDfe must be set.
            return new ConfiguracaoBackup(Diretorios, DiasManterBackup, BackupIniciarServidor.GerarBackupIniciarServidor, Horarios, BackupArquivosDfe.Valor);
        }
    }
}
