/*
 * Prism module, loaded only on demand, that registers the SNGPC management views with the Unity
 * container so regions can navigate to them once it is initialized.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoArquivosSngpc.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GestaoArquivosSngpc
{
    [Module(ModuleName = "GestaoArquivoSngpcModulo", OnDemand = true)]
    public class GestaoArquivoSngpcModulo : IModule
    {
        readonly IUnityContainer _container;
        
        public GestaoArquivoSngpcModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Both views must be registered before navigation, since the module view model
            // navigates to GestaoArquivoSngpcFichaView by name.
            _container.RegisterTypeForNavigation<GestaoArquivosSngpcView>();
            _container.RegisterTypeForNavigation<GestaoArquivoSngpcFichaView>();
        }
    }
}
