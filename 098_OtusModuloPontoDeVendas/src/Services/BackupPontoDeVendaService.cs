/*
 * Runs a backup of the point of sale on a background task. The internal subclass of BackupSistema
 * supplies the backup settings: the source folders, and destination subfolders named after the
 * machine. GerarBackup creates one instance, runs the base backup, copies the configuration XML
 * files and disposes the instance. A flag is set inside the task and cleared in its continuation,
 * so a call made while a backup runs returns at once. A faulted task is reported through
 * HelperException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.IO.Compression;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class BackupPontoDeVendaService : IBackupPontoDeVendaService
    {
        /// <summary>
        /// Supplies to BackupSistema the paths, database settings and flags this module uses, each
        /// as an override.
        /// </summary>
        internal class BackupPontoDeVenda : BackupSistema
        {
            private BackupPontoDeVenda(ConfiguracaoBackup configuracaoBackup)
                : base(configuracaoBackup)
            {
            }

            public static BackupPontoDeVenda Criar()
            {
                // The destination list holds only DadosSistema.DiretorioBackup(). The value 15 is
                // passed to ConfiguracaoBackup as it stands.
                return new BackupPontoDeVenda(new ConfiguracaoBackup(new List<string> { DadosSistema.DiretorioBackup() }, 15));
            }

            public void GerarBackupArquivosConfiguracao()
            {
                try
                {
                    // The pattern matches files in the executable's folder whose names begin with
                    // "Configuracao" and end in ".xml".
                    const string pad = "Configuracao*.xml";

                    var diretorioConfiguracoes = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

                    foreach (var diretorioConfiguracao in Directory.GetFiles(diretorioConfiguracoes, pad))
                    {
                        var fileInfo = new FileInfo(diretorioConfiguracao);

                        // The target is the backup root, then the machine name, then Dados, then
                        // the file name. Copying with overwrite set replaces the copy made by an
                        // earlier run.
                        var caminho = Path.Combine(DadosSistema.DiretorioBackup(), NomeSubdiretorioBackupDados, fileInfo.Name);

                        File.Copy(diretorioConfiguracao, caminho, true);
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// The machine name with diacritics removed. It is the first subfolder, so backups from
            /// different machines stay apart.
            /// </summary>
            private string _nomeMaquina => Environment.MachineName.RemoveDiacritics();

            protected override string DiretorioArquivos => Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Fiscal");
            protected override string NomeSubdiretorioBackupArquivos => Path.Combine(_nomeMaquina, "Fiscal");
            protected override string NomeSubdiretorioBackupDados => Path.Combine(_nomeMaquina, "Dados");
            protected override string NomeBaseDados => Util<string>.GetDefaultMongoDbDatabaseName();
            protected override string SenhaBaseDados => DatabaseUtil.DefaultPass;
            protected override bool CopiarArquivosAntesGerarBackup => true;
            /// <summary>
            /// No action runs after an automatic backup.
            /// </summary>
            protected override Action<Task<IEnumerable<string>>> AcaoAposGerarBackupAutomatico => task => { };
        }

        private bool _gerandoBackup;

        public void GerarBackup()
        {
            // A second call made while a backup is running returns without starting another.
            if (_gerandoBackup) return;

            Task.Factory.StartNew(() =>
            {
                _gerandoBackup = true;

                var backup = BackupPontoDeVenda.Criar();

                // The base backup runs before the configuration files are copied into its Dados
                // subfolder.
                backup.GerarBackup();
                backup.GerarBackupArquivosConfiguracao();

                backup.Dispose();

            })
            .ContinueWith(task =>
            {
                // The flag is cleared whether the task succeeded or failed, so a later call can
                // start a new backup.
                _gerandoBackup = false;

                if (task.IsFaulted) HelperException.ShowLastException(task.Exception, "Falha ao gerar backup.", false);
            });
        }
    }
}
