/*
 * Static entry points that create an EntityMongoMapServidor and run its steps in fixed orders for
 * client start-up, server start-up, conversion mode and database restore. Production and
 * conversion differ only in mongod.conf. Switching either way therefore stops the service,
 * rewrites the file and starts it again.
 */
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Data.Core.Mappings
{
    public static class MongoMap
    {
        /// <summary>
        /// A new logger is created on each access, so messages after IniciarMongoDb go through the
        /// TraceSource factory that it installs.
        /// </summary>
        private static ILogger Logger => LoggerFactory.CreateLog();

        public static void Convention()
        {
            EntityMongoMapServidor.Create().Convention();
        }

        public static void InitProducaoClient()
        {
            Logger.LogInfo("Iniciando mapeamento...");

            var map = EntityMongoMapServidor.Create();
            map.IniciarMongoDb();
            map.Index();

            Logger.LogInfo("Mapeamento finalizado.");
        }

        public static void InitProducaoServer()
        {
            Logger.LogInfo("Iniciando mapeamento...");

            var map = EntityMongoMapServidor.Create();
            // Unlike the client path, the server path also runs InitializeServer and Convention
            // before Index.
            map.IniciarMongoDb().InitializeServer();
            map.Convention();
            map.Index();

            Logger.LogInfo("Mapeamento finalizado.");
        }

        private static void InitMongoConversao(EntityMongoMapServidor map)
        {
            map
                .PararMongoDb()
                .AlterarConfiguracaoParaConversao()
                .IniciarMongoDb()
                .Initialize();
        }

        public static void InitConversao(bool initMongoConversao = false)
        {
            var map = EntityMongoMapServidor.Create();
            if (initMongoConversao)
                InitMongoConversao(map);
            map.Convention();
            map.Index();
        }

        /// <summary>
        /// Restoring production settings re-enables replication with rs0 in mongod.conf, so the
        /// replica set is initiated afterwards. ReiniciarMongoDepoisRestaurarBase runs this same
        /// chain.
        /// </summary>
        public static void StopConversao()
        {
            EntityMongoMapServidor.Create()
                .PararMongoDb()
                .AlterarConfiguracaoParaProducao()
                .IniciarMongoDb()
                .IniciarReplicaSet();
        }

        public static void ReiniciarMongoAntesRestaurarBase()
        {
            EntityMongoMapServidor.Create()
                .PararMongoDb()
                .AlterarConfiguracaoParaConversao()
                .IniciarMongoDb();
        }

        public static void ReiniciarMongoDepoisRestaurarBase()
        {
            EntityMongoMapServidor.Create()
                .PararMongoDb()
                .AlterarConfiguracaoParaProducao()
                .IniciarMongoDb()
                .IniciarReplicaSet();
        }
    }
}
