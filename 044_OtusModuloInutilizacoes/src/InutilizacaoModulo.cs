/*
 * Registers the module's four views with the Unity container so Prism navigation can resolve them
 * by type name; because the module is marked OnDemand, this registration happens only when the
 * module is loaded on request, not at startup.
 */
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Otus.Modulo.Inutilizacoes.Views;
using Prism.Unity;

namespace Otus.Modulo.Inutilizacoes
{
    [Module(ModuleName = "InutilizacaoModulo", OnDemand = true)]
    public class InutilizacaoModulo : IModule
    {

        private readonly IUnityContainer _container;

        public InutilizacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<InutilizacoesView>();

            _container.RegisterTypeForNavigation<InutilizacaoListaView>();

            _container.RegisterTypeForNavigation<InutilizacaoFichaAdicionarView>();

            _container.RegisterTypeForNavigation<InutilizacaoFichaAtualizarView>();
        }
    }
}
