/*
 * Prism module that uses the Unity container injected in its constructor to register both
 * attachment views as navigation targets when initialized.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura;
using Otus.Modulo.VisualizarAnexos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.VisualizarAnexos
{
    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested, not at startup.
    /// </summary>
    [Module(ModuleName = nameof(VisualizarAnexosModulo), OnDemand = true)]
    public class VisualizarAnexosModulo : IModule
    {
        private readonly IUnityContainer _container;

        public VisualizarAnexosModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Lets region navigation resolve each view by its type name through the container.
            _container.RegisterTypeForNavigation<VisualizarAnexoFichaView>();

            _container.RegisterTypeForNavigation<VisualizarAnexoView>();
        }
    }
}
