/*
 * Prism module, loaded only on demand, whose initialization registers the two export views with
 * the Unity container so region navigation can resolve them by type name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ExportarArquivosContabilidade.ViewModels;
using Otus.Modulo.ExportarArquivosContabilidade.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.ExportarArquivosContabilidade
{
    [Module(ModuleName = "ExportarArquivoContabilidadeModulo", OnDemand = true)
    ]
    public class ExportarArquivoContabilidadeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ExportarArquivoContabilidadeModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Both registrations must be in place before anything navigates to these views.
            _container.RegisterTypeForNavigation<ExportarArquivosContabilidadeView>();
            _container.RegisterTypeForNavigation<ExportarArquivoContabilidadeFichaView>();
        }
    }
}
