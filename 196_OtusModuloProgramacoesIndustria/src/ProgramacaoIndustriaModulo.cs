/*
 * Loads on demand once the module named "OrdemProducaoModulo" has been loaded, and makes the five
 * production programming views reachable through Prism region navigation. Initialize registers
 * each view with the Unity container under its type name, so navigation requests must use those
 * exact class names.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura;
using Otus.Modulo.ProgramacoesIndustria.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.ProgramacoesIndustria
{
    /// <summary>
    /// OnDemand = true means Prism loads this module only when it is explicitly requested, not at
    /// application startup.
    /// </summary>
    [Module(ModuleName = "ProgramacaoIndustriaModulo", OnDemand = true)]
    [ModuleDependency("OrdemProducaoModulo")]
    public class ProgramacaoIndustriaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ProgramacaoIndustriaModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Each RegisterTypeForNavigation call maps the view's class name to its type, which lets
        /// region navigation create the view from the container.
        /// </summary>
        public void Initialize()
        {
            //REGISTRAR AS VIEWS NO UNITY CONTAINER
            _container.RegisterTypeForNavigation<ProgramacoesIndustriaView>();
            _container.RegisterTypeForNavigation<ProgramacaoIndustriaListaView>();
            _container.RegisterTypeForNavigation<ProgramacaoIndustriaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ProgramacaoIndustriaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ProgramacaoIndustriaTimeLineView>();
        }
    }
}
