/*
 * Keeps one BackupServidor built from the server's backup configuration and forwards backup
 * generation, automatic backup, schema export and restore to it. The constructor starts a
 * background read of the configuration. Its continuation runs on the synchronization context that
 * was current at construction; it builds the first BackupServidor, subscribes to
 * ConfiguracaoServidor events that replace it, and only then sets Iniciado. A restore restarts
 * MongoDB around the restore call, then records which file was restored and by whom, retrying the
 * record every five seconds on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Backups;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Distributed.Wcf.Main.Events;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using Servidor.Infra.Interfaces;
using Backup = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.Backup;

namespace Servidor.Infra.Services
{
    public class BackupService : IBackupService
    {
        /// <summary>
        /// Static, so the user name set through SetarUsuarioLogado is shared by every instance and
        /// is the name stored in restore records.
        /// </summary>
        private static string _usuarioLogado;
        private readonly IInstanciaService _instanciaService;
        private readonly IEventPublisher _eventPublisher;
        private BackupServidor _backup;
        private int _tentativas;

        public BackupService(IInstanciaService instanciaService, IEventPublisher eventPublisher)
        {
            _instanciaService = instanciaService;
            _eventPublisher = eventPublisher;
            Inicializar();
        }

        public bool Iniciado { get; protected set; }

        private void Inicializar()
        {
            Task.Factory.StartNew(() => _instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>().GetConfiguracaoBackupMatriz()).ContinueWith(x =>
            {
                // When the configuration read fails, the error is published and nothing is built
                // or subscribed, so Iniciado stays false.
                if (x.IsFaulted)
                {
                    _eventPublisher.Publish(new MostrarErroEvent($"Falha ao obter configuração do backup. {HelperException.GetLastException(x.Exception)}"));
                    return;
                }

                Criar(x.Result);
                AssinarEventos();
                Iniciado = true;
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void AssinarEventos()
        {
            _instanciaService.RetornarInstancia<IEventPublisher>().GetEvent<ConfiguracaoServidor>(@event =>
            {
                Criar(@event.Backup);
            });
        }

        private void Criar(Backup backup)
        {
            // The previous instance is disposed before a new one is built from the changed
            // configuration.
            _backup?.Dispose();
            _backup = BackupServidor.Criar(_eventPublisher, backup.ObterConfiguracaoBackup());
        }

        public IEnumerable<string> GerarBackup()
        {
            return _backup.GerarBackup();
        }

        public void GerarBackupAutomatico()
        {
            _backup.ProcessarBackup();
        }

        public void ExportarSchemas()
        {
            _backup.ExportarSchemas();
        }

        public void RestaurarBackup(string caminhoArquivo)
        {
            try
            {
                // Resets the attempt counter so each restore gets its own retry budget for saving
                // the record.
                _tentativas = 0;
                MongoMap.ReiniciarMongoAntesRestaurarBase();
                _backup.RestaurarBackup(caminhoArquivo);
            }
            finally
            {
                // Because these steps are in finally, the restart, the five-second wait and the
                // record save also run when the restore throws; the exception reaches the caller
                // after they finish.
                MongoMap.ReiniciarMongoDepoisRestaurarBase();
                Esperar(TimeSpan.FromSeconds(5), SalvarDadosBackupRestaurado, caminhoArquivo);
            }
        }

        private void SalvarDadosBackupRestaurado(string caminhoArquivo)
        {
            try
            {
                // Counts attempts. The first failure leaves 1, and retries continue while the
                // count is at most 10, so at most 11 attempts are made.
                _tentativas++;
                // Only the text after the last backslash is stored, so C:\Backups\base.zip gives
                // base.zip; a path with forward slashes is kept whole.
                var backupRestaurado = BackupRestaurado.Criar()
                    .ComBackup(caminhoArquivo.Split('\\').Last())
                    .ComComputador(Environment.MachineName)
                    .ComDataHora(DateTime.Now)
                    .ComNomeUsuario(_usuarioLogado);
                _instanciaService.RetornarInstancia<IRepositoryBaseWrite<BackupRestaurado>>().Add(backupRestaurado);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError($"Erro ao salvar dados do backup restaurado. Backup {caminhoArquivo}", ex);

                if (_tentativas <= 10)
                {
                    Esperar(TimeSpan.FromSeconds(5), SalvarDadosBackupRestaurado, caminhoArquivo);
                }
            }
        }

        private void Esperar(TimeSpan tempo, Action<string> action, string caminhoBackup)
        {
            // Blocks the calling thread for the whole delay. Retries recurse through here, so a
            // restore can hold its caller for up to 55 seconds of waiting plus the attempts
            // themselves.
            Thread.Sleep(tempo);
            action(caminhoBackup);
        }

        public static void SetarUsuarioLogado(string usuarioLogado)
        {
            _usuarioLogado = usuarioLogado;
        }
    }
}
