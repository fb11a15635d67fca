/*
 * Registers three views for Prism region navigation when the module loads: the IMendes product
 * query list, its record view, and the record-correction view. Prism loads the module only on
 * request, and only after ProdutoServicoModulo.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.ConsultasProdutoIMendes.Views;

namespace Otus.Modulo.ConsultasProdutoIMendes
{
    [ModuleDependency("ProdutoServicoModulo")]
    [Module(ModuleName = "ConsultaProdutoIMendesModulo", OnDemand = true)]
    public class ConsultaProdutoIMendesModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ConsultaProdutoIMendesModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ConsultasProdutoIMendesView>();
            _container.RegisterTypeForNavigation<ConsultaProdutoIMendesFichaView>();
            _container.RegisterTypeForNavigation<CorrigirCadastroFichaView>();
        }
    }
}
