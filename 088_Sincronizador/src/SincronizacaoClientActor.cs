/*
 * Akka client actor that connects to a remote synchronization server, streams local oplog changes
 * for selected collections to it, and writes data pushed by the server into the local database
 * through the repository. Its behaviour is a state machine switched with Become. Initializing
 * waits for a connect or reconnect request. Connecting and ReConnect resolve the server from XML
 * configuration and retry on each receive timeout. Connected replicates and applies data. Stoped
 * waits for a database restore. Terminating the actor system is how it hands control back to
 * SincronizacaoClientActorSystem, which recreates the actor.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.File;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Mappings;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace Sincronizador
{
    public class SincronizacaoClientActor : ReceiveActor
    {
        /// <summary>
        /// Set in Create and used by Connect and Connected; it stays null until Create has read a
        /// valid configuration.
        /// </summary>
        private ActorSelection _server;
        private readonly RepositorySincronizacao _repository;
        /// <summary>
        /// Started in Connected; disposed when the server terminates or when entering Stoped.
        /// </summary>
        private OpLogTail _tail;
        private readonly Logger _logger;

        /// <summary>
        /// Collections whose local changes are replicated to the server. A new list is built on
        /// every access.
        /// </summary>
        private IEnumerable<string> ColecoesASincronizar => new List<string>
        {
            "Movimentacoes",
            "RegistrosPafEcf",
            "TransacoesPbm",
            "LastTs"
        };

        /// <summary>
        /// Collections that may be dropped before a bulk write, compared by exact string equality
        /// with the incoming collection name.
        /// </summary>
        private string[] ColecoesLimparAntesInserir => new[]
        {
            "Contas",
            "UnidadesMedida",
            "Usuarios",
            "Perfis",
            "OperacoesFiscais",
            "RelacoesEspecieConta",
            "PromocoesScanntech"
        };

        /// <summary>
        /// Counts receive timeouts in ReConnect. It is reset in Initializing and after the tenth
        /// timeout.
        /// </summary>
        private int _contador;

        public SincronizacaoClientActor(RepositorySincronizacao repository, Logger logger)
        {
            // Sets the factory that Create later uses to read ConfiguracaoClient.
            XmlFileFactory.SetCurrent(new XmlConfiguracaoSistemaG6FileFactory());
            _repository = repository;
            _logger = logger;
            Initializing();
        }

        private void Initializing()
        {
            // With no message for 15 seconds, Akka delivers ReceiveTimeout. Connecting and
            // ReConnect use this to retry until Connected clears it.
            SetReceiveTimeout(TimeSpan.FromSeconds(15));

            Receive<SincronizacaoConnectRequest>(x =>
            {
                Become(Connecting);
            });

            Receive<SincronizacaoReConnectRequest>(x =>
            {
                Become(ReConnect);
            });

            _contador = 0;
        }

        /// <summary>
        /// The database mapping is initialized first. A failure there is only logged, and the
        /// connection attempt still goes ahead.
        /// </summary>
        private void Connecting()
        {
            try
            {
                ((EntityMongoMap)EntityMongoMapServidor.Create().IniciarMongoDb()).Initialize();
            }

            catch (Exception ex)
            {
                GravarLog(ex.Message);

                RegistrarLog(ex.Message, true);
            }

            // Each 15-second silence re-reads the configuration and sends a fresh connect request.
            Receive<ReceiveTimeout>(timeout =>
            {
                RegistrarLog("(Connect) - TimeOut Sincronização");

                Create(new SincronizacaoConnectRequest());
            });

            Receive<SincronizacaoConnectResponse>(ack =>
            {
                // Become runs Connected at once, so Sender inside it is still the server actor
                // that acknowledged.
                Become(Connected);

                // Only the first connection asks the server for data. ReConnect enters Connected
                // without sending this request.
                _server.Tell(new SincronizacaoDataRequest());
            });

            // Sends the first request as soon as this behaviour is entered, without waiting for a
            // timeout.
            Create(new SincronizacaoConnectRequest());
        }

        /// <summary>
        /// Any failure, such as a missing configuration or an invalid IP, is logged and no request
        /// is sent. The next receive timeout is then the only retry.
        /// </summary>
        private void Create(IConnectRequest connectRequest)
        {
            try
            {
                var config = XmlFileFactory.Create().Read<ConfiguracaoClient>();

                if (config == null || !config.IpValido)
                {
                    throw new Exception("Configurações inválidas. Verifique!");
                }

                _server = Context.ActorSelection(new AkkaServerAddress("MelriRaAkka", config.Ip, 12222, "SincronizacaoServerActor").ToString());

                Connect(connectRequest);
            }

            catch (Exception ex)
            {
                GravarLog(ex.Message);

                RegistrarLog(ex.Message, true);
            }
        }

        private void Connect(IConnectRequest connectRequest)
        {
            _server.Tell(connectRequest);
        }

        /// <summary>
        /// Clears the receive timeout so idle periods no longer trigger reconnects. It watches the
        /// acknowledging server, so the server's death arrives as Terminated.
        /// </summary>
        private void Connected()
        {
            RegistrarLog("(Connected) - Sincronização");
            GravarLog("(Connected) - Sincronização");

            SetReceiveTimeout(null);
            Context.Watch(Sender);

            // Tails updates, inserts, commands, deletes and database operations on the
            // repository's database.
            _tail = OpLog.LoadFrom(_repository.Database).Tail(Operations.Update | Operations.Insert | Operations.Command | Operations.Delete | Operations.Database);

            foreach (var colecao in ColecoesASincronizar)
            {
                // Each collection gets a replicator from the client oplog to the server, named
                // from_<collection>_client and from_<collection>_server. All replicators are set
                // up before _tail.Run starts the tail.
                CollectionReplicator
                    .From($"from_{colecao}_client", _tail, _repository.Database.DatabaseNamespace.DatabaseName, colecao)
                    .To(new ICanTell[] { _server }, Sender, $"from_{colecao}_server", true);
            }

            _tail.Run();

            _repository.IniciarLastTs();

            ReceiveAsync<SincronizacaoDataResponse>(ack =>
            {
                RegistrarLog("SincronizacaoDataResponse");
                GravarLog("SincronizacaoDataResponse");

                // An empty batch completes immediately and writes nothing.
                if (!ack.Data.Any()) return Task.CompletedTask;

                RegistrarLog("Possui dados");
                GravarLog("Possui dados");

                // A drop happens only when the server asks for it and the name is listed. For
                // example, Usuarios with DropCollection true is dropped and then rewritten, while
                // Movimentacoes is never dropped here.
                if (ack.DropCollection && ColecoesLimparAntesInserir.Any(x => x.Equals(ack.CollectionName)))
                {
                    _repository.Drop(ack.CollectionName);
                }

                RegistrarLog($"Coleção: {ack.CollectionName}");
                GravarLog($"Coleção: {ack.CollectionName}");

               return _repository.BulkUpdateAsync(ack.CollectionName, ack.Data)
                   .ContinueWith(x =>
                   {
                       RegistrarLog("-----");
                       GravarLog("-----");

                       // A successful write only logs the separator line.
                       if (!x.IsFaulted) return;

                       if (x.Exception.InnerException is MongoDB.Driver.MongoWaitQueueFullException)
                       {
                           RegistrarLog(x.Exception.Message, true);
                           GravarLog(x.Exception.Message);
                           // A full wait queue is rethrown from the continuation, which faults the
                           // task handed back to Akka.
                           throw x.Exception.InnerException;
                       }

                       RegistrarLog($"Falha ao persistir parte da carga completa collection: {ack.CollectionName} \r\n Exception: {x.Exception?.GetLastException()?.Message}", true);

                       GravarLog($"Falha ao persistir parte da carga completa collection: {ack.CollectionName} \r\n Exception: {x.Exception?.GetLastException()?.Message}");

                     // Any other write failure is logged, and the hosting Windows service is
                     // restarted under the name registered in Program.
                     SincronizacaoClientActor.RestartService("SincronizadorZenrizo");

                   });
            });

            ReceiveAsync<OpLogInsertRequest>(HandleOpLogRequest);

            Receive<Terminated>(ack =>
            {
                // The tail is disposed before the system terminates, so no further changes are
                // shipped to a dead server.
                _tail?.Dispose();
                RegistrarLog("(Disconnected) - Sincronização");
                GravarLog("(Disconnected) - Sincronização");
                Context.System.Terminate();
            });

            // When a restore is announced, the actor leaves Connected, and its data and oplog
            // handlers no longer apply.
            Receive<AntesRestaurarBaseDadosEvent>(request =>
             {
                 Become(Stoped);
             });
        }

        private void Stoped()
        {
            RegistrarLog("Antes de restaurar base de dados");

            // Disposing the tail stops replication while the database is being restored.
            _tail?.Dispose();

            Receive<RestaurouBackupRequest>(request =>
            {
                RegistrarLog("Restaurou base de dados");

                try
                {
                    // Drops every collection listed by ColecoesSincronizarServidorCliente. A full
                    // wait queue is logged and rethrown. Other errors are logged, and termination
                    // still follows.
                    _repository.DropAll(ColecoesSincronizarServidorCliente.Colecoes());
                }
                catch (MongoDB.Driver.MongoWaitQueueFullException ex)
                {
                    RegistrarLog(ex.Message, true);
                    throw;
                }
                catch (Exception ex)
                {
                    RegistrarLog(ex.Message, true);
                }
                RegistrarLog("(Disconnected) - Sincronização");
                // Terminating the system makes SincronizacaoClientActorSystem finalize this actor
                // and create a new one.
                Context.System.Terminate();
            });
        }

        /// <summary>
        /// Works like Connecting, but sends reconnect requests and does not ask the server for data
        /// once acknowledged.
        /// </summary>
        private void ReConnect()
        {
            Receive<ReceiveTimeout>(timeout =>
            {
                RegistrarLog("(Reconnect) - TimeOut Sincronização");

                _contador++;

                // The first nine timeouts each retry. On the tenth, the counter returns to zero
                // and the service is restarted instead of retrying.
                if (_contador == 10)
                {
                    _contador = 0;
                    GravarLog("Reiniciando o serviço de sincronização");

                    SincronizacaoClientActor.RestartService("SincronizadorZenrizo");

                    return;

                }

                Create(new SincronizacaoReConnectRequest());
            });

            Receive<SincronizacaoConnectResponse>(ack =>
            {
                Become(Connected);
            });

            Create(new SincronizacaoReConnectRequest());
        }

        /// <summary>
        /// Appends a timestamped line to LogSincronizador.txt in the application's base directory,
        /// but only when that file already exists, so file logging is enabled by creating the file.
        /// </summary>
        public void GravarLog(string informacao)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSincronizador.txt");

            if (!File.Exists(path))
            {
                return;
            }

            using (StreamWriter writer = new StreamWriter(path, true))
            {
                writer.WriteLine($"{DateTime.Now} - {informacao}");
                writer.Close();
            }
        }

        /// <summary>
        /// Stopping and starting share one timeout budget. For example, with the default 10000 ms,
        /// a stop that takes 3000 ms leaves 7000 ms to wait for Running. WaitForStatus throws a
        /// timeout exception if the wait expires.
        /// </summary>
        public static void RestartService(string serviceName, int timeoutMilliseconds = 10000)
        {
            ServiceController service = new ServiceController(serviceName);
            int milisegundosTimeOut = Environment.TickCount;
            TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

            service.Refresh();

            if (service.Status != ServiceControllerStatus.Stopped)
            {
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                // count the rest of the timeout
                int millisec2 = Environment.TickCount;
                timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - milisegundosTimeOut));

                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            else
            {
                // An already stopped service is only started, and any exception from Start is
                // discarded.
                try
                {
                    service.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        private Task HandleOpLogRequest(OpLogInsertRequest message)
        {
            // Data containing $set or $unset is applied as a partial update of the document with
            // that id. Anything else replaces the whole document.
            var result = message.Data.Contains("$set") || message.Data.Contains("$unset")
               ? _repository.UpdateOneAsync(message.CollectionAffected, message.Id, message.Data)
               : _repository.ReplaceOneAsync(message.CollectionAffected, message.Id, message.Data);

            return result.ContinueWith(x =>
            {
                if (!x.IsFaulted)
                {
                    return;
                }

                // Failures are logged but not rethrown, so the returned task completes normally.
                RegistrarLog($"Falha ao persistir item collection: {message.CollectionAffected} id: {message.Id} \r\n Exception: {x.Exception?.InnerException?.Message}", true);
            });
        }

        /// <summary>
        /// Errors go to the logger at Error level, everything else at Info. Every message is also
        /// written to the console.
        /// </summary>
        private void RegistrarLog(string message, bool error = false)
        {
            if (error)
            {
                _logger.Error(message);
            }
            else
            {
                _logger.Info(message);
            }

            Console.WriteLine(message);
        }
    }
}
