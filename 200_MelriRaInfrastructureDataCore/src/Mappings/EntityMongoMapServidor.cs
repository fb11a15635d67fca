/*
 * Finds the classes to map by scanning MelriRa assemblies. It also controls the local
 * MongoDBZenrizo Windows service and its mongod.conf in two modes. In conversion mode,
 * replication, security and setParameter are commented out. In production mode they are restored
 * and a single-member replica set named rs0 is initiated. MongoMap chains the steps as stop, edit
 * mongod.conf, start, then send commands, because mongod reads its configuration file only when
 * the service starts. Type discovery is cached per instance after the first non-empty scan.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;

namespace MelriRa.Infrastructure.Data.Core.Mappings
{
    /// <summary>
    /// Server-side map: lists the domain types to register and drives the local MongoDBZenrizo
    /// service, its mongod.conf and the replica set. Every public step returns this so callers can
    /// chain them in order.
    /// </summary>
    public class EntityMongoMapServidor : EntityMongoMap
    {
        /// <summary>
        /// Public, so code outside the class can compare against the message of the exception
        /// IniciarMongoDb throws.
        /// </summary>
        public const string ErroInicializarServicoMongoDbZenrizo = "Erro ao inicializar serviço MongoDBZenrizo";

        /// <summary>
        /// Cache for GetTypes. It starts empty, and because the check is Any(), an empty scan
        /// result leaves it empty and the next call scans again.
        /// </summary>
        private IEnumerable<Type> _tipos = Enumerable.Empty<Type>();
        protected override string Namespace
        {
            get { return "MelriRa"; }
        }

        protected override IEnumerable<Type> GetTypes()
        {
            if (_tipos.Any())
                return _tipos;

            // The assemblies are loaded by name into a separate AppDomain named map. The domain is
            // unloaded only after ToArray has materialised the list; a lazy query would run after
            // AppDomain.Unload.
            var domain = AppDomain.CreateDomain("map");
            domain.Load(Namespace + ".Domain.Main");
            domain.Load(Namespace + ".Infrastructure.Crosscutting");
            domain.Load(Namespace + ".Infrastructure.Crosscutting.RegistrosPafEcf");
            domain.Load(Namespace + ".Infrastructure.Crosscutting.Concentrador");
            domain.Load(Namespace + ".Infrastructure.Crosscutting.Farmacia");
            // The assembly filter keeps MelriRa.Domain.Main and every assembly whose name starts
            // with MelriRa.Infrastructure.Crosscutting, which covers the three Crosscutting
            // sub-assemblies loaded above. The type filter keeps non-generic classes whose names
            // contain no '<' and start with one of eight prefixes. For example,
            // MelriRa.Domain.Main.Aggregates.X passes, while
            // MelriRa.Infrastructure.Crosscutting.Logging.X is dropped. The prefixes have no
            // trailing dot, so Crosscutting.Right also matches Crosscutting.RightX.
            _tipos = domain.GetAssemblies()
                .Where(x => x.FullName.StartsWith(Namespace + ".Domain.Main")
                            || x.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting"))
                .SelectMany(ObterTiposAssembly)
                .Where(i => i.IsClass && !i.ContainsGenericParameters && !i.FullName.Contains("<") &&
                             (i.FullName.StartsWith(Namespace + ".Domain.Main.Aggregates") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.ValueObject") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.RegistrosPafEcf.Classes") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.Concentrador.Classes") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.Right") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.Module") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.Model") ||
                             i.FullName.StartsWith(Namespace + ".Infrastructure.Crosscutting.Farmacia.Pbms")))
                .ToArray();
            AppDomain.Unload(domain);

            return _tipos;
        }

        /// <summary>
        /// Turns a partial type load into a readable error. It joins up to five distinct, non-null
        /// loader messages with ' | ' and keeps the original exception as inner. A null
        /// LoaderExceptions yields an empty detail list.
        /// </summary>
        private static IEnumerable<Type> ObterTiposAssembly(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException carregamentoException)
            {
                var detalhes = (carregamentoException.LoaderExceptions ?? new Exception[0])
                    .Where(e => e != null)
                    .Select(e => e.Message)
                    .Distinct()
                    .Take(5);
                throw new Exception($"Não foi possível carregar os tipos do assembly '{assembly.GetName().Name}'. " +
                                    "Provável divergência de versão entre as DLLs da pasta do sistema, geralmente causada por compilação parcial ou interrompida; " +
                                    "compile novamente a solução completa. " +
                                    $"Detalhes: {string.Join(" | ", detalhes)}", carregamentoException);
            }
        }

        /// <summary>
        /// Comments out the replication, security and setParameter sections of mongod.conf by
        /// prefixing '#'. The guard treats any '#' anywhere in the file as already converted, so a
        /// second call, or a file that already has a comment, is left untouched. Most lines are
        /// matched by exact text with four-space indentation. The regex instead catches any
        /// indented oplogSizeMB line, whatever its spacing or value: '  oplogSizeMB: 1024' becomes
        /// '#  oplogSizeMB: 1024'.
        /// </summary>
        public EntityMongoMapServidor AlterarConfiguracaoParaConversao()
        {
            var arquivoConfiguracao = Path.Combine(ConstantesDeNomes.DiretorioMongoDB, "mongod.conf");

            var texto = File.ReadAllText(arquivoConfiguracao);
            if (texto.Contains("#"))
                return this;

            texto = texto.Replace("replication:", "#replication:");
            texto = texto.Replace("    replSetName: rs0", "#    replSetName: rs0");
            texto = Regex.Replace(texto, @"^(\s+oplogSizeMB:.*)$", "#$1", RegexOptions.Multiline);

            texto = texto.Replace("security:", "#security:");
            texto = texto.Replace("    authorization: enabled", "#    authorization: enabled");

            texto = texto.Replace("setParameter:", "#setParameter:");
            texto = texto.Replace("    enableLocalhostAuthBypass: 1", "#    enableLocalhostAuthBypass: 1");

            File.WriteAllText(arquivoConfiguracao, texto);

            return this;
        }

        /// <summary>
        /// Reverses the conversion by deleting every '#' in the file, so '#    replSetName: rs0'
        /// returns to '    replSetName: rs0'. Any other '#' in the file is removed as well. A file
        /// with no '#' is taken as already in production form.
        /// </summary>
        public EntityMongoMapServidor AlterarConfiguracaoParaProducao()
        {
            var arquivoConfiguracao = Path.Combine(ConstantesDeNomes.DiretorioMongoDB, "mongod.conf");

            var texto = File.ReadAllText(arquivoConfiguracao);
            if (!texto.Contains("#"))
                return this;

            texto = texto.Replace("#", "");

            File.WriteAllText(arquivoConfiguracao, texto);

            return this;
        }

        /// <summary>
        /// Drops the local database, which in MongoDB holds the oplog and replica set
        /// configuration, through the client from CreateClientWithoutReplicaSetAndCredentials.
        /// Failures are only logged, so a chain continues past this step.
        /// </summary>
        public EntityMongoMapServidor RemoverDatabaseLocal()
        {
            try
            {
                var client = Util<object>.CreateClientWithoutReplicaSetAndCredentials(Util<object>.GetDefaultMongoServerAddress(12220));
                client.DropDatabase("local");
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError("Erro ao remover database local para recriar o oplog", exception);
            }

            return this;
        }

        /// <summary>
        /// Initiates the single-member replica set rs0 unless the server already belongs to one.
        /// The isMaster reply contains setName only for a replica set member, so its presence ends
        /// the method early. This first call sits outside any try, so a connection failure
        /// propagates to the caller.
        /// </summary>
        public EntityMongoMapServidor IniciarReplicaSet()
        {
            var mongoServerAddress = Util<object>.GetDefaultMongoServerAddress(12220);

            if (Util<object>.CreateClientWithoutReplicaSetAndCredentials(mongoServerAddress)
                .GetDatabase("admin")
                .RunCommand<BsonDocument>(new BsonDocument("isMaster", 1))
                .Contains("setName"))
                return this;

            // The replSetInitiate document names the set rs0 and has one member, _id 0, whose host
            // is the same host:port this method connects to.
            var command = new BsonDocument
            {
                {
                    "replSetInitiate", new BsonDocument
                    {
                        {"_id", "rs0"},
                        {
                            "members", new BsonArray
                            {
                                new BsonDocument
                                {
                                    {"_id", 0},
                                    {"host", $"{mongoServerAddress.Host}:{mongoServerAddress.Port}"}
                                }
                            }
                        }
                    }
                }
            };

            // The first attempt uses the client without credentials; after success, the thread
            // sleeps three seconds before returning.
            try
            {
                Util<object>.CreateClientWithoutReplicaSetAndCredentials(mongoServerAddress).GetDatabase("admin")
                    .RunCommand<BsonDocument>(command);
                Thread.Sleep(3 * 1000);
            }
            catch (MongoCommandException commandException)
            {
                // Error code 23 ends the method as success. Any other command error retries the
                // same command through CreateClient with the admin credential. On that retry,
                // again only code 23 is tolerated and every other code is rethrown.
                if (commandException.Code == 23)
                    return this;

                var client = Util<object>.CreateClient(mongoServerAddress,
                    120, 60, Util<object>.GetMongoCredential("admin"));
                try
                {
                    client.GetDatabase("admin")
                        .RunCommand<BsonDocument>(command);

                    Thread.Sleep(3 * 1000);
                }
                catch (MongoCommandException commandException2)
                {
                    if (commandException2.Code != 23)
                        throw;
                }
            }

            return this;
        }

        /// <summary>
        /// Stops the local MongoDBZenrizo service unless it is already stopped, waiting at most
        /// five seconds. Every exception is swallowed, including a wait that times out or a missing
        /// service, so callers continue even if the service is still running.
        /// </summary>
        public EntityMongoMapServidor PararMongoDb()
        {
            try
            {
                using (var service = new ServiceController())
                {
                    service.MachineName = ".";
                    service.ServiceName = "MongoDBZenrizo";
                    if (service.Status == ServiceControllerStatus.Stopped)
                        return this;
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5));
                }
            }
            catch
            {
                // Ignora
            }

            return this;
        }

        /// <summary>
        /// Starts MongoDBZenrizo and waits up to 30 seconds for Running. The TraceSource log
        /// factory is installed first, on every call, even when the service is already running. A
        /// failed start or a timed-out wait, which WaitForStatus reports by throwing, is logged
        /// with the original exception. It is then replaced by a new exception carrying only
        /// ErroInicializarServicoMongoDbZenrizo.
        /// </summary>
        public EntityMongoMapServidor IniciarMongoDb()
        {
            try
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());

                using (var service = new ServiceController())
                {
                    service.MachineName = ".";
                    service.ServiceName = "MongoDBZenrizo";
                    if (service.Status == ServiceControllerStatus.Running)
                        return this;
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    // The bare Exception thrown here is caught below and reported with the
                    // standard message.
                    if (service.Status != ServiceControllerStatus.Running)
                        throw new Exception();
                    return this;
                }
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError($"{ErroInicializarServicoMongoDbZenrizo}", exception);
                throw new Exception(ErroInicializarServicoMongoDbZenrizo);
            }
        }

        /// <summary>
        /// Each call yields a fresh instance with its own empty type cache, so the cache does not
        /// carry over between MongoMap entry points.
        /// </summary>
        public static EntityMongoMapServidor Create()
        {
            return new EntityMongoMapServidor();
        }
    }
}
