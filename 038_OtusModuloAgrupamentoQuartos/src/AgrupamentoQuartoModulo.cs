/*
 * Registers the module's five views with the Unity container for Prism region navigation, so each
 * can be navigated to by its type name once the module is initialized.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.AgrupamentoQuartos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.AgrupamentoQuartos
{
    /// <summary>
    /// OnDemand means Prism loads this module only when asked to, and the two named dependency
    /// modules are loaded before it.
    /// </summary>
    [Module(ModuleName = "AgrupamentoQuartoModulo", OnDemand = true)]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("ProdutoServicoModulo")]    
    public class AgrupamentoQuartoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public AgrupamentoQuartoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {            
            _container.RegisterTypeForNavigation<AgrupamentosQuartoView>();
            _container.RegisterTypeForNavigation<AgrupamentoQuartoListaView>();
            _container.RegisterTypeForNavigation<AgrupamentoQuartoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<AgrupamentoQuartoFichaAdicionarView>(); 
            _container.RegisterTypeForNavigation<EnviarQuartosHunitFichaView>();
        }
    }
}
