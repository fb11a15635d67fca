/*
 * Builds one static SimpleInjector container when the type is first used. It registers a logger
 * factory, a repository made from fixed arguments, and a single client actor system exposed as
 * IClientActorSystem.
 */
using MelriRa.Infrastructure.Data.Core;
using SimpleInjector;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using NLog;

namespace Sincronizador
{
    public static class Bootstrapper
    {
        public static readonly Container Container;

        static Bootstrapper()
        {
            Container = new Container();

            #region Services            

            Container.Register(LogManager.GetCurrentClassLogger);
            Container.Register(() => new RepositorySincronizacao("ZenrizoClient", 12220));
            // On first resolve, the container builds the concrete SincronizacaoClientActorSystem
            // and calls Criar. Every later resolve returns that same started system.
            Container.RegisterSingleton(() => (IClientActorSystem)Container.GetInstance<SincronizacaoClientActorSystem>().Criar("ZenrizoClientSincronizacao"));

            #endregion
        }
    }
}
