/*
 * Registers this on-demand Prism module, which Prism loads only after the TabelaPrecoModulo module
 * it depends on. Initialize maps the label-file service interface to its implementation in the
 * Unity container and registers both views so region navigation can resolve them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GeradorArquivosEtiquetas.Services;
using Otus.Modulo.GeradorArquivosEtiquetas.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosEtiquetas
{
    [Module(ModuleName = "GeradorArquivoEtiquetasModulo", OnDemand = true)]
    [ModuleDependency("TabelaPrecoModulo")]
    public class GeradorArquivoEtiquetasModulo : IModule
    {
        #region Contrutoes

        readonly IUnityContainer _container;

        public GeradorArquivoEtiquetasModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        public void Initialize()
        {
            _container.RegisterType<IGeradorArquivosEtiquetasService, GeradorArquivosEtiquetasService>();

            _container.RegisterTypeForNavigation<GeradorArquivosEtiquetasView>();

            _container.RegisterTypeForNavigation<GeradorArquivoEtiquetasFichaView>();
        }
    }
}
