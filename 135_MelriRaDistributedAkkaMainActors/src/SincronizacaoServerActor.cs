/*
 * Serves a fixed list of MongoDB collections to synchronization client actors. It tails the
 * database oplog with Operations.Insert, attaches a replicator per collection targeting the
 * connected clients, sends full paged loads on request, and writes incoming OpLogInsertRequest
 * data back through the app service. Clients register with SincronizacaoConnectRequest or
 * SincronizacaoReConnectRequest. On reconnect, a client with a recorded offline time gets only the
 * oplog window since then; any other client gets a full load. Termination marks a client offline,
 * a 30-minute timer drops clients offline over a day, and a database restore disposes the tail and
 * notifies clients.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.Util;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class SincronizacaoServerActor : ReceiveActor
    {
        private readonly RepositorySincronizacao _repositorySincronizacao;
        private readonly ISincronizacaoAppService _sincronizacaoAppService;
        private OpLogTail _tail;
        /// <summary>
        /// A new list is built on each access. Its order is the order in which EnviarCarga sends
        /// full loads, and each name also forms the replicator names from_X_server and
        /// from_X_client.
        /// </summary>
        private IEnumerable<string> ColecoesASincronizar => new List<string>
        {
            "Usuarios",
            "Perfis",
            "Configuracoes",
            "Pessoas",
            "UnidadesMedida",
            "ProdutosServicos",
            "ProdutosServicosEmpresa",
            "Precos",
            "Promocoes",
            "TabelasPreco",
            "Estoques",
            "Kits",
            "Grades",
            "LinhasColunas",
            "TributacoesEstadual",
            "TributacoesMunicipal",
            "TributacoesFederal",
            "TributacoesIPI",
            "TributacoesPISCOFINS",
            "Grupos",
            "SubGrupos",
            "Contas",
            "PlanosConta",
            "CentrosCusto",
            "OperacoesFiscais",
            "FormasPagamento",
            "Cardapios",
            "Impressoras",
            "OrdensCardapio",
            "ObservacoesRestaurante",
            "SaldosIcmsStRetido",
            "RelacoesEspecieConta",
            "PromocoesScanntech",
            "Moedas",
            "MenusRapido",
            "GruposMenuRapido",
            "OrdensMenuRapido",
            "PredefinicoesMenuRapido",
            "TributacoesIbsCbs",
            "TributacoesIs",
        };

        /// <summary>
        /// A concurrent set because timers and event callbacks touch it outside the actor's message
        /// loop.
        /// </summary>
        private readonly ConcurrentSet<SincronizacaoClient> _clients = new ConcurrentSet<SincronizacaoClient>();

        public SincronizacaoServerActor(RepositorySincronizacao repositorySincronizacao,
                                        ISincronizacaoAppService sincronizacaoAppService,
                                        IEventPublisher eventPublisher)
        {
            _repositorySincronizacao = repositorySincronizacao;
            _sincronizacaoAppService = sincronizacaoAppService;

            // Events with DarCarga false are ignored. Otherwise every client is told
            // RestaurouBackupRequest and the set is emptied, so clients must connect again to be
            // served.
            eventPublisher.GetEvent<SincronizarClientes>().Subscribe(clientes =>
            {
                if (!clientes.DarCarga)
                {
                    return;
                }

                foreach (var client in _clients)
                {
                    client.ActorRef.Tell(new RestaurouBackupRequest());
                }

                _clients.Clear();
            });

            eventPublisher.GetEvent<AntesRestaurarBaseDadosEvent>()
                          .Subscribe(x =>
                          {
                              // The null check covers Conversor mode, where Running returns before
                              // creating the tail. The tail is not recreated here.
                              _tail?.Dispose();

                              foreach (var client in _clients)
                              {
                                  client.ActorRef.Tell(x);
                              }
                          });

            // If Running returns early, no Receive handlers are registered and the actor handles
            // no messages.
            Running();

            // Responsável por remover clientes que estão sem conexão há mais de um dia.
            Observable.Interval(TimeSpan.FromMinutes(30))
                      .Select(x => _clients.Where(z => z.OfflineAMaisDeUmDia).ToListEmptyWhenNull())
                      .Subscribe(clients =>
                      {
                          // The list is built in Select before this loop, so the set is not
                          // modified while being enumerated. SetarOffline backdates the offline
                          // time by five minutes, so a client terminated at 10:00 qualifies after
                          // 09:55 the next day and is dropped at the following tick.
                          foreach (var client in clients)
                          {
                              _clients.TryRemove(client);
                          }
                      });

            // Every minute, writes one line per connected client. This only has an effect when the
            // log file exists.
            Observable.Interval(TimeSpan.FromMinutes(1))
                .Select(x => _clients.ToListEmptyWhenNull())
                .Subscribe(clients => { foreach (var client in clients) { GravarLog($"Cliente conectado de dentro do observable {client.ActorRef.Path.Name} - {DateTime.Now}"); } });
        }

        /// <summary>
        /// Matches by actor path name, not by reference, so a reconnect under the same name
        /// replaces the old entry with a fresh client whose DataHoraOffline is reset to MinValue.
        /// </summary>
        private void InserirClient(IActorRef actorRef)
        {
            var client = _clients.FirstOrDefault(x => x.ActorRef.Path.Name.Equals(actorRef.Path.Name));
            if (client.IsNotNull())
            {
                GravarLog($"Removeu cliente {actorRef.Path.Name} - {DateTime.Now}");
                _clients.TryRemove(client);
            }

            _clients.TryAdd(new SincronizacaoClient(actorRef));

            GravarLog($"Conectou cliente {actorRef.Path.Name} - {DateTime.Now}");
        }

        /// <summary>
        /// Appends only if LogSincronizador.txt already exists in the base directory, so creating
        /// that file turns logging on. A new writer is opened for each call.
        /// </summary>
        public void GravarLog(string informacao)
        {
            var path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSincronizador.txt");

            if (!File.Exists(path))
            {
                return;
            }

            using (var sw = new StreamWriter(path, true))
            {
                sw.WriteLine(informacao);
                sw.Close();
            }
        }

        private void Running()
        {
            // Any command-line argument containing "Conversor" skips the oplog tail and all
            // message handlers.
            var ehExecucaoSincronizadorMigracao = Environment.GetCommandLineArgs().Any(x => x.Contains("Conversor"));
            if (ehExecucaoSincronizadorMigracao)
            {
                return;
            }

            // One tail is shared by all replicators attached below.
            _tail = OpLog.LoadFrom(_repositorySincronizacao.Database).Tail(Operations.Insert);

            foreach (var replicador in ColecoesASincronizar)
            {
                // The targets are a deferred query over the live client set, not a fixed list,
                // unlike the single-client list used on reconnect.
                CollectionReplicator
                    .From(
                        $"from_{replicador}_server",
                        _tail,
                        _repositorySincronizacao.Database.DatabaseNamespace.DatabaseName,
                        replicador
                    )
                    .To(_clients.Select(x => x.ActorRef), Self, $"from_{replicador}_client", true);
            }

            // Started only after every collection's replicator is attached to the tail.
            _tail.Run();

            Receive<SincronizacaoConnectRequest>(message =>
            {
                InserirClient(Sender);
                // The watch makes Terminated arrive when this client stops.
                Context.Watch(Sender);
                Sender.Tell(new SincronizacaoConnectResponse(), Self);
            });

            Receive<Terminated>(terminated =>
            {
                // When no client has that path name, nothing is marked and the log line has an
                // empty name.
                var client = _clients.FirstOrDefault(x => x.ActorRef.Path.Name.Equals(terminated.ActorRef.Path.Name));
                client?.SetarOffline();
                GravarLog($"Setou client offline {client?.ActorRef.Path.Name}");
            });

            Receive<SincronizacaoReConnectRequest>(message =>
            {
                // The offline time must be read before InserirClient, which replaces the entry
                // with a new client whose DataHoraOffline is MinValue.
                var dataHoraOffline = _clients.FirstOrDefault(x => x.ActorRef.Path.Name.Equals(Sender.Path.Name))?.DataHoraOffline ?? DateTime.MinValue;

                InserirClient(Sender);
                Context.Watch(Sender);
                Sender.Tell(new SincronizacaoConnectResponse(), Self);

                // Caso o tempo de desconectado seja menor ou igual um dia, será sincronizado a diferença
                if (dataHoraOffline == DateTime.MinValue)
                {
                    // MinValue means the client was unknown or never marked offline, so it gets
                    // the full load instead of a replay.
                    EnviarCarga(Sender);
                    return;
                }

                // A separate tail is used for this reconnect, and its replicators target only this
                // sender.
                var tailReconnect = OpLog.LoadFrom(_repositorySincronizacao.Database).Tail(Operations.Insert);

                foreach (var replicador in ColecoesASincronizar)
                {
                    CollectionReplicator
                        .From(
                            $"from_{replicador}_server",
                            tailReconnect,
                            _repositorySincronizacao.Database.DatabaseNamespace.DatabaseName,
                            replicador)
                        .To(
                            new List<ICanTell> { Sender },
                            Self,
                            $"from_{replicador}_client",
                            false);
                }

                // Replays from the backdated offline time to now. For example, terminated at 10:00
                // gives 09:55, so a reconnect at 11:00 replays 09:55 to 11:00. The tail is
                // disposed once the returned task finishes.
                tailReconnect.RunBetween(dataHoraOffline, DateTime.Now)
                         .ContinueWith(x => tailReconnect.Dispose());
            });

            Receive<SincronizacaoDataRequest>(message => { EnviarCarga(Sender); });

            // With ReceiveAsync, the actor waits for ReplaceOne to complete before taking its next
            // message.
            ReceiveAsync<OpLogInsertRequest>(request =>
                _sincronizacaoAppService.ReplaceOne(
                    request.CollectionAffected,
                    request.Id,
                    request.Data
                )
            );
        }

        /// <summary>
        /// Async void, so callers do not wait. The sender is passed in because Sender is not valid
        /// on the thread-pool threads used here. Collections are loaded one at a time in list
        /// order. Each page's last _id becomes the cursor for the next Get, and only the first
        /// response is flagged. For example, if Get returns 100, 100, 50 and then nothing, three
        /// responses are sent. A fault is logged and the next collection still runs.
        /// </summary>
        private async void EnviarCarga(IActorRef sender)
        {
            var numeroRegistrosEnviarPorPagina = GetNumeroRegistros();

            GravarLog($"Carga completa: enviando {numeroRegistrosEnviarPorPagina} registros por página. {DateTime.Now}");
            try
            {
                foreach (var colecao in ColecoesASincronizar)
                {
                    await Task.Run(() =>
                    {
                        ObjectId? id = null;
                        var isFirstRequest = true;
                        while (true)
                        {
                            var filter = _repositorySincronizacao.Get(colecao, id, numeroRegistrosEnviarPorPagina).ToList();
                            if (!filter.Any())
                                break;

                            sender.Tell(new SincronizacaoDataResponse(colecao, isFirstRequest, filter));
                            isFirstRequest = false;

                            // Get returns JSON strings, so the last one is parsed to take its _id
                            // as an ObjectId.
                            id = BsonDocument.Parse(filter.Last())["_id"].AsObjectId;
                        }
                    }).ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            GravarLog($"{colecao}: {task.Exception?.GetBaseException().Message}\n{task.Exception?.StackTrace}\n ---");
                        }
                    });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Written after the loop over all collections ends.
                GravarLog($"Terminou em {DateTime.Now}---");
            }
        }

        /// <summary>
        /// Reads the machine-level variable. A missing value converts to 0, which gives 100, as do
        /// zero and negative values. A value that fails to parse throws and also gives 100; "250"
        /// gives 250.
        /// </summary>
        private int GetNumeroRegistros()
        {
            try
            {
                var numero = Convert.ToInt32(Environment.GetEnvironmentVariable("SINCRONIZADOR_NUMERO_REGISTROS", EnvironmentVariableTarget.Machine));

                return numero <= 0
                    ? 100
                    : numero;
            }
            catch (Exception)
            {
                return 100;
            }
        }
    }

    public class SincronizacaoClient
    {
        public SincronizacaoClient(IActorRef actorRef)
        {
            ActorRef = actorRef;
        }

        public IActorRef ActorRef { get; }

        /// <summary>
        /// MinValue, the default, means the client has not been marked offline.
        /// </summary>
        public DateTime DataHoraOffline { get; protected set; }

        /// <summary>
        /// True only when an offline time is set and it is more than a day old.
        /// </summary>
        public bool OfflineAMaisDeUmDia
        {
            get
            {
                if (DataHoraOffline > DateTime.MinValue)
                {
                    return DataHoraOffline < DateTime.Now.AddDays(-1);
                }

                return false;
            }
        }

        public void SetarOffline()
        {
            // Backdated five minutes, which widens the window a reconnect replays.
            DataHoraOffline = DateTime.Now.AddMinutes(-5);
        }
    }
}
