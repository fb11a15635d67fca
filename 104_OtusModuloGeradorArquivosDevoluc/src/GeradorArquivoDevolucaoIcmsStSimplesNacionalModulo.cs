/*
 * Registers both views for Prism navigation in the Unity container handed to the module by its
 * constructor.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup, and the dependency makes Prism
    /// load NCMNBSModulo before it.
    /// </summary>
    [Module(ModuleName = "GeradorArquivoDevolucaoIcmsStSimplesNacionalModulo", OnDemand = true)]
    [ModuleDependency("NCMNBSModulo")]
    public class GeradorArquivoDevolucaoIcmsStSimplesNacionalModulo : IModule
    {
        readonly IUnityContainer _container;

        public GeradorArquivoDevolucaoIcmsStSimplesNacionalModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            // Each registration lets region navigation resolve the view by its type name.
            _container.RegisterTypeForNavigation<GeradorArquivosDevolucaoIcmsStSimplesNacionalView>();
            _container.RegisterTypeForNavigation<GeradorArquivoDevolucaoIcmsStSimplesNacionalFichaView>();
        }
    }
}
