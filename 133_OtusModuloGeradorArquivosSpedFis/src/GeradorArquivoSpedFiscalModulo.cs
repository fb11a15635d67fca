/*
 * Prism module, loaded only on demand and only after PessoaModulo, that registers the Sped Fiscal
 * views with the Unity container so regions can navigate to them.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels;
using Otus.Modulo.GeradorArquivosSpedFiscal.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosSpedFiscal
{
    [Module(ModuleName = "GeradorArquivoSpedFiscalModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    public class GeradorArquivoSpedFiscalModulo : IModule
    {

        private readonly IUnityContainer _container;

        public GeradorArquivoSpedFiscalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its own class name, which is the key that navigation
            // requests must use.
            _container.RegisterTypeForNavigation<GeradorArquivosSpedFiscalView>();
            /* fichas */
            _container.RegisterTypeForNavigation<GeradorArquivoSpedFiscalFichaView>();
        }

    }
}
