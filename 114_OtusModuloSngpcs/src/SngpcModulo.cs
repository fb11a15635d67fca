/*
 * Prism module that the catalog loads only on request, after the Pessoa, Movimentacao and
 * GestaoArquivoSngpc modules. Once loaded, it registers the module's six views with the Unity
 * container so that region navigation can build each one by its type name.
 */
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Prism.Unity;
using MelriRa.Application.Main.Dto.Home;
using Otus.Modulo.Sngpcs.Views;

namespace Otus.Modulo.Sngpcs
{
    [Module(ModuleName = "SngpcModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("GestaoArquivoSngpcModulo")]
    public class SngpcModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Prism's Unity bootstrapper supplies the container, which Initialize then uses for
        /// registration.
        /// </summary>
        public SngpcModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<SngpcsView>();
            _container.RegisterTypeForNavigation<SngpcListaView>();
            _container.RegisterTypeForNavigation<ReceitaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ReceitaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<GerarArquivoSngpcFichaView>();
            _container.RegisterTypeForNavigation<GerarInventarioSngpcFichaView>();
        }
    }
}
