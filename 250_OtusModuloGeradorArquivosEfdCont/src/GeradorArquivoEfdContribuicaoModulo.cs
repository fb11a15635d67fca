/*
 * Prism module, loaded only when requested, that registers the EFD Contribuições generator's list
 * view and ficha view with the Unity container for region navigation. The container is injected
 * through the constructor and kept for Initialize.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels;
using Otus.Modulo.GeradorArquivosEfdContribuicao.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao
{
    [Module(ModuleName = "GeradorArquivoEfdContribuicaoModulo", OnDemand = true)]
    public class GeradorArquivoEfdContribuicaoModulo : IModule
    {
        private readonly IUnityContainer _container;
        #region Construtores

        public GeradorArquivoEfdContribuicaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region Implements IModule

        public void Initialize()
        {
            // RegisterTypeForNavigation keys each view by its type name, which is the string that
            // GeradorArquivosEfdContribuicaoViewModel passes to ModuloBase for the ficha view.
            _container.RegisterTypeForNavigation<GeradorArquivosEfdContribuicaoView>();
            _container.RegisterTypeForNavigation<GeradorArquivoEfdContribuicaoFichaView>();
        }

        #endregion
    }
}
